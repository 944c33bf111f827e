/*
 * Drives the file-location page. Each path property reads and writes a ConfigurationData instance
 * that LoadCore builds from the current RoamingModel paths, so LoadCore must run before any of
 * these properties is read. Reset, Import, Export and save pass the whole data object by reference
 * to RoamingModel.CreateConfigurator, which reports failure through a message string; an empty
 * message means success. After a reset or a successful import, every public property is
 * re-announced so the view shows the new paths. Two flags derived from DXUtils.IsDxServiceMode
 * control whether the file settings are shown.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Solbetia.Configuration.Commands;
using Solbetia.RoamingProfilesConfigurator;
using ZenraFen;

namespace Solbetia.Configuration.ViewModel
{
    public class FileLocationsViewModel: OptionControlBaseViewModel
    {
        /// <summary>
        /// Null until LoadCore runs. It is passed by reference to the configurator calls, which can
        /// assign a new instance, so the field is read afresh after each call.
        /// </summary>
        private ConfigurationData dataModel;
        private RelayCommand _resetCommand;
        private RelayCommand _exportCommand;

        private Visibility _fileSettingsVisibility;
        private bool _notAppStreamMode;

        public override String MainTitleImagePath { get { return Path.Combine(@"db\Icons\Options Window Icons", IconsResource.Find_in_folder); } }

        public override String TabDescription { get { return "Change the location where files are saved"; } }

        public string ProjectImagePath { get { return Path.Combine(@"db\Icons\Options Window Icons", IconsResource.ProjectFilesSettings); } }
        public string ProjTempField
        {
            get { return dataModel.ProjectTemplatePath; }
            set
            {
                dataModel.ProjectTemplatePath = value;
                RaisePropertyChanged(() => ProjTempField);
            }
        }
        public string ProjField
        {
            get { return dataModel.ProjectPath; }
            set
            {
                dataModel.ProjectPath = value;
                RaisePropertyChanged(() => ProjField);
            }
        }

        public string ReportsImagePath { get { return Path.Combine(@"db\Icons\Options Window Icons", IconsResource.Reports); } }
        public string ReportTempField
        {
            get { return dataModel.ReportTemplatePath; }
            set
            {
                // Only a path to an existing file is kept; anything else, including null, since
                // File.Exists returns false for it, is stored as an empty string. For example,
                // entering a path to a file that does not exist leaves the field empty after the
                // notification.
                dataModel.ReportTemplatePath = File.Exists(value) ? value : string.Empty;
                RaisePropertyChanged(() => ReportTempField);
            }
        }
        public string CustomizeReportField
        {
            get { return dataModel.CustomizeReportPath; }
            set
            {
                // Same existence rule as the report template field.
                dataModel.CustomizeReportPath = File.Exists(value) ? value : string.Empty;
                RaisePropertyChanged(() => CustomizeReportField);
            }
        }

        public string ReportField
        {
            get { return dataModel.ReportOutputPath; }
            set
            {
                dataModel.ReportOutputPath = value;
                RaisePropertyChanged(() => ReportField);
            }
        }
        public bool ReportTemplFieldEnabled { get { return false; } }

        public string DesignDocumentImagePath { get { return Path.Combine(@"db\Icons\Options Window Icons", IconsResource.Design_Document); } }
        public string DocumentTempField
        {
            get { return dataModel.DesignDocumentTemplatePath; }
            set
            {
                dataModel.DesignDocumentTemplatePath = value;
                RaisePropertyChanged(() => DocumentTempField);
            }
        }
        public string DocumentField
        {
            get { return dataModel.DesignDocumentPath; }
            set
            {
                dataModel.DesignDocumentPath = value;
                RaisePropertyChanged(() => DocumentField);
            }
        }
        public bool DocumentTempFieldEnabled { get { return false; } }

        public string UserDefinedImagePath { get { return Path.Combine(@"db\Icons\Options Window Icons", IconsResource.User_report); } }
        public string DefinedQueriesField
        {
            get { return dataModel.UserDefinedQueryPath; }
            set
            {
                dataModel.UserDefinedQueryPath = value;
                RaisePropertyChanged(() => DefinedQueriesField);
            }
        }
        public string DownloadFolderField
        {
            get { return dataModel.HubDownloadFolder; }
            set
            {
                dataModel.HubDownloadFolder = value;
                RaisePropertyChanged(() => DownloadFolderField);
            }
        }

        public string GeneralFilesImagePath { get { return Path.Combine(@"db\Icons\Options Window Icons", IconsResource.Account_settings); } }

        public ICommand Reset
        {
            get
            {
                if (_resetCommand == null)
                {
                    // Created on first read and reused; only an execute delegate is passed.
                    _resetCommand = new RelayCommand(p => ResetFileLocations());
                }
                return _resetCommand;
            }
        }

        public ICommand Export
        {
            get
            {
                if (_exportCommand == null)
                {
                    _exportCommand = new RelayCommand(p => ExportFileLocations());
                }
                return _exportCommand;
            }
        }

        public FileLocationsViewModel()
        {
        }

        protected override void LoadCore()
        {
            // Copies each current RoamingModel path into a new data object. The names differ in
            // places: for example, ReportOutputPath comes from RoamingModel.ReportPath and
            // HubDownloadFolder from HubDownloadPath.
            dataModel = new ConfigurationData()
                             {
                                 ProjectPath = RoamingModel.ProjectPath,
                                 ProjectTemplatePath = RoamingModel.ProjectTemplatePath,
                                 ReportOutputPath = RoamingModel.ReportPath,
                                 ReportTemplatePath = RoamingModel.ReportTemplatePath,
                                 CustomizeReportPath = RoamingModel.CustomizeReportPath,
                                 DesignDocumentPath = RoamingModel.DesignDocumentPath,
                                 DesignDocumentTemplatePath = RoamingModel.DesignDocumentTemplatePath,
                                 UserDefinedQueryPath = RoamingModel.UserDefinedQueriesPath,
                                 HubDownloadFolder = RoamingModel.HubDownloadPath
                             };
            // Both values are set through their properties so each raises its own notification.
            // The file settings become Hidden, which keeps their layout space, when
            // DXUtils.IsDxServiceMode is true.
            NotAppStreamMode = !DXUtils.IsDxServiceMode;
            FileSettingsVisibility = NotAppStreamMode ? Visibility.Visible : Visibility.Hidden;
        }
        public bool NotAppStreamMode
        {
            get { return _notAppStreamMode; }
            set
            {
                _notAppStreamMode = value;
                RaisePropertyChanged(() => NotAppStreamMode);
            }
        }
        public Visibility FileSettingsVisibility
        {
            get { return _fileSettingsVisibility; }
            set 
            { 
                _fileSettingsVisibility = value;
                RaisePropertyChanged(() => FileSettingsVisibility);
            }
        }

        private void ResetFileLocations()
        {
            // Nothing changes unless the user answers Yes.
            if(MessageBox.Show("Please note resetting file and user settings will erase any previous settings and revert them to the software default settings.\nDo you wish to continue ?"
                            , "Reset Settings", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // ResetData receives the field by reference, and the sweep afterwards makes every
                // binding re-read the reset values.
                RoamingModel.CreateConfigurator.ResetData(ref dataModel);
                RaisePropertiesChanged();
            }
        }

        /// <summary>
        /// Takes the file path from its caller rather than asking the user for one.
        /// </summary>
        public void ImportFileLocations(string path)
        {
            string message = string.Empty;
            if (MessageBox.Show("Please note importing the file and user settings will override any previous settings.\nDo you wish to continue ?"
                , "Import", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // The message starts empty, and any text left in it after Import counts as
                // failure. In that case a fixed error is shown instead of that text, and no
                // notification is raised.
                RoamingModel.CreateConfigurator.Import(ref dataModel, ref message, false, path);
                if (!string.IsNullOrEmpty(message))
                {
                    MessageBox.Show("XML file import failed.\nNo changes were made.", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                else
                {
                    RaisePropertiesChanged();
                }
            }
        }

        public void ExportFileLocations()
        {
            var message = string.Empty;
            // Only a non-empty message is treated as failure. On success nothing is shown and no
            // notification is raised.
            RoamingModel.CreateConfigurator.Export(ref dataModel, ref message);
            if (!string.IsNullOrEmpty(message))
            {
                MessageBox.Show("XML file export failed.\nNo changes were made.", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        public override bool ApprovalExecute()
        {
            string message = string.Empty;
            // Unlike import and export, this shows the configurator's own message text and returns
            // false so the caller knows the save failed.
            RoamingModel.CreateConfigurator.SaveData(ref dataModel, ref message);
            if (!string.IsNullOrEmpty(message))
            {
                MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            return true;
        }

        public void RaisePropertiesChanged()
        {
            // Reflects over every public property, inherited ones included, so properties added
            // later are announced without changing this method.
            foreach (PropertyInfo p in typeof(FileLocationsViewModel).GetProperties())
            {
                RaisePropertyChanged(p.Name);
            }
        }
        public override void HelpExecute()
        {
            // Opens help on the topic string "File Locations".
            DaldeTix.HelpManager.RunHelp("File Locations");
        }
    }
}
