/*
 * Puts WPF and Windows Forms dialogs behind the presentation service interface: folder browsing,
 * OK/Cancel and Yes/No message boxes captioned with the product name, clipboard text and the
 * virtual screen bounds. InitializeCultures is meant to run once, before views exist, as App calls
 * it.
 */
using System.ComponentModel.Composition;
using System.Globalization;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;
using Scada.WebEngine.Compiler.Applications.Services;
using Scada.WebEngine.Localization;
using MessageBox = System.Windows.MessageBox;

namespace Scada.WebEngine.Compiler.Presentation.Services
{
    /// <summary>
    ///     Shows the dialogs and message boxes, and tells the size of the virtual screen.
    /// </summary>
    [Export(typeof (IPresentationService))]
    public class PresentationService : IPresentationService
    {
        /// <summary>
        /// The virtual screen spans all monitors, so its left and top can be negative when a
        /// monitor sits left of or above the primary one.
        /// </summary>
        public double VirtualScreenLeft
        {
            get { return SystemParameters.VirtualScreenLeft; }
        }

        public double VirtualScreenTop
        {
            get { return SystemParameters.VirtualScreenTop; }
        }

        public double VirtualScreenWidth
        {
            get { return SystemParameters.VirtualScreenWidth; }
        }

        public double VirtualScreenHeight
        {
            get { return SystemParameters.VirtualScreenHeight; }
        }

        /// <inheritdoc />
        public void InitializeCultures()
        {
            // Overriding the default of LanguageProperty makes elements created afterwards format
            // bound numbers and dates in the current culture instead of en-US; WPF throws if this
            // metadata is overridden a second time for the same type.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof (FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }

        /// <inheritdoc />
        public BrowseFolderDialogResult ShowBrowseFolderDialog(string initializationPath = null)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = initializationPath })
            {
                // The result is built inside the using block because SelectedPath is read before
                // the dialog is disposed; a cancelled dialog yields a result without a path.
                return dialog.ShowDialog() == DialogResult.OK
                    ? new BrowseFolderDialogResult(true, dialog.SelectedPath)
                    : new BrowseFolderDialogResult(false);
            }
        }

        /// <inheritdoc />
        public bool ShowCreateCancelQuestion(string message)
        {
            return MessageBox.Show(message, CompilerResources.ProductName, MessageBoxButton.OKCancel,
                MessageBoxImage.Question) == MessageBoxResult.OK;
        }

        /// <inheritdoc />
        public bool ShowOpenLogFileCloseMessageBox(string message, MessageImage messageImage = MessageImage.Info)
        {
            // The message image's numeric value indexes this array, so its position order decides
            // the icon shown.
            var images = new[] { MessageBoxImage.Information, MessageBoxImage.Warning, MessageBoxImage.Error, MessageBoxImage.Stop };
            return MessageBox.Show(message, CompilerResources.ProductName, MessageBoxButton.YesNo,
                images[(int) messageImage]) == MessageBoxResult.Yes;
        }

        /// <inheritdoc />
        public void CopyToClipboard(string text)
        {
            // Fully qualified because System.Windows and System.Windows.Forms, both imported here,
            // each declare Clipboard.
            System.Windows.Clipboard.SetText(text);
        }

        /// <inheritdoc />
        public void ShowError(string message)
        {
            MessageBox.Show(message, CompilerResources.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
