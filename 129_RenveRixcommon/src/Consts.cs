/*
 * Gathers shared constants and small data holders for the connector code: nested static classes of
 * string keys for repository, attach, login and NPL settings, format strings for captions and
 * messages, help and registry paths, and enums for modes, sync states and return codes. Apart from
 * constructors that copy their arguments into fields, nothing here runs logic. Consts.ReturnCode
 * is the status that IFtp and SftpChilkatImpl pass back through ref parameters, and
 * Consts.ShowMode gives CustomizerBase.AttachmentItem its Mode. SyncProgressState is declared
 * beside Consts in the namespace, not inside it, so it is named without the Consts prefix.
 */
using System;
using System.Collections.Generic;

namespace RenveRix.common
{
    public static class Consts
    {
        /// <summary>
        /// Mandatory is the first member, value 0, so default(ShowMode) is Mandatory;
        /// AttachmentItem sets Optional explicitly rather than taking that default.
        /// </summary>
        public enum ShowMode
        {
            Mandatory, Default, Optional, Hidden
        }

        /// <summary>
        /// OK is value 0, so a SaveProjectResult field that is never assigned reads as OK, not
        /// ERROR.
        /// </summary>
        public enum SaveProjectResult
        {
            OK, ERROR, CANCEL
        }

        public class Delegates
        {
            /// <summary>
            /// Nested in a class, so it is referenced as Consts.Delegates.CancelSyncDelegate; any
            /// method that takes no arguments and returns nothing can be assigned to it.
            /// </summary>
            public delegate void CancelSyncDelegate();
        }


        public class ECMVersionInfo
        {
            /// <summary>
            /// Copies its five arguments into the properties with no checks, so null strings or a
            /// negative size are stored as given; every property stays settable afterwards.
            /// </summary>
            public ECMVersionInfo(string versionNumber, string url, DateTime modifiedDate, long size, string comments)
            {
                VersionNumber = versionNumber;
                URL = url;
                ModifiedDate = modifiedDate;
                Size = size;
                Comments = comments;
            }

            public string VersionNumber { get; set; }
            public string URL { get; set; }
            public DateTime ModifiedDate { get; set; }
            public long Size { get; set; }
            public string Comments { get; set; }
        }

        public class ECMFileInfo
        {
            /// <summary>
            /// Directory is an auto-property with no initializer, so it starts as null, while the
            /// string fields below start as empty strings; code reading Directory has to allow for
            /// null.
            /// </summary>
            public string Directory { get; set; }
            public string FilePath = "";
            public bool IsExist = false;
            public bool IsCheckOut = false;
            public string CheckoutUser = "";
            public string LoggedOnUser = "";
            public string ServerURL = "";
            public Int64 Id = 0;
        }


        public class UserDetails
        {
            /// <summary>
            /// Each initializer here is overwritten by the constructor, which is the only way to
            /// create an instance, so a null argument leaves that field null despite the
            /// empty-string default.
            /// </summary>
            public string Username = "";
            public string Loginname = "";
            public string EMail = "";
            public string ID = "";
            public bool IsAdmin = false;

            public UserDetails(string username, string loginname, string email, string id, bool isAdmin)
            {
                this.Username = username;
                this.Loginname = loginname;
                this.EMail = email;
                this.ID = id;
                this.IsAdmin = isAdmin;
            }
        }

        public static class Files
        {
            /// <summary>
            /// These are static but neither const nor readonly, so any code can reassign the file
            /// names at run time, and every later reader sees the new value.
            /// </summary>
            public static string CiscoConfigSetsHtml = "DesignXpertCiscoConfigSet.html";
            public static string CiscoConfigSetsWord = "DesignXpertCiscoConfigSet.doc";
        }

        /// <summary>
        /// Suffix and Type are nested in Report, so callers write Consts.Report.Type; inside
        /// Report's body the bare name Type refers to this enum, not System.Type.
        /// </summary>
        public class Report
        {
            public enum Suffix
            {
                DocumentReport, XmlReport
            }

            public enum Type
            {
                DesignDoc, SxExcel
            }
        }

