/*
 * Holds the data directory used by the compile and keeps it validated and persisted. The
 * constructor picks the starting value in order: the stored setting, then a folder named Web under
 * a path read from a machine-wide registry value, then the common documents folder. Each change of
 * the path is validated against its attributes and written back through the environment service.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Waf.Foundation;
using Microsoft.Win32;
using Scada.WebEngine.Compiler.Applications.Services;
using Scada.WebEngine.Localization;

namespace Scada.WebEngine.Compiler.Applications.Models
{
    /// <summary>
    ///     Model class that represents a compile settings.
    /// </summary>
    public class CompileSettings : ValidatableModel
    {
        private readonly IEnvironmentService _environmentService;
        private string _dataDirectoryPath;

        /// <summary>
        ///     Initializes a new instance of the <see cref="CompileSettings" /> class.
        /// </summary>
        /// <param name="environmentService">Environment service</param>
        public CompileSettings(IEnvironmentService environmentService)
        {
            // Must be assigned before DataDirectoryPath is set, because a change of that property
            // raises OnPropertyChanged, which saves through this service.
            _environmentService = environmentService;
            DataDirectoryPath = environmentService.GetSetting<string>("DataDirectoryPath");
            if (string.IsNullOrEmpty(DataDirectoryPath))
            {
                using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DRABEVAN\DataDir"))
                {
                    if (regKey != null)
                    {
                        var userDataPath = regKey.GetValue("UserData") as string;
                        if (!string.IsNullOrEmpty(userDataPath))
                        {
                            // For a registry value of D:\Data the path becomes D:\Data\Web; a
                            // missing key or an empty value leaves the path empty for the next
                            // fallback.
                            DataDirectoryPath = Path.Combine(userDataPath, "Web");
                        }
                    }
                }
                if (string.IsNullOrEmpty(DataDirectoryPath))
                    DataDirectoryPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments);
            }
        }

        /// <summary>
        ///     Gets or sets the data directory path.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof (CompilerResources), ErrorMessageResourceName = "Validation_DirectoryPathRequired")]
        [RegularExpression(@"^[^<>""|?*]*$", ErrorMessageResourceType = typeof(CompilerResources), ErrorMessageResourceName = nameof(CompilerResources.Validation_DirectoryPathInvalid))]
        public string DataDirectoryPath
        {
            get { return _dataDirectoryPath; }
            // Sets the value and re-runs the Required and RegularExpression checks, which update
            // HasErrors; for example C:\out? fails the pattern because ? is forbidden, and that
            // disables the controller's compile command.
            set { SetPropertyAndValidate(ref _dataDirectoryPath, value); }
        }

        /// <summary>
        ///     Raises the System.ComponentModel.INotifyPropertyChanged.PropertyChanged event.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Each change of the path is saved at once, including during construction when a
            // fallback value replaces the empty stored setting.
            if (e.PropertyName == "DataDirectoryPath")
                _environmentService.SaveSetting("DataDirectoryPath", DataDirectoryPath);
        }
    }
}
