/*
 * Reads the project name and variables from the editor, checks each variable and reports every
 * finding through the message sink while counting errors, raising progress after each variable.
 * Only when no error or fatal message was written, and unless validating only, are the accepted
 * variables serialized as XML to "<project>.bundle" in the data directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using NLog;
using Scada.WebEngine.APIEditorConnector;
using Scada.WebEngine.Compiler.Messages;
using Scada.WebEngine.Data.ScadaAPI;

namespace Scada.WebEngine.Compiler
{
    /// <summary>
    ///     Compiles the project open in the editor into a data bundle for the web engine.
    /// </summary>
    public class CompileContext
    {
        private readonly IEditorApplication _editor;
        private readonly IMessageSink _messageSink;
        private readonly string _dataDirectoryPath;
        /// <summary>
        /// Counts Error and Fatal messages of the current Compile call; reset at its start.
        /// </summary>
        private int _errorCount;

        public CompileContext(IEditorApplication editor, IMessageSink messageSink, string dataDirectoryPath)
        {
            _editor = editor;
            _messageSink = messageSink;
            _dataDirectoryPath = dataDirectoryPath;
        }

        /// <summary>
        ///     Occurs after each compiled variable.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        ///     Gets the path of the last data bundle written.
        /// </summary>
        public string LastDataBundleFilePath { get; private set; }

        /// <summary>
        ///     Compiles the open project and, unless only validated, writes its data bundle.
        /// </summary>
        /// <exception cref="CompilerException">Fatal errors or errors occurred.</exception>
        public void Compile(bool validateOnly)
        {
            _errorCount = 0;
            string projectName = _editor.ProjectName;
            Write(LogLevel.Info, string.Format("Compiling project '{0}'.", projectName));
            // An empty name means no project is open; the fatal message is counted and thrown
            // before any variable is read.
            if (string.IsNullOrEmpty(projectName))
            {
                Write(LogLevel.Fatal, "No project is open in the editor.");
                throw new CompilerException("No project is open in the editor.");
            }

            var bundle = new DataBundle { ProjectName = projectName };
            var names = new HashSet<string>();
            IList<EditorVariable> variables = _editor.Variables;
            for (int i = 0; i < variables.Count; i++)
            {
                EditorVariable variable = variables[i];
                // Checks run in this order, so a nameless variable is never taken for a duplicate.
                // For a repeated name the first occurrence goes into the bundle and each later one
                // is an error. A missing data type only warns, so the bundle is still written
                // without that variable.
                if (string.IsNullOrEmpty(variable.Name))
                    Write(LogLevel.Error, string.Format("Variable {0} has no name.", i + 1));
                else if (!names.Add(variable.Name))
                    Write(LogLevel.Error, string.Format("Variable '{0}' is defined more than once.", variable.Name));
                else if (string.IsNullOrEmpty(variable.DataType))
                    Write(LogLevel.Warn, string.Format("Variable '{0}' has no data type and is left out.", variable.Name));
                else
                    bundle.Variables.Add(new DataBundle.Variable { Name = variable.Name, DataType = variable.DataType });

                // Percent after the current variable: 4 variables report 25, 50, 75, 100; with
                // none the loop is skipped and no progress is raised.
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(100.0 * (i + 1) / variables.Count));
            }

            Write(LogLevel.Info, string.Format("Compile of project '{0}' finished with {1} error(s).", projectName, _errorCount));
            if (_errorCount > 0)
                throw new CompilerException(string.Format("{0} error(s) occurred.", _errorCount));
            if (validateOnly)
                return;

            Directory.CreateDirectory(_dataDirectoryPath);
            // Named after the project; File.Create overwrites a bundle from an earlier compile.
            string bundleFilePath = Path.Combine(_dataDirectoryPath, projectName + ".bundle");
            using (var stream = File.Create(bundleFilePath))
                new XmlSerializer(typeof(DataBundle)).Serialize(stream, bundle);
            // Set only after serialization succeeded, so it keeps the previous path if writing
            // throws.
            LastDataBundleFilePath = bundleFilePath;
        }

        private void Write(LogLevel level, string message)
        {
            // Relies on NLog's level ordering: Error and Fatal count, Warn and below do not.
            if (level >= LogLevel.Error)
                _errorCount++;
            _messageSink.Write(level, message);
        }
    }
}
