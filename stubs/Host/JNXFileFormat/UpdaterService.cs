// Stands in for the host's UpdaterService as 096's Hub export and upload list call it: the host hands a packed
// project to the updater service (137/018), whose upload manager sends it to the Hub; here the upload is made at
// once through HubDAL (182) with the credentials it keeps, and the host remembers each upload's state for the
// upload list. Compiled into 096, not into the host program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Contract;
using Solbetia.DXHubDAL;
using Solbetia.DXHubDAL.Model;

internal static class UpdaterService
{
    private static readonly List<ProjectUploadStatus> statuses = new List<ProjectUploadStatus>();

    /// <summary>Uploads the packed project to the Hub; false when the file is missing or the Hub refused it.</summary>
    public static bool UploadProjectToHub(string file, string projectId, string projectName, UserInfoType hubUserInfo, bool deleteUponCompletion = true)
    {
        if (!File.Exists(file)) return false;
        var status = new ProjectUploadStatus { Id = projectId, Name = projectName, Status = ProjectUploadStatus.ProjectStatus.Uploading, TimeStamp = DateTime.Now };
        lock (statuses)
        {
            statuses.RemoveAll(s => s.Id == projectId);
            statuses.Add(status);
        }
        bool uploaded;
        try
        {
            uploaded = HubDAL.GetInstance().UploadFile(file, projectId, projectName);
        }
        catch (System.Net.WebException)
        {
            uploaded = false;
        }
        status.Status = uploaded ? ProjectUploadStatus.ProjectStatus.UploadCompleted : ProjectUploadStatus.ProjectStatus.UploadFailed;
        status.TimeStamp = DateTime.Now;
        if (deleteUponCompletion) File.Delete(file);
        return uploaded;
    }

    public static IEnumerable<ProjectUploadStatus> GetUploadProjectStatuses()
    {
        lock (statuses) return statuses.ToList();
    }
}
