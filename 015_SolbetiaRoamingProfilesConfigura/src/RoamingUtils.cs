/*
 * Supplies the roaming tool's file helpers: Windows Forms open and save dialogs, XmlSerializer
 * round-trips of ConfigurationData to and from disk, and a password-protected zip archive through
 * DotNetZip. Failures are funnelled through RoamingErrorHandler, which turns an error code plus
 * detail text into a resource-formatted message, logs it and returns false, so callers can return
 * its result directly. RoamingZip is a lazily created shared instance reached through
 * RoamingUtils.ZipObject. Its zip password comes from appSettings and is Base64-encoded the same
 * way when zipping and extracting, so archives made here open here.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Ionic.Zip;
using JalreTix;
using JalreTix.interfaces;
using ZenraFen;

namespace Solbetia.RoamingProfilesConfigurator
{
    public class RoamingUtils
    {
        /// <summary>
        /// Any dialog result other than Cancel counts as success and writes the chosen path into
        /// fileName; on Cancel, fileName keeps its value.
        /// </summary>
        internal static bool SaveFileDialog(ref string fileName,string filter, string dialogTitle, string initialDir)
        {
            var dlgFile = new SaveFileDialog
            {
                Filter = filter,
                RestoreDirectory = true,
                SupportMultiDottedExtensions = false,
                Title = dialogTitle,
                InitialDirectory = initialDir,
                AddExtension = true
            };

            if (dlgFile.ShowDialog().Equals(DialogResult.Cancel))
                return false;

            fileName = dlgFile.FileName;
            return true;
        }

        /// <summary>
        /// Same contract as the internal SaveFileDialog above, for picking an existing file.
        /// </summary>
        internal static bool LoadFileDialog(ref string fileName, string filter, string dialogTitle, string initialDir)
        {
            var dlgFile = new OpenFileDialog
            {
                Filter = filter,
                RestoreDirectory = true,
                SupportMultiDottedExtensions = false,
                Title = dialogTitle,
                InitialDirectory = initialDir,
                AddExtension = true
            };

            if (dlgFile.ShowDialog().Equals(DialogResult.Cancel))
                return false;

            fileName = dlgFile.FileName;
            return true;
        }

        /// <summary>
        /// Pre-fills only the file-name part of fileName, so the dialog opens in initialDirectory
        /// rather than in the file's own folder. An exception from ShowDialog is reported as
        /// Cancel. On OK both ref arguments are written back; on any other result they keep their
        /// values.
        /// </summary>
        public static DialogResult SaveFileDialog(ref string fileName, ref string initialDirectory,
                                                  string caption, string filter)
        {
            var dlgFile = new SaveFileDialog
                {
                    FileName = string.IsNullOrEmpty(fileName)? string.Empty : Path.GetFileName(fileName),
                    RestoreDirectory = true,
                    SupportMultiDottedExtensions = false,
                    Title = caption,
                    InitialDirectory = initialDirectory,
                    AddExtension = true,
                    Filter =  filter
                };

            var dialogResult = DialogResult.Cancel;
            try
            {
                dialogResult = dlgFile.ShowDialog();
            }
            catch
            {
                return DialogResult.Cancel;
            }

            if (dialogResult.Equals(DialogResult.OK))
            {
                fileName = dlgFile.FileName;
                initialDirectory = dlgFile.InitialDirectory;
            }
            return dialogResult;
        }

        /// <summary>
        /// An empty path fails with ERR_FILE_NOT_EXIST before any file is touched. On success, data
        /// is replaced by the deserialized object. On any exception, including a missing file or
        /// malformed XML, data keeps its old value and errMsg carries the exception text wrapped by
        /// ERR_CONVERT_XML_OBJECT.
        /// </summary>
        public static bool XmlToObject(string xmlPath, ref ConfigurationData data,ref string errMsg)
        {
            if (string.IsNullOrEmpty(xmlPath))
                return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_FILE_NOT_EXIST, ref errMsg);

            XmlSerializer  ser = new XmlSerializer(typeof(ConfigurationData));

            try
            {
                FileStream fileStream = new FileStream(xmlPath, FileMode.Open);
                var objectData = ser.Deserialize(fileStream) as ConfigurationData;
                fileStream.Close();

                data = objectData;
            }
            catch (Exception e)
            {
                errMsg = e.Message;
                return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_CONVERT_XML_OBJECT, ref errMsg);
            }

            return true;
        }

        /// <summary>
        /// A null data returns false with errMsg unchanged. FileMode.Create overwrites an existing
        /// file at xmlPath, and serializer or I/O exceptions become ERR_CONVERT_OBJECT_XML. Neither
        /// ref argument is reassigned.
        /// </summary>
        internal static bool ObjectToXml(ref ConfigurationData data, ref string xmlPath, ref string errMsg)
        {
            if (data == null)
                return false;

            XmlSerializer  ser = new XmlSerializer(typeof(ConfigurationData));

            try
            {
                FileStream fileStream = new FileStream(xmlPath, FileMode.Create);
                ser.Serialize(fileStream, data);
                fileStream.Close();
             }
            catch (Exception e)
            {
                errMsg = e.Message;
                return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_CONVERT_OBJECT_XML, ref errMsg);
            }
            return true;
        }

        public static IRoamingZip ZipObject { get { return RoamingZip.Instance; } }

    }

    public class RoamingErrorHandler
    {
        /// <summary>
        /// The incoming errMsg is the detail inserted into the resource template for the code, and
        /// a code not listed clears errMsg and returns true. A non-empty result is logged as an
        /// error. The return value is true only when errMsg ends up empty, so for listed codes with
        /// non-empty templates it is false.
        /// </summary>
        public static bool HandleErrorMsg(RoamingErrorCode errCode, ref string errMsg)
        {
            switch (errCode)
            {
                case RoamingErrorCode.ERR_REGISTRY_LOCAL_MACHINE_IMPORT:
                    errMsg = string.Format(RoamingResource.IDS_ERR_RESGISTRY_IMPORT_LOCAL_MACHINE_FAILED, errMsg);
                    break;

                case RoamingErrorCode.ERR_REGISTRY_CURRENT_USER_IMPORT:
                    errMsg = string.Format(RoamingResource.IDS_ERR_RESGISTRY_IMPORT_CURRENT_USER_FAILED, errMsg);
                    break;

                case RoamingErrorCode.ERR_REGISTRY_LOCAL_MACHINE_EXPORT:
                    errMsg = string.Format(RoamingResource.IDS_ERR_RESGISTRY_EXPORT_LOCAL_MACHINE_FAILED, errMsg);
                    break;

                case RoamingErrorCode.ERR_REGISTRY_CURRENT_USER_EXPORT:
                    errMsg = string.Format(RoamingResource.IDS_ERR_RESGISTRY_EXPORT_CURRENT_USER_FAILED, errMsg);
                    break;


                case RoamingErrorCode.ERR_LOAD_CONFIG_SETTINGS:
                    errMsg = string.Format(RoamingResource.IDS_ERR_LOAD_CONFIG_SETTINGS, errMsg);
                    break;

                case RoamingErrorCode.ERR_CONVERT_XML_OBJECT:
                    errMsg = string.Format(RoamingResource.IDS_ERR_CONVERT_XML_TO_OBJECT, errMsg);
                    break;

                case RoamingErrorCode.ERR_CONVERT_OBJECT_XML:
                    errMsg = string.Format(RoamingResource.IDS_ERR_CONVERT_OBJECT_TO_XML, errMsg);
                    break;

                case RoamingErrorCode.ERR_FILE_NOT_EXIST:
                    errMsg = string.Format(RoamingResource.IDS_ERR_FILE_NOT_EXIST, errMsg);
                    break;

                case RoamingErrorCode.ERR_LOAD_XML:
                    errMsg = string.Format(RoamingResource.IDS_ERR_FAILED_LOAD_XML, errMsg);
                    break;

                case RoamingErrorCode.ERR_LOAD_ZIP:
                    errMsg = string.Format(RoamingResource.IDS_ERROR_LOAD_ZIP, errMsg);
                    break;

                case RoamingErrorCode.ERR_SAVE_ZIP:
                    errMsg = string.Format(RoamingResource.IDS_ERROR_SAVE_ZIP, errMsg);
                    break;

                case RoamingErrorCode.ERR_XML_QUERY:
                    errMsg = string.Format(RoamingResource.IDS_ERR_RUN_XML_QUERY, errMsg);
                    break;

                case RoamingErrorCode.ERR_XML_FORMAT:
                    errMsg = string.Format(RoamingResource.IDS_ERR_INVALID_FILE, errMsg);
                    break;

                case RoamingErrorCode.ERR_CREATE_ZIP:
                    errMsg = string.Format(RoamingResource.IDS_CREATE_ZIP, errMsg);
                    break;

                case RoamingErrorCode.ERR_EXTRACT_ZIP:
                    errMsg = string.Format(RoamingResource.IDS_EXTRACT_ZIP, errMsg);
                    break;

                case RoamingErrorCode.ERR_ENCRYPT_ZIP:
                    errMsg = string.Format(RoamingResource.IDS_ERR_FAILED_ENCRYPT_ZIP, errMsg);
                    break;
                case RoamingErrorCode.ERR_INVALID_PATH:
                    errMsg = string.Format(RoamingResource.IDS_ERROR_IVALID_PATH, errMsg);
                    break;
                default:
                    errMsg=string.Empty;
                    break;
            }

            if (!string.IsNullOrEmpty(errMsg))
                Logger.WriteError(errMsg);

            return string.IsNullOrEmpty(errMsg);
        }

        internal static ILogger Logger { get { return ElterixLogger.Instance.DefaultLogger; } }
    }

    public class RoamingZip:IRoamingZip
    {
        private static IRoamingZip _currInstance = null;
        private static readonly object MLock = new object();

        /// <summary>
        /// Created on first access inside the lock, so threads racing on first use share one
        /// instance.
        /// </summary>
        public static IRoamingZip Instance
        {
            get
            {
                lock (MLock)
                {
                    if (_currInstance == null)
                    {
                        _currInstance = new RoamingZip();
                    }
                    return _currInstance;
                }
            }
        }
        /// <summary>
        /// An empty zipFileName returns false with no message. The folder must exist and hold at
        /// least one file directly inside it, so a folder holding only subfolders counts as empty;
        /// the folder path then becomes the message detail.
        /// </summary>
        public bool Zip(string zipFileName, string folderPath, ref string errMsg)
        {
            if (string.IsNullOrEmpty(zipFileName))
                return false;

            var dirInfo = new DirectoryInfo(folderPath);
            if (!dirInfo.Exists || dirInfo.GetFiles().Length == 0)
            {
                errMsg = folderPath;
                return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_FILE_NOT_EXIST, ref errMsg);
            }

            try
            {
                using (var zip = new Ionic.Zip.ZipFile())
                {
                    // The configured password is Base64-encoded before use, so "abc" becomes
                    // "YWJj"; Extract applies the same encoding.
                    zip.Password = EncryptPassword(ZipFilePassword);
                    zip.AddDirectory(folderPath);
                    zip.Save(zipFileName);
                }
            }
            catch (Exception e)
            {
                // The exception text is only logged, and the errMsg passed on to the handler keeps
                // the caller's value.
                ElterixLogger.Instance.DefaultLogger.WriteError(e.Message);
                return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_CREATE_ZIP, ref errMsg);
            }
            return true;
        }

        /// <summary>
        /// Fails with ERR_FILE_NOT_EXIST when the archive is missing or zero bytes long, and with
        /// ERR_ENCRYPT_ZIP when no password is configured. Every entry is extracted into
        /// folderPath, silently overwriting existing files. Only ZipException is caught, so other
        /// exceptions such as I/O errors propagate to the caller.
        /// </summary>
        public bool Extract(string zipFileName, string folderPath, ref string errMsg)
        {
            var dirInfo = new FileInfo(zipFileName);
            if (!dirInfo.Exists || dirInfo.Length == 0)
                return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_FILE_NOT_EXIST, ref errMsg);

            var password = EncryptPassword(ZipFilePassword);
            if (string.IsNullOrEmpty(password))
                return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_ENCRYPT_ZIP, ref errMsg);

            try
            {
                using (var zip = new Ionic.Zip.ZipFile(zipFileName))
                {
                    foreach (ZipEntry file in zip.Entries)
                        file.ExtractWithPassword(folderPath, ExtractExistingFileAction.OverwriteSilently, password);
                }
            }
            catch (ZipException e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e.Message);
                return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_EXTRACT_ZIP, ref errMsg);
            }
            return true;
        }

        /// <summary>
        /// Converts bytes to whole megabytes: it divides by 1024², rounds to two decimals, then
        /// Convert.ToInt64 rounds half to even. So 1,572,864 bytes gives 1.5 and then 2, while
        /// 2,621,440 gives 2.5 and then 2.
        /// </summary>
        private long ToFileSize(long sourceByte)
        {
            var byteSize = Convert.ToDouble(sourceByte);
            var fileSize = Convert.ToInt64(Math.Round(byteSize / Math.Pow(1024, 2), 2));
            return fileSize;
        }

        /// <summary>
        /// Base64 of the ASCII bytes, so characters outside ASCII become '?' before encoding. Null
        /// or empty input is returned as it is.
        /// </summary>
        private string EncryptPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
                return password;

            var byteEncrypt = System.Text.Encoding.ASCII.GetBytes(password);
            var encryptPass = Convert.ToBase64String(byteEncrypt);
            return encryptPass;
        }

        /// <summary>
        /// Reverses EncryptPassword and throws FormatException for input that isn't valid Base64.
        /// </summary>
        private string DecryptPassword(string password)
        {
            var toDecodeByte = Convert.FromBase64String(password);
            var decodPass = System.Text.Encoding.ASCII.GetString(toDecodeByte);
            return decodPass;
        }

        /// <summary>
        /// Both read raw appSettings values with no prefix, and both are null when the key is
        /// absent.
        /// </summary>
        internal static string ZipFileFilter
        {
            get { return RoamingManager.GetAppConfigSetting(Consts.ZIP_FILE_FILTER, string.Empty); }
        }

        internal static string ZipFilePassword
        {
            get { return RoamingManager.GetAppConfigSetting(Consts.ZIP_PASSWORD, string.Empty); }
        }

 
    }
}
