/*
 * Gathers general utilities behind one interface: window handles, connectivity and IP checks,
 * hashing, encryption, Base64, file and directory operations, temp-folder cleanup, XML loading,
 * grid and list-box helpers, resource lookup and reflection-based method invocation. File-system
 * calls and the current time, through the Now property, are exposed as members, so code using them
 * depends on the implementation rather than calling the system directly.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml;

namespace RenveRix.common.interfaces
{
    public interface IHelper
    {
        bool AvailableInternetConnection { get; }
        IWin32Window ForgroundWindow { get; }
        IntPtr ForgroundWindowHandle { get; }
        IWin32Window MainWindowHandle { get; }
        bool MSExcelInstalled { get; }
        string SolbetiaDownloadsPath { get; }
        string PublicIP { get; }
        string SharePointDraftsFolder { get; }



        bool CheckFileSize(string filePath, int maxUploadFileSize);
        string CheckSiteStatus(string host);
        string ComputeContentHash(string xmlPath);
        string ComputeHash(string input);
        string Decrypt(string val);
        void DeleteFile(string filePath, bool bForceDelete);
        void DisallowGridSort(DataGridView grid);
        /// <summary>
        /// errMsg is an out parameter, so implementations must assign it on every return, whether
        /// the download succeeds or not.
        /// </summary>
        bool DownloadWebFile(string fileUrl, string destination, ICredentials cred, out string errMsg);
        void EmptyTempFolder(string folderPath);
        string Encrypt(string val);
        string GenerateAttachFileName(string filePath);
        string GetFileBase64String(string objFileName);
        int GetItemIndex(ListBox list, string itemText);
        string GetReportFilePath(string binPath, string filePath);
        /// <summary>
        /// The report type comes back through out, so it is always assigned, even when the bool
        /// result is false.
        /// </summary>
        bool GetReportType(string templatePath, out Consts.Report.Type type);
        string GetResourceKey(string key);
        MemoryStream GetStream(string text);
        bool HeadToServer();

        /// <summary>
        /// Combines list column metadata with XML metadata entries into one dictionary of string
        /// keys and ProjectAttrToListColumnPair values.
        /// </summary>
        Dictionary<string, ProjectAttrToListColumnPair> InitMetadata(
            Dictionary<string, ListColumnMetadata> listFieldsMetadata,
            List<RenveRix.common.xml.DxToSystem.DXFile.MetadataInfo> xmlMetadata);

        /// <summary>
        /// Identified by assembly path, class name and method name as strings; the method's result
        /// comes back through ref object, so callers must cast it.
        /// </summary>
        bool InvokeStaticBoolMethod(string assemblyPath, string className, string method, ref object result);
        bool IsCellEmpty(DataGridViewCell cell);
        bool IsRemoteFile(string filePath);
        string MakeFirstLetterUpper(string text);
        string MakeFirstLetterLower(string text);
        string RenameFileName(string filePath, string newFileName);
        /// <summary>
        /// Changes the caller's string in place through ref instead of returning a new one.
        /// </summary>
        void ReplaceHtmlSpecialCharcters(ref string text);
        void RunHelp(string screenName);
        void UpdateProtectedContent(string systemXml);
        /// <summary>
        /// xItem is passed by ref, so the implementation may replace the caller's node reference,
        /// not just modify the node.
        /// </summary>
        bool UpgradeXmlNodeMetadata(ref XmlNode xItem);
        XmlDocument OpenXmlWithEncodingUTF8(string xmlPath);

        string AppDataPath { get; }
        DateTime Now { get;}
        string ExtractFileName(string filePath);
        bool IsFileExist(string filePath);
        bool IsDirectoryExist(string dirName);
        DirectoryInfo CreateDirectory(string dirName);
        string GetFileExtension(string filePath);
        void MoveFile(string sourceFileName, string destFileName);
        /// <summary>
        /// createPathIfNotExist is optional and defaults to false when omitted.
        /// </summary>
        bool CopyFile(string source, string destination, bool createPathIfNotExist = false);
        long GetFileLength(string filepath);
        string GetWindowsUsername();
        string DesignXpertTempPath { get; }
        string ZipTmpPath { get; }
        string EncodeTo64UTF8(string text);
        string DecodeFrom64(string encodedText);
    }
}
