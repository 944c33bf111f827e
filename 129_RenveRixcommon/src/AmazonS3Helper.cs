/*
 * Wraps Amazon S3 work behind a lazily created singleton: checking keys, making sure a bucket
 * exists, uploading, building a pre-signed URL and downloading. Each S3 call builds a fresh client
 * for the US East 1 region from the keys passed in, after setting a process-wide certificate
 * policy, so no client state survives between calls. Errors are caught, logged and turned into
 * false or an empty string, and a few service messages are matched by exact text to single out
 * known cases. DownloadNplFile reads encrypted keys, bucket and key name from an XML file, keeps
 * the target path inside the download directory, decrypts the keys and hands off to DownloadFile.
 */
using System;
using System.Resources;
using System.IO;
using Amazon.S3;
using Amazon.S3.Model;
using RenveRix.common.interfaces;
using System.Xml;

namespace RenveRix.common
{
    public class AmazonS3Helper : IAmazonS3Helper
    {
        /// <summary>
        /// Guards the lazy creation in Instance so that concurrent first reads still build only one
        /// helper.
        /// </summary>
        private static object _lock = new object();
        /// <summary>
        /// Certificate policy that accepts a server certificate only when the reported problem code
        /// is zero; every S3 method installs it on ServicePointManager before calling out.
        /// </summary>
        public class TrustAllCertificatePolicy : System.Net.ICertificatePolicy
        {
            public TrustAllCertificatePolicy() { }

            public bool CheckValidationResult(System.Net.ServicePoint sp, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Net.WebRequest req, int problem)
            {
                return problem == 0;
            }
        }

