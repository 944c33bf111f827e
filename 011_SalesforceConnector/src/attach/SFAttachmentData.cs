/*
 * Carries one attachment request to the IAttach implementations. The base class holds what every
 * storage needs, and each subclass adds one storage's settings, such as the server details
 * AttachFtpImpl reads after casting.
 */
namespace SalesforceConnector.attach
{
    public class SFAttachmentData
    {
        private string _filePath;
        private string _projectName;

        /// <summary>
        /// Each assignment, including later reassignments in the attach flow, runs
        /// ReplaceHtmlSpecialCharcters on the stored value. The getter returns that value
        /// unchanged.
        /// </summary>
        public string FilePath { get { return _filePath; } set { _filePath = value; RenveRix.common.Helper.Instance.ReplaceHtmlSpecialCharcters(ref _filePath); } }
        public string BaseObjectName { get; set; }//Account, Contract, etc
        public string Comment { get; set; }
        public string FieldDestination { get; set; }
        public string BaseObjectId { get; set; }
        public bool GenerateNewFileName { get; set; }
        /// <summary>
        /// Same rule as FilePath: the replacement runs on every set, not on read.
        /// </summary>
        public string ProjectName { get { return _projectName; } set { _projectName= value; RenveRix.common.Helper.Instance.ReplaceHtmlSpecialCharcters(ref _projectName); } }
        public bool TruncateFileName { get; set; }

        public string InstanceName { get; set; }
    }
    public class SFAttachmentFTP : SFAttachmentData
    {
        public string FTPType { get; set; }
        public string NameField { get; set; }
        public string Host { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Folder { get; set; }
        public string DownloadURL { get; set; }
        public string AlternativeAliasPath { get; set; }//This should replace Downloadurl parameter
    }
    public class SFAttachmentAmazonS3 : SFAttachmentData
    {
        public string AmazonAccessKey { get; set; }
        public string AmazonSecretKey { get; set; }
        public string AmazonBucketName { get; set; }
    }
}
