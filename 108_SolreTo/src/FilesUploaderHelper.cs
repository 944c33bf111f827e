/*
 * Uploads project files, generated reports, configuration-set files and auxiliary files through
 * the SynchronizerBase passed to Init, which supplies the context, logger, file helper, size limit
 * and the hooks that actually send files. Most paths reset rc and errMsg, check the file size,
 * then go through InnerUploadFile, which picks metadata and runs the before, upload and after
 * hooks in that order. Reports are first generated from a template, possibly renamed, uploaded,
 * and deleted in finally blocks. Internal steps are called through delegate fields bound in Init,
 * so Init must run before any upload.
 */
using System;
using RenveRix.common;
using System.Collections.Generic;
using RenveRix.common.xml;
using static RenveRix.common.xml.DxToSystem;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using RenveRix.common.interfaces;
using static RenveRix.common.Consts;

namespace SolreTo
{
    /// <summary>
    /// Responsible for data uploading
    /// </summary>
    internal class FilesUploaderHelper : IFilesUploaderHelper
    {
        #region Fields

        /// <summary>
        /// Same shape as InnerUploadFile; a true toDeleteFile asks the implementation to remove
        /// filePath once the upload attempt ends, whatever its outcome.
        /// </summary>
        internal delegate bool InnerUploadFileDelegate(DXFile file,
            String filePath,
            ref ReturnCode rc,
            ref String errMsg,
            bool toDeleteFile = false,
            UploadFilesMode uploadFilesMode = UploadFilesMode.OneAfterTheOther);

        /// <summary>
        /// Shape of RenameReportName: reportName is rewritten in place with the new path, so
        /// callers must keep using the ref value afterwards.
        /// </summary>
        internal delegate bool RenameReportNameDelegate(ref string reportName,
            DXFile.Option option,
            ref string errMsg,
            ref ReturnCode rc);

        /// <summary>
        /// Shape of GenerateReport; the generator writes the path of the file it produced into
        /// outputReportPath, which the caller later uploads and deletes.
        /// </summary>
        internal delegate bool GenerateReportDelegate(DXFile dxFile,
            Report.Suffix fileReportSuffix,
            string selectedFile,
            ref string outputReportPath,
            ref string errMsg,
            ref ReturnCode rc);

        /// <summary>
        /// Shape of GenerateXmlReport; same output contract as GenerateReportDelegate but with no
        /// suffix argument.
        /// </summary>
        internal delegate bool GenerateXmlReportDelegate(DXFile dxFile,
            string selectedFile,
            ref string outputReportPath,
            ref string errMsg,
            ref ReturnCode rc);

        /// <summary>
        /// Shape of UploadAuxiliaryFile; there is no DXFile argument, so metadata for these files
        /// is found by path.
        /// </summary>
        internal delegate bool UploadAuxiliaryFileDelegate(String filePath,
            ref ReturnCode rc,
            ref String errMsg,
            UploadFilesMode uploadFilesMode = UploadFilesMode.OneAfterTheOther);

        // Associate delegates to methods on constructor
        internal InnerUploadFileDelegate InnerUploadFileDelegateMethod;
        /// <summary>
        /// Assigning one of these after Init redirects the matching step for this instance only;
        /// calling Init again rebinds all five to this class's methods.
        /// </summary>
        internal RenameReportNameDelegate RenameReportNameDelegateMethod;
        internal GenerateReportDelegate GenerateReportDelegateMethod;
        internal GenerateXmlReportDelegate GenerateXmlReportDelegateMethod;
        internal UploadAuxiliaryFileDelegate UploadAuxiliaryFileDelegateMethod;

        // ECM (tenant) helper 
        private SynchronizerBase _synchronizer;

        #endregion

        #region Constructors

        [ExcludeFromCodeCoverage]
        // Ctor 
        internal FilesUploaderHelper(SynchronizerBase synchronizer)
        {
            this.Init(synchronizer);
        }

