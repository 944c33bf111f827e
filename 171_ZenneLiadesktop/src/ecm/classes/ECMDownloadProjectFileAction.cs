/*
 * Downloads a project file by delegating to the publish handler supplied by the given login
 * handler. The action itself only checks for missing handlers, logs failures and swallows
 * exceptions as false. The actual transfer happens in the publish handler's DownloadProjectFile,
 * whose result is returned unchanged.
 */
using System;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using ZenneLia.desktop.ecm.interfaces;
using JalreTix.interfaces;

namespace ZenneLia.desktop.ecm.classes
{
    internal class ECMDownloadProjectFileAction : IECMDownloadProjectFileAction
    {
        public ILogger DependencyLogger { get; set; }

        public bool DownloadProjectFile(IECMLoginHandler loginHandler, string fileUrl, bool silentMode, bool editMode,
                                        ref string downloadFilePath, ref long fileId, ref string errMsg, ref Consts.ReturnCode rc,
                                        bool openProjectAfterDownload = true)
        {
            try
            {
                // fileId is reset before any check, so a caller does not see a stale id after an
                // early failure.
                fileId = 0;

                // A null login handler is logged as an error to the default logger and as debug to
                // the optional dependency logger.
                if (loginHandler == null)
                {
                    if (JalreTix.ElterixLogger.Instance.DefaultLogger != null)                        
                        JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("LoginHandler is null");
                    if (DependencyLogger != null)
                        DependencyLogger.WriteDebug("LoginHandler is null");
                    return false;
                }

                // errMsg and rc stay as the login handler set them, so the caller can report why
                // no publish handler was available.
                IECMPublishHandler publishHandler = loginHandler.GetECMPublishHandler(ref errMsg, ref rc);
                if (publishHandler == null)
                {
                    if (DependencyLogger != null)
                        DependencyLogger.WriteDebug("PublishHandler is null");
                    return false;
                }

                // The file status the handler returns is kept only locally and is not passed back
                // to the caller.
                Consts.ECMFileInfo fileStatus = null;

                //real download
                return publishHandler.DownloadProjectFile(fileUrl, silentMode, editMode, ref downloadFilePath, ref fileId,
                                                            ref fileStatus, ref errMsg, ref rc, openProjectAfterDownload);
            }
            catch (Exception e)
            {
                if (JalreTix.ElterixLogger.Instance.DefaultLogger != null)
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return false;
            }
        }
    }
}
