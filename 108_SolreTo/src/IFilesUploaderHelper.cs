/*
 * Declares the upload and report operations a synchronizer delegates to a helper, which is bound
 * to a SynchronizerBase through Init. Each upload returns a bool and reports failures through the
 * ref rc and errMsg pair.
 */
using System.Collections.Generic;
using RenveRix.common;
using RenveRix.common.xml;
using static RenveRix.common.xml.DxToSystem;

namespace SolreTo
{
    public interface IFilesUploaderHelper
    {
        void Init(SynchronizerBase sync);
        /// <summary>
        /// Every upload method that takes an UploadFilesMode defaults it to OneAfterTheOther,
        /// except UploadDesignHtmlReport, which needs it passed.
        /// </summary>
        bool UploadCiscoConfigSetsFile(DXFile dxFile, string tempFolderName, ref Consts.ReturnCode rc, ref string errMsg, Consts.UploadFilesMode uploadFilesMode= Consts.UploadFilesMode.OneAfterTheOther);
        bool UploadReportFile(DXFile dxFile, string selectedFile, ref Consts.ReturnCode rc, ref string errMsg, bool isXmlReport = false, Consts.UploadFilesMode uploadFilesMode = Consts.UploadFilesMode.OneAfterTheOther);
        bool UploadStaticFile(DXFile dxFile, ref Consts.ReturnCode rc, ref string errMsg, Consts.UploadFilesMode uploadFilesMode = Consts.UploadFilesMode.OneAfterTheOther);
        bool UploadAuxiliaryFile(string filePath, ref Consts.ReturnCode rc, ref string errMsg, Consts.UploadFilesMode uploadFilesMode = Consts.UploadFilesMode.OneAfterTheOther);
        bool UploadDesignHtmlReport(DXFile dxFile, ref Consts.ReturnCode rc, ref string errMsg, Consts.UploadFilesMode UploadFilesMode);
        bool UploadProjectFile(string listName, DXFile dxFile, int maxUploadFileSize, ref Consts.ReturnCode rc, ref string errMsg, Consts.UploadFilesMode uploadFilesMode = Consts.UploadFilesMode.OneAfterTheOther);
        /// <summary>
        /// Here errMsg comes before rc, the reverse of the upload methods, so positional callers
        /// must follow each signature.
        /// </summary>
        bool ZipAndUploadDirectory(string directoryPath, string zipFileName, Dictionary<string, string> filesComments, bool uploadProjectDrawings, ref string errMsg, ref Consts.ReturnCode rc);
        /// <summary>
        /// The generated report's location comes back through the ref outputReportPath.
        /// </summary>
        bool GenerateReport(DXFile dxFile, Consts.Report.Suffix fileReportSuffix, string selectedFile, ref string outputReportPath, ref string errMsg, ref Consts.ReturnCode rc);
    }
}
