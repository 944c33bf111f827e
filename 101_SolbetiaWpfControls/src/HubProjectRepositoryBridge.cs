/*
 * Opens the hub project dialogs: the project list, project status, the synchronize choice, a
 * progress notice tied to a native parent window, and a per-project file repository. Each method
 * resets the WinForms cursor, builds a view model from the caller's data and optional delegates,
 * and shows its window modally. The list and file dialogs receive the caller's delegates for
 * fetching, searching, deleting, downloading and uploading. Only the synchronize dialog returns
 * the user's choice to the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using Solbetia.WpfControls.Model.HubProjectRepository;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;
using Solbetia.WpfControls.ViewModels.Utils;
using Solbetia.WpfControls.Views.HubProjectRepository;
using Solbetia.WpfControls.Views.Utils;

namespace Solbetia.WpfControls
{
    public class HubProjectRepositoryBridge
    {
        /// <summary>
        /// pageSize and the optional delegates go straight to the view model; the method returns
        /// true regardless of what happened in the window.
        /// </summary>
        public static bool InvokeHubProjectsConfiguration(int pageSize,
                                                          DelegateGetProjects eventGetProjects = null,
                                                          DelegateSearchProject eventSearchProject = null,
                                                          DelegateDeleteProject eventDeleteProject = null,
                                                          DelegateDownloadProject eventDownloadProject = null)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            HubProjectRepositoryVm hubRepositoryVm = new HubProjectRepositoryVm(pageSize, eventGetProjects, eventSearchProject, eventDeleteProject, eventDownloadProject);
            HubProjectRepositoryWindow hubRepositoryWindow = new HubProjectRepositoryWindow(hubRepositoryVm, Resource.IDS_HUB_CONFIGURATION_CAPTION);
            hubRepositoryWindow.ShowDialog();

            return true;
        }

        /// <summary>
        /// Displays the given projects and returns true whatever the user did.
        /// </summary>
        public static bool InvokeHubProjectStatusConfiguration(IEnumerable<HubProjectDx> projects)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            HubProjectStatusVm hubStatusVm = new HubProjectStatusVm(projects);
            HubProjectStatusWindow hubStatusWindow = new HubProjectStatusWindow(hubStatusVm, Resource.IDS_HUB_CONFIGURATION_CAPTION);
            hubStatusWindow.ShowDialog();

            return true;
        }

        /// <summary>
        /// synchState is overwritten in every case: on cancel it becomes NoSynch and the method
        /// returns false, otherwise it takes the view model's SynchronizedState and the method
        /// returns true.
        /// </summary>
        public static bool InvokeHubProjectSynchConfiguration(ref SynchState synchState)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            HubSynchVm hubSynchVm = new HubSynchVm();
            HubSynchWindow hubSynchWindow = new HubSynchWindow(hubSynchVm, Resource.IDS_HUB_CONFIGURATION_CAPTION);
            hubSynchWindow.ShowDialog();

            if (hubSynchVm.Cancelled)
            {
                synchState = SynchState.NoSynch;
                return false;
            }

            synchState = hubSynchVm.SynchronizedState;
            return true;
        }

        public static void InvokeProjectSynchronizedNotifyMessage(IntPtr parentWindowHandler, string message, string caption = null, ProgressEventStatus progressEventStatus = null)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            ProgressWindowVm progressWindowVm = new ProgressWindowVm(message, caption, progressEventStatus);
            ProgressWindow progressWindow = new ProgressWindow(progressWindowVm);

            // WindowInteropHelper sets a native owner handle, so the WPF dialog is owned by a
            // Win32 window that has no WPF object and stays in front of it.
            var helper = new WindowInteropHelper(progressWindow);
            helper.Owner = parentWindowHandler;

            progressWindow.ShowDialog();
        }

        /// <summary>
        /// projGuid goes to the view model together with the file list and attachment delegates,
        /// while projName is passed only to the window.
        /// </summary>
        public static void InvokeProjectFilesDialog(string projGuid, string projName, IEnumerable<HubFileData> filesData,
                                                    UploadAttachment uploadFunc = null, DownloadAttachment downloadFunc = null,
                                                    DeleteAttachment deleteFunc = null, GetAttachments getFunc = null)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            HubFilesDataVm hubFilesVm = new HubFilesDataVm(projGuid, filesData, uploadFunc, downloadFunc, deleteFunc, getFunc);
            HubFileRepositoryWindow hubFilesWindow = new HubFileRepositoryWindow(hubFilesVm, projName);
            hubFilesWindow.ShowDialog();
        }
    }
}
