namespace Scada.WebEngine.Compiler.Applications.Services
{
    /// <summary>
    ///     Interface for a presentation service that manages dialogs and more.
    /// </summary>
    public interface IPresentationService
    {
        double VirtualScreenLeft { get; }
        double VirtualScreenTop { get; }
        double VirtualScreenWidth { get; }
        double VirtualScreenHeight { get; }

        /// <summary>
        ///     Initializes the languages of this application.
        /// </summary>
        void InitializeCultures();

        /// <summary>
        ///     Shows the browse folder dialog with the specified path.
        /// </summary>
        /// <param name="initializationPath">Initialization path for the dialog. Could be null.</param>
        /// <returns>Result object with the new destination path.</returns>
        BrowseFolderDialogResult ShowBrowseFolderDialog(string initializationPath = null);

        /// <summary>
        ///     Shows the create confirmation dialog with the specified message.
        /// </summary>
        /// <param name="message">Message to show.</param>
        /// <returns>Returns true, if create was selected.</returns>
        bool ShowCreateCancelQuestion(string message);

        /// <summary>
        ///     Shows a message box with the specified message with Open/Close buttons.
        /// </summary>
        /// <param name="message">Message to show.</param>
        /// <param name="messageImage">Image to show.</param>
        /// <returns>Returns true, if Open was selected.</returns>
        bool ShowOpenLogFileCloseMessageBox(string message, MessageImage messageImage = MessageImage.Info);

        /// <summary>
        ///     Copies the specified text to the clipboard.
        /// </summary>
        /// <param name="text">The text that should be copied.</param>
        void CopyToClipboard(string text);

        /// <summary>
        ///     Shows an error message to the user.
        /// </summary>
        /// <param name="message">Message to show.</param>
        void ShowError(string message);
    }
}
