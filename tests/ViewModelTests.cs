/*
 * These tests build real services and view models, with test doubles for the views and the
 * presentation layer. They check four things: settings survive into a new EnvironmentService, the
 * compile completion message reports the worst outcome, folder browsing respects cancellation, and
 * the shell window profile is restored and saved at the right moments.
 */
using System.IO;
using Scada.WebEngine.Compiler.Applications.Services;
using Scada.WebEngine.Compiler.Applications.ViewModels;
using Scada.WebEngine.Localization;
using Xunit;

namespace Scada.WebEngine.Compiler.Tests
{
    public class ViewModelTests : TestsInTempDirectory
    {
        [Fact]
        public void SavedSettingsComeBackTypedFromANewInstance()
        {
            var environment = new EnvironmentService();
            environment.SaveSetting("DataDirectoryPath", @"C:\Data=Web");
            environment.SaveSetting("default_Left", 12.5);
            environment.SaveSetting("default_IsMaximized", true);
            environment.SaveSettings();

            // A fresh instance has to read the values from persisted storage, so this proves the
            // SaveSettings call wrote them, keeping their types and the '=' inside the path.
            var reloaded = new EnvironmentService();
            Assert.Equal(@"C:\Data=Web", reloaded.GetSetting<string>("DataDirectoryPath"));
            Assert.Equal(12.5, reloaded.GetSetting<double>("default_Left"));
            Assert.True(reloaded.GetSetting<bool>("default_IsMaximized"));
            // default_Top was never saved, so the typed read falls back to 0.
            Assert.Equal(0, reloaded.GetSetting<double>("default_Top"));
        }

        /// <summary>
        /// Each row pairs project text with the most severe image expected, so the Error row also
        /// contains the Warning input.
        /// </summary>
        [Theory]
        [InlineData("\nValve;Bool\n", MessageImage.FatalError)]
        [InlineData("Plant\nValve;\nValve;Bool\n", MessageImage.Error)]
        [InlineData("Plant\nValve;\n", MessageImage.Warning)]
        public void CompletionMessageTellsTheWorstThatOccurred(string project, MessageImage image)
        {
            var presentation = new PresentationDouble();
            CompileService service = CreateService(project);
            var viewModel = new CompileViewModel(new CompilerViewDouble(), new ShellService(), presentation, service);
            // With no compile run yet there is no progress log, so both log commands start
            // disabled.
            Assert.False(viewModel.CopyProgressLogToClipboardCommand.CanExecute(null));
            Assert.False(viewModel.OpenLogFileCommand.CanExecute(null));

            Compile(service);

            // The expected resource text is picked from the image, so the message and the icon are
            // checked as a pair.
            string message = image == MessageImage.FatalError ? CompilerResources.CompileViewModel_FatalErrorsOccurred_Message
                : image == MessageImage.Error ? CompilerResources.CompileViewModel_ErrorsOccurred_Message
                : CompilerResources.CompileViewModel_WarningsOccurred_Message;
            Assert.Equal(message, presentation.LastMessage.Item1);
            Assert.Equal(image, presentation.LastMessage.Item2);
            Assert.True(viewModel.CopyProgressLogToClipboardCommand.CanExecute(null));
            Assert.True(viewModel.OpenLogFileCommand.CanExecute(null));
        }

        [Fact]
        public void BrowseSetsTheChosenFolderUnlessCancelled()
        {
            // The assertion expects the '..' to be resolved, giving TempDirectory\Chosen, so
            // DataDirectory must sit directly under TempDirectory.
            var presentation = new PresentationDouble { ChosenFolder = Path.Combine(DataDirectory, "..", "Chosen") };
            CompileService service = CreateService(null);
            var viewModel = new CompileViewModel(new CompilerViewDouble(), new ShellService(), presentation, service);

            viewModel.BrowseDataDirectoryCommand.Execute(null);
            Assert.Equal(Path.Combine(TempDirectory, "Chosen"), service.CompileSettings.DataDirectoryPath);

            // A null folder stands for a cancelled dialog, and the path must keep its previous
            // value.
            presentation.ChosenFolder = null;
            viewModel.BrowseDataDirectoryCommand.Execute(null);
            Assert.Equal(Path.Combine(TempDirectory, "Chosen"), service.CompileSettings.DataDirectoryPath);
        }

        [Theory]
        [InlineData(100, 100)]
        [InlineData(5000, 0)]
        public void SavedProfileIsAppliedOnlyOnTheVirtualScreen(double savedLeft, double expectedLeft)
        {
            var environment = new EnvironmentService();
            environment.SaveSetting("default_Left", savedLeft);
            environment.SaveSetting("default_Top", 50.0);
            environment.SaveSetting("default_Width", 700.0);
            environment.SaveSetting("default_Height", 650.0);
            var view = new ShellViewDouble();

            new ShellViewModel(view, new PresentationDouble(), new ShellService(), environment);

            Assert.Equal(expectedLeft, view.Left);
            Assert.Equal(expectedLeft == 0 ? 0 : 700, view.Width);
        }

        [Fact]
        public void ClosingReachesTheViewModelAndClosedSavesTheProfile()
        {
            var environment = new EnvironmentService();
            var view = new ShellViewDouble();
            var viewModel = new ShellViewModel(view, new PresentationDouble(), new ShellService(), environment);
            // The first Close is cancelled, so nothing is saved and default_Left still reads 0.
            // Clearing the flag lets the second Close complete, and the Left value of 120 and the
            // maximized state are stored.
            bool cancel = true;
            viewModel.Closing += (sender, e) => e.Cancel = cancel;
            view.Left = 120;
            view.IsMaximized = true;

            viewModel.Close();
            Assert.Equal(0, environment.GetSetting<double>("default_Left"));

            cancel = false;
            viewModel.Close();
            Assert.Equal(120, environment.GetSetting<double>("default_Left"));
            Assert.True(environment.GetSetting<bool>("default_IsMaximized"));
        }
    }
}