        public class Xml
        {
            public class Attach
            {
                /// <summary>
                /// Each value in this class spells its identifier exactly, which is not true of
                /// every key class below.
                /// </summary>
                public class Tags
                {
                    public const string FilePath = "FilePath";
                    public const string Comment = "Comment";
                    public const string Destination = "Destination";
                    public const string ObjectId = "ObjectId";
                    public const string BaseObjectName = "BaseObjectName";
                    public const string GenerateNewFileName = "GenerateNewFileName";
                    public const string ProjectName = "ProjectName";
                    public const string FTPType = "FTPType";
                    public const string Host = "Host";
                    public const string Username = "Username";
                    public const string Password = "Password";
                    public const string Folder = "Folder";
                    public const string DownloadURL = "DownloadURL";
                    public const string InstanceName = "InstanceName";
                    public const string AlternativeAliasPath = "AlternativeAliasPath";
                    public const string AmazonAccessKey = "AmazonAccessKey";
                    public const string AmazonSecretKey = "AmazonSecretKey";
                    public const string AmazonBucketName = "AmazonBucketName";
                    public const string TruncateFileName = "TruncateFileName";
                }

                public class Attributes
                {
                }
            }

            /// <summary>
            /// By declaration order None is 0, the default for an unassigned Action, then
            /// UploadFile 1, UpdateField 2 and UpdateObject 3.
            /// </summary>
            public enum Action
            {
                None,
                UploadFile,
                UpdateField,
                UpdateObject
            }

            /// <summary>
            /// Declaration order fixes the numbers: None 0, ProjectFile 1, StaticFile 2, RunReport
            /// 3, Attribute 4, ConfigSets 5, DesignHtmlReport 6; inserting a member anywhere but
            /// the end shifts every later value wherever the numbers are stored.
            /// </summary>
            public enum Calc
            {
                None,
                ProjectFile,
                StaticFile,
                RunReport,
                Attribute,
                ConfigSets,
                DesignHtmlReport

            }

            public static class Repository
            {
                /// <summary>
                /// Unlike Attach.Tags, several values here differ from their identifiers in case:
                /// TempFolderPath holds "TempfolderPath", and Password, ProtectedContent, Comment,
                /// Element, Metadata, Item, Source and Destination hold lower-case or lower-camel
                /// strings, so the constant has to be used rather than retyping the identifier.
                /// </summary>
                public static class Tags
                {
                    public const string Repository = "Repository";
                    public const string TargetURL = "TargetURL";
                    public const string TempFolderPath = "TempfolderPath";
                    public const string GroupAttributeName = "GroupAttributeName";
                    public const string DxToRepository = "DxToRepository";
                    public const string DxToECM = "DxToECM";
                    public const string Validate = "Validate";
                    public const string DxFile = "DxFile";
                    public const string Option = "Option";
                    public const string ObjectMapping = "ObjectMapping";
                    public const string RepositoryToDx = "RepositoryToDx";
                    public const string RequestString = "RequestString";
                    public const string BaseObjectType = "BaseObjectType";
                    public const string AssemblyPath = "AssemblyPath";
                    public const string ExcelMapper = "ExcelMapper";
                    public const string Column = "Column";
                    public const string SourceRowName = "SourceRowName";
                    public const string CatalogNumberTagName = "CatalogNumberTagName";
                    public const string ClearBeforeUpdate = "ClearBeforeUpdate";
                    public const string HasMultipleRows = "HasMultipleRows";
                    public const string ObjectNameProjectAttribute = "ObjectNameProjectAttribute";
                    public const string MaxUploadFileSize = "MaxUploadFileSize";
                    public const string BlockSharePointRemoteInterfaces = "BlockSharePointRemoteInterfaces";
                    public const string AlwaysCheckOutUponOpeningProject = "AlwaysCheckOutUponOpeningProject";
                    /// <summary>
                    /// Same identifier as Attach.Tags.Password but a different string: "password"
                    /// here, "Password" there.
                    /// </summary>
                    public const string Password = "password";
                    public const string ProtectedContent = "protectedContent";
                    public const string Comment = "comment";
                    public const string LineItemsSyncMode = "LineItemsSyncMode";

                    public const string ECMSystem = "ECMSystem";
                    public const string DocumentLibraryName = "DocumentLibraryName";
                    public const string DocumentPhysicalLibraryName = "DocumentPhysicalLibraryName";
                    public const string FileUploadLocation = "FileUploadLocation";
                    public const string Element = "element";
                    public const string Metadata = "metadata";
                    public const string Item = "item";

