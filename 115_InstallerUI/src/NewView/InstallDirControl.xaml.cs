/*
 * Page where the user picks the install folder. Every change to the text box is written to the
 * bootstrapper variable USERSELECTEDINSTALLDIR through the view model's SetWixEngineParameter, as
 * long as the DataContext is an InstallDirControlViewModel. The Browse button opens a Windows
 * Forms folder dialog and writes the chosen path into the text box, so it reaches the engine by
 * the same TextChanged path. Exceptions from both handlers are caught and logged. The aliases pin
 * Application, MessageBox and UserControl to their WPF types, because the Windows Forms namespace
 * is also imported.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace InstallerUI.NewView
{
    /// <summary>
    /// Interaction logic for InstallDirControl.xaml
    /// </summary>
    public partial class InstallDirControl : UserControl
    {
        public InstallDirControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every edit, so the engine variable follows each keystroke and can briefly hold
        /// partial paths. The text is passed on exactly as typed, which includes an empty string
        /// when the box is cleared.
        /// </summary>
        private void InstallLocationTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var hostInstaller = DataContext as InstallDirControlViewModel;
                if (hostInstaller != null)
                {
                    hostInstaller.SetWixEngineParameter("USERSELECTEDINSTALLDIR", InstallLocationTextBox.Text);
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "ERROR - No view model!");
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                    "Exception while trying to set install location. " +
                    "<Exception = {0}>", ex);
            }
        }

        private void ButtonBrowse_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog is rooted at My Computer, starts with the 32-bit Program Files folder
                // selected, and lets the user create a new folder.
                var folderBrowserDialog = new FolderBrowserDialog
                {
                    Description = "Please Select the Solbetia DesignXpert install location.",
                    RootFolder = Environment.SpecialFolder.MyComputer,
                    ShowNewFolderButton = true,
                    SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86)
                };
                // Cancelling the dialog leaves both the text box and the engine variable
                // unchanged.
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    // A product folder is always appended to the chosen folder, so picking
                    // C:\Tools gives C:\Tools\Solbetia. Setting Text raises TextChanged, which
                    // passes the new path on to the engine.
                    InstallLocationTextBox.Text = Path.Combine(folderBrowserDialog.SelectedPath, "Solbetia");
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                    "Exception while trying to select install directory. " +
                    "<Exception = {0}>", ex);
            }
        }
    }
}
