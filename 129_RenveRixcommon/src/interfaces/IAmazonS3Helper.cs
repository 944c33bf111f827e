using System.Linq;

namespace RenveRix.common.interfaces
{
    /// <summary>
    /// Amazon S3 access. Each call takes its credentials as parameters, and no session is held.
    /// </summary>
    public interface IAmazonS3Helper
    {
        /// <summary>
        /// Upload file to Amazon S3
        /// </summary>
        /// <param name="filePath">Local file path to upload (file must be local)</param>
        /// <param name="keyName">File name to use in Amazon S3 bucket</param>
        /// <param name="errMsg">Generate return error message</param>
        /// <returns>
        /// True - if upload succeed
        /// False - if fail
        /// </returns>

        bool UploadFile(string accessKey, string secretKey, string bucketName, string keyName, string filePath, out string errMsg);

        /// <summary>
        /// Download file from Amazon S3 (or Design)
        /// </summary>
        /// <param name="filePath">Local file path to download (file must be local)</param>
        /// <param name="keyName">File name to use in Amazon S3 bucket</param>
        /// <returns>
        /// True - if download succeed
        /// False - if fail
        /// </returns>

        bool DownloadFile(string accessKey, string secretKey, string bucketName, string keyName, string filePath);

        /// <summary>
        /// Download NPL file from Amazon S3 
        /// </summary>
        /// <param name="nplFilePath">NPL file path to download from</param>
        /// <param name="downloadedPath">Path of the downloaded file (form temp folder)</param>
        /// <returns>
        /// True - if download succeed
        /// False - if fail
        /// </returns>
        bool DownloadNplFile(string downloadDirectoryPath, string nplFilePath, out string downloadedFilePath, out string fileNameToDownload);

        #region Amazon Connection Related Methods

        /// <summary>
        /// Check if the Amazon S3 credential valid
        /// If inputed accessKey and secretKey are valid the method will be return trun and the accesskey and secretkey valid properies all be true
        /// </summary>
        /// <param name="accessKey"></param>
        /// <param name="secretKey"></param>
        /// <param name="accessKeyValid"></param>
        /// <param name="secreteKeyValid"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        bool CheckValidCredentials(string accessKey, string secretKey, out bool accessKeyValid, out bool secretKeyValid, out string errMsg);

        /// <summary>
        /// Check if bucket name is valid
        /// NOTE! this method will be try to check if the bucket name exist, if no will be take too long time (~30 sec)
        /// </summary>
        /// <param name="accessKey"></param>
        /// <param name="secretKey"></param>
        /// <param name="bucketName"></param>
        /// <returns></returns>
        bool CheckValidBucketName(string accessKey, string secretKey, string bucketName);

        #endregion

        /// <summary>
        /// Generate authenticated URL for AWS S3 download
        /// </summary>
        /// <param name="accessKey"></param>
        /// <param name="secretKey"></param>
        /// <param name="bucketName"></param>
        /// <param name="keyName"></param>
        /// <returns></returns>
        string GenerateSignedURL(string accessKey, string secretKey, string bucketName, string keyName);
    }
}
