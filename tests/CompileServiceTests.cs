/*
 * Drives CompileService end to end through the editor's project file and a temporary data
 * directory. Covers a clean compile, the fatal, error and warning cases, a missing editor, and
 * validation and saving of the data directory setting.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using NLog;
using NLog.Targets;
using Scada.WebEngine.Compiler.Applications;
using Scada.WebEngine.Compiler.Applications.Services;
using Scada.WebEngine.Data.ScadaAPI;
using Scada.WebEngine.Localization;
using Xunit;

namespace Scada.WebEngine.Compiler.Tests
{
    public class CompileServiceTests : TestsInTempDirectory
    {
        [Fact]
        public void CompileWritesTheBundleWithTheLogBesideIt()
        {
            // First line is the project name, each further line name;dataType.
            CompileService service = CreateService("Plant\nPressure;Float\nValve;Bool\n");

            // Returns only after the service raised ProgressCompleted.
            ProgressCompletedEventArgs completed = Compile(service);

            string bundleFile = Path.Combine(DataDirectory, "Plant.bundle");
            DataBundle bundle;
            using (var stream = File.OpenRead(bundleFile))
                bundle = (DataBundle)new XmlSerializer(typeof(DataBundle)).Deserialize(stream);
            Assert.Equal("Plant", bundle.ProjectName);
            Assert.Equal(new[] { "Pressure:Float", "Valve:Bool" }, bundle.Variables.Select(v => v.Name + ":" + v.DataType));
            // The log is expected next to the bundle, named after the project.
            Assert.Equal(Path.Combine(DataDirectory, "Plant.log"), service.LatestLogFilePath);
            Assert.True(File.Exists(service.LatestLogFilePath));
            Assert.False(completed.IsFatalErrorOccurred || completed.IsErrorOccurred || completed.IsWarningOccurred);
            Assert.False(service.IsCompileExecuting);
        }

        /// <summary>
        /// Row one defines Valve twice, an error, so no bundle is written. In row two Level has no
        /// type and only warns, so the bundle holds Valve alone. In row three the empty first line
        /// means no project is open, a fatal error with no bundle.
        /// </summary>
        [Theory]
        [InlineData("Plant\nValve;Bool\nValve;Int\n", false, true, false, null)]
        [InlineData("Plant\nValve;Bool\nLevel;\n", false, false, true, "Valve")]
        [InlineData("\nValve;Bool\n", true, false, false, null)]
        public void CompileReportsWhatWentWrong(string project, bool fatal, bool error, bool warning, string bundledVariables)
        {
            CompileService service = CreateService(project);

            ProgressCompletedEventArgs completed = Compile(service);

            Assert.Equal(new[] { fatal, error, warning }, new[] { completed.IsFatalErrorOccurred, completed.IsErrorOccurred, completed.IsWarningOccurred });
            string bundleFile = Path.Combine(DataDirectory, "Plant.bundle");
            // The bundle must exist exactly when a variable is expected in it.
            Assert.Equal(bundledVariables != null, File.Exists(bundleFile));
            if (bundledVariables != null)
                Assert.Contains("<Name>" + bundledVariables + "</Name>", File.ReadAllText(bundleFile));
        }

        [Fact]
        public void CompileWithoutTheEditorLogsThatItIsNotRunning()
        {
            var memory = new MemoryTarget("memory");
            LogManager.Configuration.AddRuleForAllLevels(memory);
            LogManager.ReconfigExistingLoggers();
            try
            {
                // With null no project file is named, and the previous test's Dispose cleared
                // SCADA_EDITOR_PROJECT, so connecting fails as when the editor is not running.
                Compile(CreateService(null));

                Assert.Contains(memory.Logs, line => line.Contains(CompilerResources.CompilerViewModel_EditorNotRunning_Message));
                // Nothing may be written, not even the data directory.
                Assert.False(Directory.Exists(DataDirectory));
            }
            finally
            {
                // Removes the memory target again, because the NLog configuration is shared by
                // every later test in the process.
                LogManager.Configuration.RemoveTarget("memory");
                LogManager.ReconfigExistingLoggers();
            }
        }

        [Fact]
        public void DataDirectoryPathIsValidatedAndSaved()
        {
            var environment = new EnvironmentService();
            var settings = new CompileService(environment).CompileSettings;

            // An empty path and one with '|' must fail validation, and each valid value set after
            // them must clear the errors again.
            settings.DataDirectoryPath = "";
            Assert.True(settings.HasErrors);
            settings.DataDirectoryPath = DataDirectory;
            Assert.False(settings.HasErrors);
            settings.DataDirectoryPath = DataDirectory + "|";
            Assert.True(settings.HasErrors);
            settings.DataDirectoryPath = DataDirectory;
            Assert.False(settings.HasErrors);
            // Read back from the same EnvironmentService instance the settings were created with;
            // the file is not involved.
            Assert.Equal(DataDirectory, environment.GetSetting<string>("DataDirectoryPath"));
        }
    }
}
