using System.Collections.Generic;

namespace Scada.WebEngine.Data.ScadaAPI
{
    /// <summary>
    ///     The data bundle of a project for the web engine.
    /// </summary>
    public class DataBundle
    {
        public string ProjectName { get; set; }

        public List<Variable> Variables { get; set; } = new List<Variable>();

        /// <summary>
        ///     A variable of the project.
        /// </summary>
        public class Variable
        {
            public string Name { get; set; }

            public string DataType { get; set; }
        }
    }
}