                    public const string CheckInType = "CheckInType";
                    public const string PublishLocationMode = "PublishLocationMode";
                    public const string LandingPageURL = "LandingPageURL";
                    public const string InvokeBeforeSync = "InvokeBeforeSync";

                    public const string Service = "Service";
                    public const string Source = "source";
                    /// <summary>
                    /// Lower-case "destination", while Attach.Tags.Destination holds "Destination".
                    /// </summary>
                    public const string Destination = "destination";

                    public const string InteractiveSynchronization = "InteractiveSynchronization";

                    public const string ECMMode = "ECMMode";

                    public const string CheckInText = "CheckInText";
                    public const string HideVersions = "HideVersions";

                    public const string HideOpenAfterSynchCheckBox = "HideOpenAfterSynchCheckBox";

                    public const string UploadFilesMode = "UploadFilesMode";
                    public const string UploadDialogClass = "UploadDialogClass";

                    public const string GarnovexECMApiDllPath = "GarnovexECMApiDllPath";

                    public const string GenerateDefaultErrorMessage = "GenerateDefaultErrorMessage";
                    public const string DefaultErrorCaption = "DefaultErrorCaption";
                    public const string ReportNotFoundErrorMessage = "ReportNotFoundErrorMessage";

                    public const string HideConnector = "HideConnector";
                    public const string RequiredStatusAttribute = "RequiredStatusAttribute";
                    public const string AddErrorMessageRecommendation = "AddErrorMessageRecommendation";
                    public const string WarnOnMissingAttributes = "WarnOnMissingAttributes";
                    public const string AddMissingAttributes = "AddMissingAttributes";
                }


                /// <summary>
                /// Most values start lower-case, but ShowGUI, SourceObjName, SourceObjType,
                /// TargetObj, TargetField, SourceID, the TargetAttribute and IsObject keys, the
                /// four Show keys, OutputReportName, OutputReportType, Storage and EndPoint keep a
                /// leading capital.
                /// </summary>
                public static class Attributes
                {
                    public const string Name = "name";
                    public const string Label = "label";
                    public const string BaseObject = "baseObject";
                    public const string Key = "key";
                    public const string ShowGUI = "ShowGUI";
                    public const string ModulePath = "modulePath";
                    public const string ClassName = "className";
                    public const string MethodName = "methodName";
                    public const string AdvisorName = "advisorName";
                    public const string FailureAction = "failureAction";
                    public const string Mode = "mode";
                    public const string RunFirst = "runFirst";
                    public const string Template = "template";
                    public const string Description = "description";
                    public const string SourceObjName = "SourceObjName";
                    public const string SourceObjType = "SourceObjType";
                    public const string Extra = "extra";
                    public const string Calc = "calc";
                    public const string Action = "action";
                    public const string TargetObj = "TargetObj";
                    public const string TargetField = "TargetField";
                    public const string SourceSQL = "sourceSQL";
                    public const string Count = "count";
                    public const string ValidationQuestion = "validationQuestion";
                    public const string Type = "type";
                    public const string Buttons = "buttons";
                    public const string SourceID = "SourceID";
                    public const string TargetAttribute = "TargetAttribute";
                    public const string TargetAttributeFriendlyName = "TargetAttributeFriendlyName";
                    public const string TargetAttrGroup = "TargetAttrGroup";
                    public const string IsObjectId = "IsObjectId";
                    public const string IsObjectName = "IsObjectName";

                    public const string ShowDrawingHierarchy = "ShowDrawingHierarchy";
                    public const string ShowDrawingDiagram = "ShowDrawingDiagram";
                    public const string ShowConfigurationHierarchy = "ShowConfigurationHierarchy";
                    public const string ShowConfigurationDiagram = "ShowConfigurationDiagram";

                    /// <summary>
                    /// These four lower-case identifiers hold the same strings as ModulePath,
                    /// ClassName, MethodName and FailureAction above, so either spelling yields the
                    /// same key.
                    /// </summary>
                    public const string modulePath = "modulePath";
                    public const string className = "className";
                    public const string methodName = "methodName";
                    public const string failureAction = "failureAction";

                    public const string OutputReportName = "OutputReportName";
                    /// <summary>
                    /// The identifier says OutputReportType, but the value is "OutputType".
                    /// </summary>
                    public const string OutputReportType = "OutputType";

                    public const string SystemApiName = "systemApiName";

                    public const string Storage = "Storage";
                    public const string Value = "value";
                    