        /// <summary>
        /// Being public, it can also rebind an existing helper to another synchronizer; it replaces
        /// _synchronizer and rebinds every delegate field, discarding earlier replacements.
        /// </summary>
        public void Init(SynchronizerBase synchronizer)
        {

            // Must not be null: every method here dereferences _synchronizer directly.
            _synchronizer = synchronizer;

            // This is the way we say who the method on a specific class is
            // First this is the declaration of the method on the constructor
            this.InnerUploadFileDelegateMethod = InnerUploadFile;
            this.GenerateReportDelegateMethod = GenerateReport;
            this.RenameReportNameDelegateMethod = RenameReportName;
            this.GenerateXmlReportDelegateMethod = GenerateXmlReport;
            this.UploadAuxiliaryFileDelegateMethod = UploadAuxiliaryFile;
        }

        #endregion

        #region Upload config sets file
        /// <summary>
        /// Upload configurationSets.xml file to ECM server
        /// </summary>
        /// <returns>True iff uploaded file successfully</returns>
        public bool UploadCiscoConfigSetsFile(DXFile dxFile, string tempFolderName, ref ReturnCode rc, ref String errMsg, UploadFilesMode uploadFilesMode = UploadFilesMode.OneAfterTheOther)
        {
            // Outputs are reset first, so a successful upload ends with rc Success and an empty
            // errMsg unless a later hook sets them.
            rc = ReturnCode.Success;
            errMsg = "";

            string filePath = "";
            // The synchronizer's generator creates the configuration-set file and returns its path
            // through the out argument; on failure its rc and errMsg are passed back as they are.
            if (!this._synchronizer.GenerateConfigSetsFileDelegateMethod(dxFile, out filePath, ref rc, ref errMsg))
            {
                return false;
            }

            // Size is checked before upload so an oversized file fails with ErrorFileSize and a user
            // message instead of reaching the server.
            if (!this._synchronizer.CommonHelper.CheckFileSize(filePath, _synchronizer.MaxUploadFileSize))
            {
                this._synchronizer.Logger.WriteError("Upload failed because of file size");
                rc = ReturnCode.ErrorFileSize;
                _synchronizer.GenerateUploadResultMessageBase(filePath, rc, ref errMsg);
                return false;
            }

            // toDeleteFile is false, so the generated configuration-set file stays on disk after
            // upload. The bool result is held as Object and compared through its lowercased string
            // form, which is "true" exactly when the call returned true.
            Object retVal = this.InnerUploadFileDelegateMethod(dxFile, filePath, ref rc, ref errMsg, false, uploadFilesMode);
            if (retVal.ToString().ToLower() == "true")
            {
                return true;
            }

            return false;
        }
        #endregion 

        #region Upload Report

