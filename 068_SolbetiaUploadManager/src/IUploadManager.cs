/*
 * Contract for queueing a project file upload and learning its outcome through a success flag and
 * message.
 */
namespace Solbetia.UploadManager
{
    using System;
    using Contract;

    public interface IUploadManager
    {
        event Action<bool, string> UploadCompleted;
        bool UploadProjectAsync(string file, string projId, string projName, HubUserInfo userInfoType, bool deleteUponCompletion = true);
    }
}