                    public const string Assembly = "assembly";
                    public const string Class = "class";
                    public const string Method = "method";
                    public const string Uri = "uri";
                    public const string EndPoint = "EndPoint";
                }
            }




            public static class Login
            {
                /// <summary>
                /// Login keys are lower-case or lower-camel throughout; Password here is
                /// "password", the same string as Repository.Tags.Password.
                /// </summary>
                public static class Attributes
                {
                    public const string Value = "value";
                    public const string UseDefaultCredentials = "useDefaultCredentials";
                    public const string Password = "password";
                    public const string Token = "token";
                    public const string Domain = "domain";
                }

                public static class Tags
                {
                    public const string Username = "username";
                    public const string Credentials = "credentials";
                }
            }
        }

        public class Gui
        {
            public class FormEntityDetails
            {
                /// <summary>
                /// Composite format with two placeholders: string.Format(Caption, "Lead", "L1")
                /// gives "Lead 'L1' properties"; passing fewer than two arguments makes
                /// string.Format throw FormatException.
                /// </summary>
                public const string Caption = "{0} '{1}' properties";
            }

            public static class Captions
            {
                public const string GenericAdapterCaption = "Solbetia adapter for {0}";
                public const string Synchronizing = "Synchronizing";
                public const string CheckIn = "Check-In";
                /// <summary>
                /// Captions with {0} take one argument, e.g. string.Format(Login, "CRM") gives "CRM
                /// Login"; the captions without a placeholder are used as written.
                /// </summary>
                public const string Login = "{0} Login";
                public const string Link = "Link to {0}";
                public const string Warning = "Warning";
                public const string MissingInformation = "Missing Information";
                public const string FileNotExist = "File Not Exist";
                public const string DuplicateInformation = "Duplicate Information";
                public const string IncompatibleFile = "Incompatible File";
                public const string PasswordMismatch = "Password Mismatch";
            }
        }

        public class Help
        {
            /// <summary>
            /// Each path begins with '/'; LinkSFDC and ShowSFDC hold the same page.
            /// </summary>
            public const string LoginSFDC = "/techguide/Login_Credentials.htm";
            public const string LinkSFDC = "/techguide/Link_to_a_Salesforce_com_Object.htm";
            public const string ShowSFDC = "/techguide/Link_to_a_Salesforce_com_Object.htm";
            public const string SynchronizeSFDC = "/techguide/Synchronization.htm";
            public const string DravoVex = "/techguide/dravovex.htm";
        }

        public class SFDCMessages
        {
            public const string FTP_ILLEGAL_ALIAS_PATH_MSG = "The FTP path in the Alternative Alias Path field contains illegal characters. Please enter a valid path to continue.";
        }

        public class LogMessages
        {
        }

        /// <summary>
        /// OBJECT_NOT_EXIST takes three arguments: string.Format(OBJECT_NOT_EXIST, "Lead", "L1",
        /// "CRM") gives "Lead 'L1' does not exist in CRM.".
        /// </summary>
        public static class Messages
        {
            // 1. Entity - CRM entities (Lead, Account, etc)
            // 2. Object - Report type Solbetia enities (eBOM, etc) 
            public const string OBJECT_NOT_EXIST = "{0} '{1}' does not exist in {2}.";
        }

        /// <summary>
        /// All four fields start as empty strings rather than null, so a new instance can be
        /// concatenated or compared before it is filled in.
        /// </summary>
        public class SynchFieldInfo
        {
            public string ProjectAttributeSource = "";
            public string TargetFieldName = "";
            public string ExtraInfo = "";
            public string TargetObject = "";
        }

        /// <summary>
        /// Pairs an internal value with a display label, e.g. InternalName "MinorCheckIn" with
        /// DisplayName "Minor (0.1,0.2,...)"; both fields are public and writable.
        /// </summary>
        public class CheckInType
        {
            public string InternalName = "";
            public string DisplayName = "";

            public CheckInType(string internalName, string displayName)
            {
                this.InternalName = internalName;
                this.DisplayName = displayName;
            }
        }


        public static class CheckInTypes
        {
            /// <summary>
            /// Static, non-readonly fields holding shared instances: reassigning a field, or
            /// changing a field on one of these objects, changes what every later reader gets.
            /// </summary>
            public static CheckInType Minor = new CheckInType("MinorCheckIn", "Minor (0.1,0.2,...)");
            public static CheckInType Major = new CheckInType("MajorCheckIn", "Major (1,2,...)");
            public static CheckInType Overwrite = new CheckInType("OverwriteCheckIn", "Overwrite Latest Version");
        }

