/*
 * Connects the hub project repository UI to the hub data layer. The public GetProjects checks
 * credentials and hands paging, search, delete and download callbacks to the repository bridge,
 * and GetUploadedFiles does the same for a project's attachments. Most callbacks use
 * ParamHelper.IsAvailable as a shared busy flag: they refuse to start while it is false, clear it
 * during the hub call and set it back afterwards. Uploads become a blocking call by polling a
 * static status field that the completion callback sets.
 */
using Solbetia.DXHubDAL;
using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Utils.OnlineDataHelper;
using Solbetia.WpfControls;
using Solbetia.WpfControls.Model.HubProjectRepository;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using DxAPI;
using System.Windows;
using Exception = System.Exception;
using Utils = Solbetia.Desktop.DesignExpert.JNXFileFormat.Utils;
using Solbetia.Desktop.DesignExpert.JNXFileFormat.Properties;

namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    public class JNXBrowser
    {
        #region Fields
        public static CancellationTokenSource _cts;
        public static ProgressDialog _downLoadInfoWin = null;
        
        /// <summary>
        /// Number of projects per page handed to the repository bridge.
        /// </summary>
        const int PageSize = 15;
        /// <summary>
        /// Written by UploadAttachmentCompleted and polled by UploadAttachment. Because it is
        /// static, all uploads share it.
        /// </summary>
        private static FileStatus UploadeStaus;
        #endregion

        #region Methods
        /// <summary>
        /// Shows an error and stops when no credentials are stored. When the busy flag is clear, it
        /// opens the repository dialog with the callbacks below and sets the flag to true
        /// afterwards.
        /// </summary>
        public static void GetProjects() 
        {
            HubDAL hubDal = HubDAL.GetInstance();
            if (hubDal == null) return;

            if (!hubDal.HasCredentials())
            {
                System.Windows.Forms.MessageBox.Show(Resources.ErrorMsg_VerifyCredentials, Resources.Project_Repository, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!ParamHelper.IsAvailable || !HasConnection()) { return; }

            HubProjectRepositoryBridge.InvokeHubProjectsConfiguration(PageSize, GetProjectsData, SearchProject, DeleteProject, DownloadProject);
            ParamHelper.IsAvailable = true;
        }

        /// <summary>
        /// Returns false without calling the hub when the data layer is missing or the busy flag is
        /// held. Otherwise it shows the wait cursor during the fetch and reports success only when
        /// a list came back.
        /// </summary>
        private static bool GetProjects(HubDAL hubDal, int pageIndex, int pageSize, int take, out int numOfProjects, out IEnumerable<object> hubProjectList)
        {
            numOfProjects = 0;
            hubProjectList = null;
            if (hubDal == null || !ParamHelper.IsAvailable || !HasConnection()) { return false; }

            ParamHelper.IsAvailable = false;

            Cursor.Current = Cursors.WaitCursor;
            hubProjectList = hubDal.GetProjects(out numOfProjects, pageIndex, pageSize, take);
            
            Cursor.Current = Cursors.Default;

            ParamHelper.IsAvailable = true;
            return hubProjectList != null;
        }

        public static bool HasConnection(bool bPrompt = true) 
        {
            return true;
        }

        /// <summary>
        /// Paging callback for the bridge. It returns null whenever the fetch is refused or yields
        /// no list.
        /// </summary>
        private static IEnumerable<object> GetProjectsData(object sender, int pageIndex, int pageSize, int take, out int numOfProjects)
        {
            numOfProjects = 0;
            HubDAL hubDal = HubDAL.GetInstance();
            if (hubDal == null) return null;

            IEnumerable<object> list;
            if (GetProjects(hubDal, pageIndex, pageSize, take, out numOfProjects, out list)) 
                return list;

            return null;
        }

        /// <summary>
        /// Returns false for an empty ID or a missing data layer; otherwise the result is whatever
        /// the hub delete reports.
        /// </summary>
        private static bool DeleteProject(object sender, string projId)
        {
            HubDAL hubDal = HubDAL.GetInstance();
            if (string.IsNullOrEmpty(projId) || hubDal == null || !HasConnection()) { return false; }

            ParamHelper.IsAvailable = false;
            bool success = hubDal.DeleteFromHub(projId);
            ParamHelper.IsAvailable = true;
            return success;
        }

        private static bool DownloadProject(object sender, string projId, string projName)
        {
            HubDAL hubDal = HubDAL.GetInstance();
            if (string.IsNullOrEmpty(projId) || hubDal == null || !ParamHelper.IsAvailable || !HasConnection()) { return false; }

            ParamHelper.IsAvailable = false;
            // The finally block resets the busy flag even when the import throws, so later
            // callbacks are not locked out.
            try
            {
                return JNXImporter.DownloadProjectFromHub(projId, projName);
            }
            finally
            {
                ParamHelper.IsAvailable = true;
            }
        }

        /// <summary>
        /// Returns null for an empty criteria string or while busy, so an empty search never
        /// reaches the hub. The total count from the search is discarded.
        /// </summary>
        private static IEnumerable<object> SearchProject(object sender, string criteria)
        {
            HubDAL hubDal = HubDAL.GetInstance();
            if (string.IsNullOrEmpty(criteria) || hubDal == null || !ParamHelper.IsAvailable || !HasConnection()) { return null; }

            ParamHelper.IsAvailable = false;

            Cursor.Current = Cursors.WaitCursor;
            int numOfProjects;
            IEnumerable<object> hubProjectList = hubDal.SearchHub(criteria, out numOfProjects, 0, 10);

            // Restore state
            ParamHelper.IsAvailable = true;
            Cursor.Current = Cursors.Default;

            return hubProjectList;
        }

        /// <summary>
        /// Converts each upload status from the updater service into a HubProjectDx and casts the
        /// numeric status to ProjectStatusOptions. Any exception is swallowed. The status dialog
        /// opens whenever the service returned a list, which may be empty or only partly converted
        /// if an exception stopped the loop.
        /// </summary>
        public static void GetUploadedProjects()
        {
            var res = new List<HubProjectDx>();
            IEnumerable<Contract.ProjectUploadStatus> upnload = null;
            try
            {
                upnload = UpdaterService.GetUploadProjectStatuses();
                upnload?.ToList().ForEach(stat => res.Add(new HubProjectDx { Name = stat.Name, Id = stat.Id, LastModifyDate = stat.TimeStamp, Status = (ProjectStatusOptions)stat.Status }));

            }
            catch (Exception)
            { }
            if (upnload != null)
                HubProjectRepositoryBridge.InvokeHubProjectStatusConfiguration(res);
        }

        private static void UploadAttachmentCompleted(object sender, UploadFileCompletedEventArgs e)
        {
            // Cancelled and failed uploads are treated the same way and both end as Cancelled.
            UploadeStaus = e.Cancelled || e.Error != null ? FileStatus.Cancelled : FileStatus.Completed;
        }

        /// <summary>
        /// Starts the asynchronous upload, then blocks the calling thread, checking every 500 ms,
        /// until the completion callback sets Completed or Cancelled. Failed preconditions return
        /// None without uploading.
        /// </summary>
        public static FileStatus UploadAttachment(string projId, string fileName)
        {
            HubDAL hubDal = HubDAL.GetInstance();
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName) || hubDal == null || !ParamHelper.IsAvailable || !HasConnection()) 
                return FileStatus.None;

            // Reset to None before starting, since the wait loop below exits as soon as the value
            // changes.
            UploadeStaus = FileStatus.None;
            hubDal.UploadAttachmentAsync(fileName, projId, UploadAttachmentCompleted);
            
            while (UploadeStaus.Equals(FileStatus.None))
            {
                Thread.Sleep(500); // wait for completion
            }
            
            return UploadeStaus;
        }

        /// <summary>
        /// This method and DeleteAttachment return false on empty arguments or while busy, and they
        /// leave the busy flag untouched.
        /// </summary>
        public static bool DownloadAttachment(string attachId, string fileName)
        {
            HubDAL hubDal = HubDAL.GetInstance();
            if (string.IsNullOrEmpty(attachId) || string.IsNullOrEmpty(fileName) || hubDal == null || !ParamHelper.IsAvailable || !HasConnection()) { return false; }

            return hubDal.DownloadAttachment(attachId, fileName);
        }

        public static bool DeleteAttachment(string attachId)
        {
            HubDAL hubDal = HubDAL.GetInstance();
            if (string.IsNullOrEmpty(attachId) || hubDal == null || !ParamHelper.IsAvailable || !HasConnection()) { return false; }

            return hubDal.DeleteAttachment(attachId);
        }

        /// <summary>
        /// Returns silently when there is no connection or no attachment list. Otherwise it opens
        /// the attachment dialog, titled for example Manage Alpha Attachments for a project named
        /// Alpha, and passes GetAttachments so the dialog can reload the list.
        /// </summary>
        public static void GetUploadedFiles(string projGuid, string projName)
        {
            if (!Utils.CheckConnection())
                return;

            IEnumerable<HubFileData> items = GetAttachments(projGuid);
            if (items == null) return;

            projName = "Manage " + projName + " Attachments";
            HubProjectRepositoryBridge.InvokeProjectFilesDialog(projGuid, projName, items, UploadAttachment, DownloadAttachment, DeleteAttachment, GetAttachments);
        }

        /// <summary>
        /// Returns null only when the data layer is missing; an empty or null response gives an
        /// empty list. Any non-empty response must be a JSON array of objects.
        /// </summary>
        protected static IEnumerable<HubFileData> GetAttachments(string projGuid)
        {
            List<HubFileData> items = new List<HubFileData>();

            HubDAL hubDal = HubDAL.GetInstance();
            if (hubDal == null) return null;

            string jsonResult = hubDal.GetAttachments(projGuid);
            if (!string.IsNullOrEmpty(jsonResult))
            {
                var vals = (JArray)JsonConvert.DeserializeObject(jsonResult);
                foreach (JObject item in vals)
                {
                    // AttachmentId is preferred, with Id used when it is absent. Name,
                    // FileSizeInBytes and ModifyDate are read as strings.
                    items.Add(new HubFileData(item["Name"].ToString(), item["AttachmentId"]?.ToString() ?? item["Id"]?.ToString(), item["FileSizeInBytes"].ToString(), item["ModifyDate"].ToString()));
                }
            }

            return items;
        }
        #endregion
    }
}
