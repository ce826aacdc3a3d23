/*
 * Gives each test instance its own random directory under the temp path, and tests run one at a
 * time because they share environment variables and the NLog configuration. XDG_CONFIG_HOME points
 * into that directory, so settings stay inside it where .NET resolves the application data folder
 * from that variable. Dispose clears both environment variables and deletes the directory.
 */
using System;
using System.IO;
using System.Threading;
using Scada.WebEngine.Compiler.Applications;
using Scada.WebEngine.Compiler.Applications.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Scada.WebEngine.Compiler.Tests
{
    /// <summary>
    ///     Runs each test in a fresh directory that also holds the user's settings and the editor's project file.
    /// </summary>
    public abstract class TestsInTempDirectory : IDisposable
    {
        protected readonly string TempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected TestsInTempDirectory()
        {
            Directory.CreateDirectory(TempDirectory);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", TempDirectory);
        }

        protected string DataDirectory
        {
            get { return Path.Combine(TempDirectory, "Web"); }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SCADA_EDITOR_PROJECT", null);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Directory.Delete(TempDirectory, true);
        }

        /// <summary>
        ///     Creates the service on the data directory, with the project open in the editor unless it is null.
        /// </summary>
        protected CompileService CreateService(string project)
        {
            if (project != null)
            {
                // SCADA_EDITOR_PROJECT names this file, which the editor connection reads.
                string projectFile = Path.Combine(TempDirectory, "project.txt");
                File.WriteAllText(projectFile, project);
                Environment.SetEnvironmentVariable("SCADA_EDITOR_PROJECT", projectFile);
            }

            // Created after XDG_CONFIG_HOME was set, so the settings path it computes lies in this
            // test's directory.
            var service = new CompileService(new EnvironmentService());
            service.CompileSettings.DataDirectoryPath = DataDirectory;
            return service;
        }

        protected static ProgressCompletedEventArgs Compile(ICompileService service)
        {
            ProgressCompletedEventArgs completed = null;
            var done = new ManualResetEventSlim();
            // Subscribed before Compile is called, so a completion raised early, even
            // synchronously, is not missed.
            service.Progress.ProgressCompleted += (sender, e) =>
            {
                completed = e;
                done.Set();
            };
            service.Compile();
            // Fails the test after 30 seconds instead of hanging when completion never comes.
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            return completed;
        }
    }
}