        public class SystemAttributes
        {
            /// <summary>
            /// Plain static fields read as SystemAttributes.Date and so on; WindowsUsername holds
            /// "Windows Username", with a space, unlike its identifier.
            /// </summary>
            public static String Date = "Date";
            public static String Month = "Month";
            public static String WindowsUsername = "Windows Username";
            public static String Year = "Year";

            /// <summary>
            /// The names are static and this constructor has no body, so an instance carries no
            /// data of its own.
            /// </summary>
            public SystemAttributes()
            {
            }
        }

        public static class Npl
        {
            public static class Tags
            {
                /// <summary>
                /// Static mutable strings, unlike the const keys under Xml; nearly all are
                /// lower-case or lower-camel, and FTP.FTPType, holding "FTPType", is the exception.
                /// </summary>
                public static string Storage = "storage";
                
                public static class AmazonS3
                {
                    public static string NplFile = "nplFile";

                    public static string AccessKey = "accessKey";
                    public static string SecretKey = "secretKey";
                    public static string Bucket = "bucket";
                    public static string KeyName = "keyName";
                }

                public static class FTP
                {
                    public static string Host = "host";
                    public static string Username = "username";
                    public static string Password = "password";
                    public static string Folder = "folder";
                    public static string FileName = "fileName";
                    public static string FTPType = "FTPType";
                }
            }

        }

        public static class CustomizerBase
        {
            /// <summary>
            /// Plain data holder whose strings default to empty and whose Mode defaults to
            /// Optional, not ShowMode's first member Mandatory.
            /// </summary>
            public class AttachmentItem
            {
                public string ReportPath = "";
                public string ReportOutputName = "";
                public string Description = "";
                public string Storage = "";
                public Consts.ShowMode Mode = Consts.ShowMode.Optional;
            }

            public interface IStorages
            {
                /// <summary>
                /// Only a getter is declared, but the Dictionary it returns is itself mutable.
                /// </summary>
                Dictionary<string, string> SelectedStorages { get; }
            }

            public interface IUserControl
            {
                bool Validate();
                bool Refresh();
                bool Show();
                bool Save();

                bool ShowRefreshButton { get; }
                bool RefreshOnLoad { get; }
            }
        }

        /// <summary>
        /// Success is the first member, value 0, so default(ReturnCode) is Success; SftpChilkatImpl
        /// starts rc at Success and overwrites it only on failure. The values come from declaration
        /// order, with Cancel 1 and ErrorCreateConnector 2, so inserting a member shifts every
        /// later number.
        /// </summary>
        public enum ReturnCode
        {
            Success,
            Cancel,
            ErrorCreateConnector,
            ErrorUnknown,
            ErrorTimeout,
            ErrorFileSize,
            ErrorFileNotFound,
            ErrorFileExist,
            ErrorFileUnknown,
            ErrorFileStorageLimitExceeded,
            ErrorStorageNotAvailableForObjectType,
            ErrorStorageLimitExceeded,
            ErrorUploadFileStorageNotSelected,
            ErrorIncorrectUsernameOrPassword,
            ErrorCRMInstanceObjectNotExist,

            ErrorCRMObjectTypeNotDefined,
            ErrorFieldNotDefinedForCRMObject,
            ErrorNoConnection,
            ErrorNoConnectionOrWcfEndPointNotAvailable,
            ErrorInvalidLogin,
            ErrorNonRegisteredUser,
            ErrorAuthorization,
            ErrorIncorrectDXUsernameOrPassword,
            ErrorProjectValidation,
            ErrorGenerateReport,
            ErrorNoMSExcel,
            ErrorUploadAmazonS3,
            ErrorFTPHostname,
            ErrorFTPCredentials,
            ErrorFTPFolder,
            ErrorCheckOut,
            ErrorFileNameLength,
            ErrorFileBlockedByAdmin,
            ErrorSiteNotFound,
            ErrorRootDirectoryNotExistOrPermissionDenied,