        /// <summary>
        /// The shared helper, created on the first read of Instance and then reused.
        /// </summary>
        private static IAmazonS3Helper _me;
        private AmazonS3Helper() { } // disallow getting an instance by constructor
        /// <summary>
        /// The null check and the creation both sit inside the lock, so every caller gets the same
        /// object.
        /// </summary>
        public static IAmazonS3Helper Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_me == null)
                        _me = new AmazonS3Helper(); // no one instanched this class!! (single tone not init yet - stupid developer)
                    return _me;
                }
            }
        }

        /// <summary>
        /// Checks the keys by listing buckets: if the call returns, both keys count as valid. On an
        /// exception, the exact service message decides which flag to clear; any other error goes
        /// into errMsg with both flags left true. Example: a known key id with a wrong secret gives
        /// the signature-mismatch text, so secretKeyValid becomes false and errMsg stays empty.
        /// </summary>
        public bool CheckValidCredentials(string accessKey, string secretKey, out bool accessKeyValid, out bool secretKeyValid, out string errMsg)
        {
            errMsg = "";
            // Both flags start true, so only a recognised failure clears one of them.
            accessKeyValid = secretKeyValid = true;
            try
            {
                // ServicePointManager is process-wide, so this policy also applies to later web
                // requests outside this class.
                System.Net.ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();
                IAmazonS3 s3Client = new AmazonS3Client(accessKey, secretKey, Amazon.RegionEndpoint.USEast1);
                // The response is never read; the only thing that matters is whether the call
                // throws.
                ListBucketsResponse listBucketsResponse = s3Client.ListBuckets();
                return true;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);

                // The comparison is exact and case-sensitive, so any other wording from the
                // service falls through to the generic errMsg path.
                if (ex.Message == "The request signature we calculated does not match the signature you provided. Check your key and signing method.")
                {
                    secretKeyValid = false;
                    return false;
                }

                if (ex.Message == "The AWS Access Key Id you provided does not exist in our records.")
                {
                    accessKeyValid = false;
                    return false;
                }

                errMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Tries to create the bucket in US East 1 and returns true if it was created or is already
        /// owned by these keys. A name that is free therefore gets created as a side effect. Any
        /// other error is logged and returns false.
        /// </summary>
        public bool CheckValidBucketName(string accessKey, string secretKey, string bucketName)
        {
            System.Net.ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();
            IAmazonS3 s3Client = new AmazonS3Client(accessKey, secretKey, Amazon.RegionEndpoint.USEast1);
            try
            {
                PutBucketRequest putBucketRequest = new PutBucketRequest();
                putBucketRequest.BucketName = bucketName;
                putBucketRequest.BucketRegion = S3Region.USEast1;
                PutBucketResponse putBucketResponse = s3Client.PutBucket(putBucketRequest);
                return true;
            }
            catch (Exception ex)
            {
                // An already-owned bucket counts as success and is not logged.
                if (ex.Message == "Your previous request to create the named bucket succeeded and you already own it.")
                {
                    return true;
                }

                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Works in two steps, first making sure the bucket exists and then putting the object.
        /// errMsg is filled only when the bucket step fails; if the upload itself fails, the method
        /// returns false and errMsg stays empty.
        /// </summary>
        public bool UploadFile(string accessKey, string secretKey, string bucketName, string keyName, string filePath, out string errMsg)
        {
            errMsg = "";
            System.Net.ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();
            IAmazonS3 s3Client = new AmazonS3Client(accessKey, secretKey, Amazon.RegionEndpoint.USEast1);

            // The secret key is masked in the log, but the access key is written as given.
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("Upload file to AmazonS3.\nAccessKey: " + accessKey + "\nSecretKey: ***" + "\nBucketName: " + bucketName + "\nKeyName: " + keyName + "\nFilePath: " + filePath);

            try
            {
                PutBucketRequest putBucketRequest = new PutBucketRequest();
                putBucketRequest.BucketName = bucketName;
                putBucketRequest.BucketRegion = S3Region.USEast1;
                PutBucketResponse putBucketResponse = s3Client.PutBucket(putBucketRequest);                
            }
            catch (Exception ex)
            {
                // The empty branch lets an already-owned bucket go on to the upload step.
                if (ex.Message == "Your previous request to create the named bucket succeeded and you already own it.")
                {
                }
                else
                {
                    errMsg = ex.Message;
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                    return false;
                }
            }

            try
            {

                PutObjectRequest putObjectRequest = new PutObjectRequest();
                putObjectRequest.BucketName = bucketName;
                putObjectRequest.Key = keyName;
                // With FilePath set, the SDK reads the local file itself rather than taking a
                // stream.
                putObjectRequest.FilePath = filePath;
                PutObjectResponse putObjectResponse = s3Client.PutObject(putObjectRequest);
                return true;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns a pre-signed URL for the key that expires ten years from now, or an empty string
        /// if the SDK throws.
        /// </summary>
        public string GenerateSignedURL(string accessKey, string secretKey, string bucketName, string keyName)
        {
            System.Net.ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();
            IAmazonS3 s3Client = new AmazonS3Client(accessKey, secretKey, Amazon.RegionEndpoint.USEast1);

            try
            {
                GetPreSignedUrlRequest getPreSignedUrlRequest = new GetPreSignedUrlRequest();
                getPreSignedUrlRequest.BucketName = bucketName;
                DateTime now = DateTime.Now;
                // Drops the milliseconds, then adds ten years. A local time of 14:30:15.789
                // becomes 14:30:15.000 on the same calendar day ten years later; on February 29,
                // AddYears moves the date to February 28 when the target year is not a leap year.
                DateTime dtlTime = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, 0).AddYears(10);
                // The expiry is built in local time, so it is converted to UTC here.
                getPreSignedUrlRequest.Expires = dtlTime.ToUniversalTime();

                getPreSignedUrlRequest.Key = keyName;
                string retString = s3Client.GetPreSignedURL(getPreSignedUrlRequest);
                return retString;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return "";
            }
        }

        /// <summary>
        /// Fetches the object, sizes one buffer to ContentLength and copies the response stream
        /// into a file that is created or overwritten. Returns true only if every announced byte
        /// arrived.
        /// </summary>
        public bool DownloadFile(string accessKey, string secretKey, string bucketName, string keyName, string filePath)
        {
            System.Net.ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("download file from AmazonS3.\nAccessKey: " + accessKey + "\nSecretKey: ***" + "\nBucketName: " + bucketName + "\nKeyName: " + keyName + "\nFilePath: " + filePath);
 
            IAmazonS3 s3Client = new AmazonS3Client(accessKey, secretKey, Amazon.RegionEndpoint.USEast1);
            try
            {
                GetObjectRequest getObjectRequest = new GetObjectRequest();
                getObjectRequest.BucketName = bucketName;
                getObjectRequest.Key = keyName;

                GetObjectResponse getObjectResponse = s3Client.GetObject(getObjectRequest);

                // FileMode.Create replaces any existing file at this path.
                FileStream fileStream = new FileStream(filePath, FileMode.Create);
                // For a zero-length object, size is 0, the loop is skipped, an empty file is
                // written and the method returns true.
                int size = (int)getObjectResponse.ContentLength;
                int offset = 0;
                byte[] buffer = new byte[size];
                // A Read call may return fewer bytes than asked for. offset moves through the same
                // buffer, and each write copies only the new chunk. Example: with a length of 10,
                // a first read of 6 writes bytes 0 to 5 and leaves offset 6, size 4; a second read
                // of 4 brings size to 0 and the method returns true.
                while (size > 0)
                {
                    int bytes = getObjectResponse.ResponseStream.Read(buffer, offset, size);
                    fileStream.Write(buffer, offset, bytes);

                    // A zero-byte read means the stream ended early, so size stays above zero and
                    // the result is false, while the partly written file remains on disk.
                    if (bytes == 0)
                        break;

                    offset = offset + bytes;
                    size = size - bytes;
                }
                fileStream.Close();

                return size == 0;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Reads the download settings from the XML file at nplFilePath, works out the local target
        /// path, and downloads only if that path stays inside downloadDirectoryPath.
        /// </summary>
        public bool DownloadNplFile(string downloadDirectoryPath, string nplFilePath, out string downloadedFilePath, out string fileNameToDownload)
        {
            downloadedFilePath = "";
            fileNameToDownload = "";

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, loading does not fetch external resources such as DTDs
                // referenced by the file.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(nplFilePath);
                // If a tag is missing, SelectSingleNode returns null, and reading InnerText then
                // throws; the catch below turns that into false.
                string accessKey   = xmlDoc.DocumentElement.SelectSingleNode(Consts.Npl.Tags.AmazonS3.AccessKey).InnerText;
                string secretKey   = xmlDoc.DocumentElement.SelectSingleNode(Consts.Npl.Tags.AmazonS3.SecretKey).InnerText;
                string bucket      = xmlDoc.DocumentElement.SelectSingleNode(Consts.Npl.Tags.AmazonS3.Bucket).InnerText;
                string keyName     = xmlDoc.DocumentElement.SelectSingleNode(Consts.Npl.Tags.AmazonS3.KeyName).InnerText;

                // fileNameToDownload is set before the path check, so the caller sees it even when
                // the check fails; downloadedFilePath stays empty in that case.
                fileNameToDownload = keyName;
                string targetFilePath = downloadDirectoryPath + "\\" + keyName;
                // The trailing separator makes the prefix test require a real child path, so
                // "C:\dl\" does not match "C:\dl2\x". The length check rejects keys that resolve
                // to the directory itself, such as an empty key or ".".
                string fullDirectoryPath = Path.GetFullPath(downloadDirectoryPath + "\\");
                string fullTargetPath = Path.GetFullPath(targetFilePath);
                if (!fullTargetPath.StartsWith(fullDirectoryPath, StringComparison.OrdinalIgnoreCase) ||
                    fullTargetPath.Length <= fullDirectoryPath.Length)
                {
                    throw new InvalidOperationException("Key name '" + keyName + "' does not resolve to a file inside the download directory.");
                }
                downloadedFilePath = targetFilePath;

                // The keys are stored encrypted in the file and are decrypted here just before
                // use.
                return DownloadFile(RenveRix.common.Helper.Instance.Decrypt(accessKey),
                                    RenveRix.common.Helper.Instance.Decrypt(secretKey),
                                    bucket, keyName, downloadedFilePath);
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }
    }
}
