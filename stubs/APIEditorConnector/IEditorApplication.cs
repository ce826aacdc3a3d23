// Stand-in for the SCADA editor's connector: only what the compiler reads of the open project.
using System.Collections.Generic;

namespace Scada.WebEngine.APIEditorConnector
{
    /// <summary>
    ///     The running SCADA editor.
    /// </summary>
    public interface IEditorApplication
    {
        /// <summary>
        ///     Gets the name of the open project, empty when no project is open.
        /// </summary>
        string ProjectName { get; }

        /// <summary>
        ///     Gets the variables of the open project.
        /// </summary>
        IList<EditorVariable> Variables { get; }
    }

    /// <summary>
    ///     A variable of the open project.
    /// </summary>
    public class EditorVariable
    {
        public string Name { get; set; }

        public string DataType { get; set; }
    }
}