            ErrorFileCheckOutByOtherUser,
            ErrorFileUpdateMetaInfo,
            ErrorInvalidUrlPath,
            ErrorInvalidUrlLength,
            ErrorActivateECMSystem,
            ErrorInvalidCharcters,
            ErrorProjectNotSaved,
            ErrorProjectNotLinked,
            ErrorProjectAlreadyLinked,
            ErrorFailedInvokeMethod,
            ErrorLoginRequired,
            ErrorPasswordExpired,
            ErrorMissingField,
            /// <summary>
            /// ReLink sits among the Error members without the Error prefix, so the name, not the
            /// position, tells what kind of result it is.
            /// </summary>
            ReLink,
            ErrorMissingInfo,
            ErrorDesignBucketNameAlreadyExist,

            /// <summary>
            /// Warnings are interleaved with errors: ErrorCannotDeleteCurrentPublishMajorVersion
            /// follows WarningVersioningNotEnabled, and WarningPrePublishVersionFound is last, so a
            /// numeric range cannot separate warnings from errors.
            /// </summary>
            WarningProjectAlreadyPublished,
            WarningForceClientUpgrade,
            WarningUserIsNotActive,
            WarningProjectNotPublished,
            WarningVersioningNotEnabled,
            ErrorCannotDeleteCurrentPublishMajorVersion,
            ErrorVersioNotExist,
            ErrorNullContext,
            ErrorNullApplication,
            ErrorNullProject,
            ErrorValidationAssemblyNotExist,
            ErrorClassNotFoundInAssembly,
            ErrorMethodNotFoundInAssembly,

            ErrorFolderDefinition,
            ErrorCannotAccessFile,
            ErrorTotalRequestsLimitexceeded,

            ErrorIllegalCharacters,

            ErrorServerDiskSpace,
            ErrorQXGeneralError,
            ErrorInsufficientAccessRights,
            ErrorProjectExistOnReadonlyMediaType,
            ErrorAccountExpired,

            ErrorZip,
            ErrorZipCapacity,
            ErrorCloudNoConnection,

            ErrorNetworkConectivity,
            ErrorSystemNotResponse,
            ErrorMulticurrencyNotSupported,
            ErrorGenerateBOM,

            ErrorProxyAuth,
            ErrorSalesforceChatterNotEnabled,
            ErrorSalesforceObjectIsNotEnabledForFeeds,
            ErrorFTPAliasPath,

            ErrorCheckInGetItemIdByServerRelativeUrl,
            ErrorCheckInGetDocumentIdByServerRelativeUrl,
            ErrorCheckInGetDocumentIdByItemId,
            ErrorGetETagOfDocumentAtVault,
            ErrorGetDDXmlDocumentInitialization,
            WarningPrePublishVersionFound
        }

        #region Registry Keys
        public static class Registry
        {
            /// <summary>
            /// Verbatim string, so the backslashes stay as registry path separators; the key sits
            /// under the Windows App Paths key for an executable.
            /// </summary>
            public const string SolbetiaPathKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\SolbeTia.exe";
            /// <summary>
            /// string.Format fills the {0} segment with one argument, giving a path that ends in
            /// that argument followed by \Messages.
            /// </summary>
            public const string SolbetiaMessagesKey = @"SOFTWARE\SolbeTia\{0}\Messages";
            /// <summary>
            /// A bare value name with no path separators, unlike the two keys above.
            /// </summary>
            public const string ShowDownloadNplMessage = "ShowDownloadNplMessage";
        }
        #endregion

        #region Enums

        /// <summary>
        /// Complete is value 0 and therefore the default direction.
        /// </summary>
        public enum MetadataSynchDirection
        {
            Complete,
            Project2System,
            System2Project
        }

        public enum ECMMode
        {
            Regular,
            UploadOnly
        }

        public enum ECMPublishLocationMode
        {
            Automatic,
            Manual
        }

        /// <summary>
        /// FTP is value 0, so an unset FtpType reads as FTP, not SFTP.
        /// </summary>
        public enum FtpType
        {
            FTP, 
            SFTP
        }

        public enum UploadFilesMode
        {
            None, OneAfterTheOther, OneZipFile
        }

        public enum ConnectorType
        {
            CRM, ECM
        }
        #endregion
    }

    /// <summary>
    /// Start is value 0 and the default; Finish, Failed and Cancel follow InProgress in declaration
    /// order.
    /// </summary>
    public enum SyncProgressState
    {
        Start,
        Initialize,
        InProgress,
        Finish,
        Failed,
        Cancel
    }
}
