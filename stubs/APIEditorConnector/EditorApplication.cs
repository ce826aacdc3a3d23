// Stand-in for the SCADA editor reached through COM: it reads the open project from the text file that the
// environment variable SCADA_EDITOR_PROJECT names. First line: the project name, empty when no project is open;
// each further line: name;dataType. Without the variable or the file it throws COMException, as COM does when the
// editor is not running.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Scada.WebEngine.APIEditorConnector
{
    /// <summary>
    ///     Connects to the running SCADA editor.
    /// </summary>
    public class EditorApplication : IEditorApplication
    {
        private const int EditorNotRunning = unchecked((int)0x800401E3); // MK_E_UNAVAILABLE

        public EditorApplication()
        {
            string projectFile = Environment.GetEnvironmentVariable("SCADA_EDITOR_PROJECT");
            if (string.IsNullOrEmpty(projectFile) || !File.Exists(projectFile))
                throw new COMException("The SCADA editor is not running.", EditorNotRunning);

            string[] lines = File.ReadAllLines(projectFile);
            ProjectName = lines.Length > 0 ? lines[0].Trim() : string.Empty;
            Variables = lines.Skip(1).Where(line => line.Trim().Length > 0).Select(line => line.Split(';')).Select(
                parts => new EditorVariable { Name = parts[0].Trim(), DataType = parts.Length > 1 ? parts[1].Trim() : string.Empty }).ToList();
        }

        /// <inheritdoc />
        public string ProjectName { get; }

        /// <inheritdoc />
        public IList<EditorVariable> Variables { get; }
    }
}
