/*
 * Declares publishing a project file to ECM, both as a single Publish call and as steps named A to
 * C: initialize, build the URL path, publish the file. Also gives access to file-action and
 * version helpers, status lookup, download, list metadata and check-in types.
 */
using System.Collections.Generic;
using RenveRix.common;
using RenveRix.common.interfaces;

namespace SolreTo.interfaces.ecm
{
    public interface IECMPublishHandler
    {
        bool Publish(IECMGarnovexApi iECMGarnovexApi, string urlToUpload, ref string downloadFilePath, ref string errMsg, ref Consts.ReturnCode rc);
        bool Publish_StepA_Initialize(ref string errMsg, ref Consts.ReturnCode rc);
        /// <summary>
        /// Builds the publish URL into ref url using the given IECMGarnovexApi.
        /// </summary>
        bool Publish_StepB_CreateURLPublishPath(IECMGarnovexApi iECMGarnovexApi, ref string url, ref string errMsg, ref Consts.ReturnCode rc);
        bool Publish_StepC_PublishProjectFile(string destUrl, ref string downloadFilePath, ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc);

        IECMFileActionsHandler GetECMFileActionsHandler(ref string errMsg, ref Consts.ReturnCode rc);

        IECMVersionsHelper GetECMVersionsHelper(ref string errMsg, ref Consts.ReturnCode rc);
        bool GetRealFileStatus(string fileUrlLocation, ref long fileId, ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc);
        /// <summary>
        /// openProjectAfterDownload defaults to true when omitted.
        /// </summary>
        bool DownloadProjectFile(string fileUrl, bool silentMode, bool editMode, ref string downloadFilePath, ref long id,
                                ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc, bool openProjectAfterDownload = true);
        void ParseStatusAttributeInfo(ref Consts.ECMFileInfo fileInfo);
        /// <summary>
        /// Unlike most members here, the metadata dictionary comes last, after errMsg and rc.
        /// </summary>
        bool GetListMetadata(string rootUrl, string listName, ref string errMsg, ref Consts.ReturnCode rc, ref Dictionary<string, ListColumnMetadata> listMetadata);
        bool GetCheckInTypes(string rootUrl, string listName, ref List<Consts.CheckInType> checkInTypes, ref string errMsg, ref Consts.ReturnCode rc);

        string ECMGroupAttributesName { get; }

        bool IsECMHasStorage { get; }
        bool IsECMSupportAuxiliaryFiles { get; }

        /// <summary>
        /// stopOnProjectAttribute defaults to false; the path is the return value rather than a ref
        /// parameter.
        /// </summary>
        string CalculatePublishPath(IECMGarnovexApi iECMGarnovexApi, bool stopOnProjectAttribute = false);
    }
}