        /// <summary>
        /// Upload aCADR file to ECM server
        /// </summary>
        /// <returns>True iff uploaded file successfully</returns>
        public bool UploadReportFile(DXFile dxFile, string selectedFile, ref ReturnCode rc, ref String errMsg, bool isXmlReport = false, UploadFilesMode uploadFilesMode = UploadFilesMode.OneAfterTheOther)
        {
            // Starts empty so the finally block has a defined path to test even when no report was
            // generated.
            string outputReportPath = "";
            rc = ReturnCode.Success;
            errMsg = "";

            Boolean bRetVal = true;
            this._synchronizer.Logger.WriteInfo("Start upload report " + selectedFile);

            // Any exception from here on is logged and turned into false, with rc left as it was
            // at the throw; the finally block still runs.
            try
            {
                // Report generation needs Excel; without it no report is made and rc becomes
                // ErrorNoMSExcel below.
                bool excelInstalled = this._synchronizer.CommonHelper.MSExcelInstalled;  // change made by Office Team to switch between drawing and Report
                DXFile.Option option = dxFile.Options[selectedFile];
                // GetReportSuffix gives XmlReport whenever option.OutputType is non-empty,
                // otherwise DocumentReport; the suffix affects both generation and the later .xml
                // rename.
                Report.Suffix fileReportSuffix = GetReportSuffix(option);

                if (excelInstalled)     // change made by Office Team to switch between drawing and Report
                {
                    if (!isXmlReport)
                    {
                        // Non-XML path: GenerateReport resolves, validates and renders the
                        // template, setting outputReportPath and, on failure, rc.
                        Object retVal = this.GenerateReportDelegateMethod(dxFile, fileReportSuffix, selectedFile, ref outputReportPath, ref errMsg, ref rc);
                        if (retVal.ToString().ToLower() == "false")
                        {
                            bRetVal = false;
                        }
                        else
                        {
                            bRetVal = true;
                        }
                    }
                    else
                    {
                        // XML path: GenerateXmlReport does not take the suffix computed above.
                        Object retVal = this.GenerateXmlReportDelegateMethod(dxFile, selectedFile, ref outputReportPath, ref errMsg, ref rc);
                        if (retVal.ToString().ToLower() == "false")
                        {
                            bRetVal = false;
                        }
                        else
                        {
                            bRetVal = true;
                        }
                    }
                }
                else
                {
                    // No generator runs, so outputReportPath stays empty and the failure branch
                    // below sets the error code.
                    bRetVal = false;
                }
               
                if (bRetVal)
                {
                    // The generated file is size-checked before the cancel test and rename;
                    // returning here still runs the finally block, which deletes it.
                    if (!this._synchronizer.CommonHelper.CheckFileSize(outputReportPath, _synchronizer.MaxUploadFileSize))
                    {
                        this._synchronizer.Logger.WriteError("Failed to upload report " + outputReportPath + " because of file size");
                        rc = ReturnCode.ErrorFileSize;
                        _synchronizer.GenerateUploadResultMessageBase(outputReportPath, rc, ref errMsg);
                        return false;
                    }

                    // Cancellation returns true with rc Cancel, so callers must check rc as
                    // well as the bool to tell a cancel from an upload.
                    if (this._synchronizer.CheckIfToCancelSync())
                    {
                        rc = ReturnCode.Cancel;
                        this._synchronizer.Logger.WriteInfo("Upload report canceled");
                        return true;
                    }

                    // Only an XmlReport-suffix report from the non-XML generator is renamed to .xml;
                    // the XML generator already writes its own output.
                    if (!isXmlReport && fileReportSuffix == Report.Suffix.XmlReport)
                    {
                        // The report is moved on disk, so outputReportPath must be updated here or
                        // the rename, upload and cleanup would target a file that no longer
                        // exists.
                        outputReportPath = ChangeGeneratedReportToXml(outputReportPath);
                    }

                    // May move the file again, to the project name plus option.OutputReportName; a
                    // false result means rc and errMsg were set by the rename.
                    Object retVal = this.RenameReportNameDelegateMethod(ref outputReportPath, option, ref errMsg, ref rc);
                    if (retVal.ToString().ToLower() == "false")
                    {
                        return false;
                    }

                    // toDeleteFile true makes InnerUploadFile delete the report in its own finally
                    // block, so by the time the outer finally runs the file is normally gone
                    // already.
                    retVal = this.InnerUploadFileDelegateMethod(dxFile, outputReportPath, ref rc, ref errMsg, true, uploadFilesMode);
                    if (retVal.ToString().ToLower() == "true")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Generation failed or was skipped; rc keeps the code the generator set, such
                    // as ErrorFileNotFound for a missing template or ErrorGenerateReport for an
                    // unreadable type.
                    this._synchronizer.Logger.WriteError("Failed to generate report");
                    if (!excelInstalled)    // change made by Office Team to switch between drawing and Report
                    {
                        rc = ReturnCode.ErrorNoMSExcel;
                    }

                    // The subclass builds the user message for the failing file from rc; its bool
                    // result is not used here.
                    _synchronizer.GenerateUploadResultMessageBase(selectedFile, rc, ref errMsg);

                    BaseXml baseXml = new BaseXml(_synchronizer.Context.SystemXmlPath);
                    // The configured "report not found" text replaces the message only for
                    // ErrorFileNotFound when no message has been set.
                    if (!string.IsNullOrEmpty(baseXml.ReportNotFoundErrorMessage) &&
                        rc == ReturnCode.ErrorFileNotFound &&
                        string.IsNullOrEmpty(errMsg))
                    {
                        // Keeps only the last backslash-separated part of selectedFile: for
                        // reports\cost.xlsx the split gives two parts and cost.xlsx becomes the
                        // first format argument of the configured text.
                        string[] split = selectedFile.Split(new[] { '\\' });
                        if (string.IsNullOrEmpty(errMsg))
                        {
                            errMsg = string.Format(baseXml.ReportNotFoundErrorMessage, split[split.Length - 1]);
                        }
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; rc keeps whatever value the failing step had left.
                this._synchronizer.Logger.WriteError(ex);
                return false;
            }
            finally
            {
                // Runs on every exit, including cancel, size failure and exceptions, so a report
                // generated by this call is removed; when nothing was generated the empty path is
                // passed to IsFileExist as is.
                if (this._synchronizer.CommonHelper.IsFileExist(outputReportPath))
                {
                    this._synchronizer.CommonHelper.DeleteFile(outputReportPath, true);
                }
            }
        }

        /// <summary>
        /// Builds the new name by replacing every occurrence of the extension text in the full
        /// path, then moves the file; if the extension comes back as .xlsx, C:\t\plan.xlsx becomes
        /// C:\t\plan.xml. It goes through Helper.Instance directly, not the synchronizer's
        /// CommonHelper.
        /// </summary>
        protected virtual string ChangeGeneratedReportToXml(string outputReportPath)
        {
            string updatedFileAfterChanges = outputReportPath;
            string extension = Helper.Instance.GetFileExtension(outputReportPath);
            updatedFileAfterChanges = updatedFileAfterChanges.Replace(extension, ".xml");
            Helper.Instance.MoveFile(outputReportPath, updatedFileAfterChanges);
            return updatedFileAfterChanges;
        }

        #endregion

        #region Upload include files

        /// <summary>
        /// Uploads the file named by the first key of dxFile.Options as an auxiliary file, so it
        /// gets path-keyed metadata and is not deleted afterwards. An empty Options makes First
        /// throw, and this method does not catch it.
        /// </summary>
        public bool UploadStaticFile(DXFile dxFile, ref ReturnCode rc, ref String errMsg, UploadFilesMode uploadFilesMode = UploadFilesMode.OneAfterTheOther)
        {
            rc = ReturnCode.Success;
            errMsg = "";

            string relativeFilePath;
            string filePath = relativeFilePath = dxFile.Options.Keys.First();

            // A path without a drive colon is resolved against BinPath; a missing file gives
            // ErrorFileNotFound without an upload attempt.
            if (relativeFilePath.IndexOf(":") < 0) // Relative path
            {
                if (!this._synchronizer.CommonHelper.IsFileExist(this._synchronizer.Context.BinPath + "\\" + relativeFilePath))
                {
                    rc = ReturnCode.ErrorFileNotFound;
                    return false;
                }

                // Example: key include\style.css with BinPath C:\app\bin gives
                // C:\app\bin\include\style.css; an absolute key such as D:\x.css is used
                // unchanged.
                filePath = this._synchronizer.Context.BinPath + "\\" + relativeFilePath;
            }

            // Static file
            Object retVal = this.UploadAuxiliaryFileDelegateMethod(filePath, ref rc, ref errMsg, uploadFilesMode);
            // UploadAuxiliaryFile resets rc and errMsg again and adds the size check, so a
            // too-large static file ends with ErrorFileSize.
            if (retVal.ToString().ToLower() == "true")
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Design HTML report

        /// <summary>
        /// Only asks the project to generate the design HTML report into CommonHelper.ZipTmpPath
        /// and returns that result; no upload hook is called, and rc and errMsg stay at their reset
        /// values either way.
        /// </summary>
        public bool UploadDesignHtmlReport(DXFile dxFile, ref ReturnCode rc, ref string errMsg, UploadFilesMode UploadFilesMode)
        {
            rc = ReturnCode.Success;
            errMsg = "";

            var ecmXML = new ECMXml(_synchronizer.Context.SystemXmlPath);
            bool htmlReportGeneratedSuccessfully = this._synchronizer.Context.Project.GenerateDesignHtmlReport(this._synchronizer.CommonHelper.ZipTmpPath);

            return htmlReportGeneratedSuccessfully;
        }

        #endregion

        #region Include files

        /// <summary>
        /// Passing null as dxFile makes InnerUploadFile take metadata from AuxiliaryFilesMetadata
        /// keyed by filePath; toDeleteFile false leaves the file in place.
        /// </summary>
        public bool UploadAuxiliaryFile(String filePath, ref ReturnCode rc, ref String errMsg, UploadFilesMode uploadFilesMode = UploadFilesMode.OneAfterTheOther)
        {
            rc = ReturnCode.Success;
            errMsg = "";

            if (!this._synchronizer.CommonHelper.CheckFileSize(filePath, _synchronizer.MaxUploadFileSize))
            {
                this._synchronizer.Logger.WriteError("Upload failed because of file size");
                rc = ReturnCode.ErrorFileSize;
                _synchronizer.GenerateUploadResultMessageBase(filePath, rc, ref errMsg);
                return false;
            }

            Object retVal = this.InnerUploadFileDelegateMethod(null, filePath, ref rc, ref errMsg, false, uploadFilesMode);
            if (retVal.ToString().ToLower() == "true")
            {
                return true;
            }

            return false;
        }

        #endregion


        #region Upload List File

        /// <summary>
        /// Uploads the project file from Context.Project.ProjectFile; dxFile is used only to look
        /// up metadata. It calls UploadFileToSystemDelegateMethod directly, so the before, after
        /// and failure hooks of InnerUploadFile do not run and the file is not deleted. The limit
        /// comes from maxUploadFileSize, not MaxUploadFileSize, and rc and errMsg are written only
        /// by the size check or the upload hook.
        /// </summary>
        public bool UploadProjectFile(string listName,
            DXFile dxFile,
            int maxUploadFileSize,
            ref ReturnCode rc,
            ref String errMsg,
            UploadFilesMode uploadFilesMode = UploadFilesMode.OneAfterTheOther)
        {

            #region Check file size

            string nprojFilePath = _synchronizer.Context.Project.ProjectFile.FullName;
            if (!_synchronizer.CommonHelper.CheckFileSize(nprojFilePath, maxUploadFileSize))
            {
                this._synchronizer.Logger.WriteError("Upload failed because of file size");
                rc = ReturnCode.ErrorFileSize;
                _synchronizer.GenerateUploadResultMessageBase(nprojFilePath, rc, ref errMsg);
                return false;
            }

            #endregion

            // Set metadata
            Dictionary<string, ProjectAttrToListColumnPair> metaData = null;
            // A missing dictionary or missing key leaves metaData null and the upload goes ahead
            // without metadata.
            if (_synchronizer.SyncInfo.ProjectFilesMetadata != null && _synchronizer.SyncInfo.ProjectFilesMetadata.ContainsKey(dxFile))
            {
                metaData = _synchronizer.SyncInfo.ProjectFilesMetadata[dxFile];
            }

            if (!this._synchronizer.UploadFileToSystemDelegateMethod(dxFile, nprojFilePath, metaData, ref rc, ref errMsg, uploadFilesMode))
            {
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Resolves the template from BinPath and option.Template, fails with ErrorFileNotFound if
        /// it is absent, empties TempPath and lets the project write the XML report. Unlike
        /// GenerateReport it does not read the report type from the template.
        /// </summary>
        public bool GenerateXmlReport(DXFile dxFile, string selectedFile, ref string outputReportPath, ref string errMsg, ref ReturnCode rc)
        {
            // Cleared first so an early failure returns an empty path rather than the caller's
            // previous value.
            outputReportPath = "";
            DXFile.Option option = dxFile.Options[selectedFile];

            string reportTemplate = option.Template;
            string templateFileName = this._synchronizer.CommonHelper.GetReportFilePath(this._synchronizer.Context.BinPath, reportTemplate);

            if (!this._synchronizer.CommonHelper.IsFileExist(templateFileName))
            {
                this._synchronizer.Logger.WriteError("Failed to generate report. File " + templateFileName + " not exist");
                rc = ReturnCode.ErrorFileNotFound;
                return false;
            }

            string tempPath = this._synchronizer.Context.TempPath;
            // Emptied only after the template is found, so a missing template leaves earlier temp
            // files in place.
            this._synchronizer.CommonHelper.EmptyTempFolder(tempPath);
            
            return this._synchronizer.Context.Project.GenerateXmlReport(templateFileName, ref outputReportPath, ref errMsg, ref rc);
        }

        /// <summary>
        /// Same template lookup as GenerateXmlReport plus a report-type check, then the project
        /// renders the template with the given suffix into outputReportPath.
        /// </summary>
        public bool GenerateReport(DXFile dxFile, Report.Suffix fileReportSuffix, string selectedFile, ref string outputReportPath, ref string errMsg, ref ReturnCode rc)
        {
            outputReportPath = "";
            DXFile.Option option = dxFile.Options[selectedFile];

            string reportTemplate = option.Template;

            string templateFileName = this._synchronizer.CommonHelper.GetReportFilePath(this._synchronizer.Context.BinPath, reportTemplate);

            if (!this._synchronizer.CommonHelper.IsFileExist(templateFileName))
            {
                this._synchronizer.Logger.WriteError("Failed to generate report. File " + templateFileName + " not exist");
                rc = ReturnCode.ErrorFileNotFound;
                return false;
            }

            string tempPath = this._synchronizer.Context.TempPath;
            Report.Type fileReportType = default(Report.Type);
            // The report type is only validated here; a template whose type cannot be read fails
            // with ErrorGenerateReport before the temp folder is cleared.
            if (!this._synchronizer.CommonHelper.GetReportType(templateFileName, out fileReportType))
            {
                rc = ReturnCode.ErrorGenerateReport;
                return false;
            }

            this._synchronizer.CommonHelper.EmptyTempFolder(tempPath);

            Object retVal = this._synchronizer.Context.Project.GenerateReport(templateFileName, fileReportSuffix, ref outputReportPath, ref errMsg, ref rc);
            if (retVal.ToString().ToLower() == "false")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Central upload step for the config-set, report and auxiliary paths. Metadata comes from
        /// ProjectFilesMetadata keyed by dxFile, or from AuxiliaryFilesMetadata keyed by filePath
        /// when dxFile is null. The synchronizer's before, upload and after hooks then run in that
        /// order, and the first one returning false ends the method with false and the rc and
        /// errMsg it set.
        /// </summary>
        internal bool InnerUploadFile(DXFile dxFile,
            String filePath,
            ref ReturnCode rc,
            ref String errMsg,
            bool toDeleteFile = false,
            UploadFilesMode uploadFilesMode = UploadFilesMode.OneAfterTheOther)
        {
            try
            {
                Dictionary<string, ProjectAttrToListColumnPair> metaData = null;
                if (dxFile != null)
                {
                    // Set metadata 
                    if (_synchronizer.SyncInfo.ProjectFilesMetadata != null && _synchronizer.SyncInfo.ProjectFilesMetadata.ContainsKey(dxFile))
                    {
                        metaData = _synchronizer.SyncInfo.ProjectFilesMetadata[dxFile];
                    }
                }
                else
                {
                    // Set metadata 
                    if (_synchronizer.SyncInfo.AuxiliaryFilesMetadata != null && _synchronizer.SyncInfo.AuxiliaryFilesMetadata.ContainsKey(filePath))
                    {
                        metaData = _synchronizer.SyncInfo.AuxiliaryFilesMetadata[filePath];
                    }
                }

                // A false here vetoes the upload; nothing is sent, yet the finally block still
                // deletes the file when toDeleteFile is set.
                if (!this._synchronizer.BeforeUploadFileToSystemDelegateMethod(dxFile, filePath, ref rc, ref errMsg))
                {
                    return false;
                }

                if (!this._synchronizer.UploadFileToSystemDelegateMethod(dxFile, filePath, metaData, ref rc, ref errMsg, uploadFilesMode))
                {
                    // The failure hook writes into a local message so the upload hook's errMsg
                    // reaches the caller; it receives null instead of dxFile and may still change
                    // rc.
                    string auxMsg = "";
                    this._synchronizer.OnUploadFileToSystemFailedDelegateMethod(null, filePath, ref rc, ref auxMsg);
                    return false;
                }

                // Runs only after a successful upload; if it returns false the method reports
                // failure even though the file was already sent.
                if (!this._synchronizer.AfterUploadFileToSystemDelegateMethod(dxFile, filePath, ref rc, ref errMsg))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                this._synchronizer.Logger.WriteError(ex);
                return false;
            }
            finally
            {
                // Deletion happens on success, failure and exception alike, so callers passing
                // true must not need the file afterwards.
                if (toDeleteFile && this._synchronizer.CommonHelper.IsFileExist(filePath))
                {
                    this._synchronizer.CommonHelper.DeleteFile(filePath, true);
                }
            }
        }

        /// <summary>
        /// Returns true without touching anything when option.OutputReportName is empty. Otherwise
        /// the file is renamed through CommonHelper.RenameFileName with
        /// ProjectName.OutputReportName, so project P1 and name Summary give P1.Summary, and when
        /// OutputType is xml the extension is then switched to .xml by a move.
        /// </summary>
        internal bool RenameReportName(ref string reportName,
            DXFile.Option option,
            ref string errMsg,
            ref ReturnCode rc)
        {
            if (!String.IsNullOrEmpty(option.OutputReportName))
            {
                try
                {

                    reportName = this._synchronizer.CommonHelper.RenameFileName(reportName, this._synchronizer.Context.Project.ProjectName + "." + option.OutputReportName);

                    // The comparison is exact and case-sensitive, so an OutputType of XML keeps
                    // the original extension.
                    if (!String.IsNullOrEmpty(option.OutputType) && option.OutputType == "xml")
                    {
                        string xmlFileName = reportName;
                        xmlFileName = xmlFileName.Replace(this._synchronizer.CommonHelper.GetFileExtension(reportName), ".xml");

                        this._synchronizer.CommonHelper.MoveFile(reportName, xmlFileName);
                        reportName = xmlFileName;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the rename or move becomes ErrorFileUnknown with a
                    // message naming the intended file and the exception text.
                    rc = ReturnCode.ErrorFileUnknown;
                    errMsg = "Failed to upload file '" + this._synchronizer.Context.Project.ProjectName + "." + option.OutputReportName + "'\nReason: " + ex.Message;
                    this._synchronizer.Logger.WriteError(ex);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Any non-empty OutputType gives XmlReport, not only xml; for example pdf also yields
        /// XmlReport, while null or empty gives DocumentReport.
        /// </summary>
        internal Report.Suffix GetReportSuffix(DXFile.Option option)
        {
            Report.Suffix fileReportSuffix = Report.Suffix.DocumentReport; // Default - no suffix
            if (!String.IsNullOrEmpty(option.OutputType))
            {
                fileReportSuffix = Report.Suffix.XmlReport;
            }
            return fileReportSuffix;
        }

        /// <summary>
        /// Forwards unchanged to the synchronizer's hook; none of this class's size checks,
        /// metadata lookup or before and after hooks apply to it.
        /// </summary>
        public bool ZipAndUploadDirectory(string directoryPath, string zipFileName, Dictionary<string, string> filesComments, bool uploadProjectDrawings, ref string errMsg, ref ReturnCode rc)
        {
            return this._synchronizer.ZipAndUploadDirectoryDelegateMethod(directoryPath, zipFileName, filesComments, uploadProjectDrawings, ref errMsg, ref rc);
        }

    }
}
