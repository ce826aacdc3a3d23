namespace Scada.WebEngine.Compiler.Applications.Services
{
    /// <summary>
    /// Data class that represent the result from the browse folder presentation service operation
    /// </summary>
    public class BrowseFolderDialogResult
    {
        /// <summary>
        /// Initializes a new instance of the BrowseFolderDialogResult class.
        /// </summary>
        /// <param name="isValid">Determines if the dialog was confirmed.</param>
        public BrowseFolderDialogResult(bool isValid)
        {
            IsValid = isValid;
        }
        
        /// <summary>
        /// Initializes a new instance of the BrowseFolderDialogResult class.
        /// </summary>
        public BrowseFolderDialogResult (bool isValid, string selectedDirectoryPath)
        {
            IsValid = isValid;
            SelectedDirectoryPath = selectedDirectoryPath;
        }

        /// <summary>
        /// Gets if the operation was cancelled or not.
        /// </summary>
        public bool IsValid { get; private set; }

        /// <summary>
        /// Gets the selected directory
        /// </summary>
        public string SelectedDirectoryPath { get; private set; }
    }
}
