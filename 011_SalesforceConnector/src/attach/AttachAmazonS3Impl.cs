/*
 * Attaches a local file to a Salesforce record in two stages: the file is uploaded to an Amazon S3
 * bucket, and then a note holding a signed link to the upload is added to the record. The
 * ISalesforceCore passed in chooses the S3 key, writes the note and turns exceptions into a return
 * code and message. The caller gets the outcome from the bool result together with the rc and
 * errMsg references.
 */
using System;
using System.IO;
using RenveRix.common;
using SalesforceConnector.interfaces;
using JalreTix;
using Consts = RenveRix.common.Consts;

namespace SalesforceConnector.attach
{
    /// <summary>
    /// Uploads the file to the configured Amazon S3 bucket, then adds a note on the record that
    /// links to it. data must be an SFAttachmentAmazonS3.
    /// </summary>
    public class AttachAmazonS3Impl : IAttach
    {
        public bool Attach(string crmXmlPath, SFAttachmentData data, ISalesforceCore core, ref Consts.ReturnCode rc, ref string errMsg)
        {
            try
            {
                if (!File.Exists(data.FilePath))
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("Attach failed because file " + data.FilePath + " not exist!");
                    rc = Consts.ReturnCode.ErrorFileNotFound;
                    return false;
                }
                // The key name comes from the core and is reused as the note's title; an empty
                // name ends the attach with rc as MakeAttachmentName left it.
                string keyName = core.MakeAttachmentName(data, ref rc);
                if (string.IsNullOrEmpty(keyName))
                    return false;

                // If data is any other attachment type, this cast throws, and the catch below
                // reports the exception through HandleSalesforceError.
                SFAttachmentAmazonS3 s3 = (SFAttachmentAmazonS3)data;
                if (!AmazonS3Helper.Instance.UploadFile(s3.AmazonAccessKey, s3.AmazonSecretKey, s3.AmazonBucketName, keyName, data.FilePath, out errMsg))
                {
                    rc = Consts.ReturnCode.ErrorUploadAmazonS3;
                    return false;
                }
                string url = AmazonS3Helper.Instance.GenerateSignedURL(s3.AmazonAccessKey, s3.AmazonSecretKey, s3.AmazonBucketName, keyName);
                ElterixLogger.Instance.DefaultLogger.WriteInfo("File " + data.FilePath + " uploaded to Amazon S3 as " + keyName);
                // The attach succeeds only if the note is written; nothing in this method removes
                // the uploaded file when that step fails.
                return core.AttachSalesforceNote(keyName, url, "Note", data.BaseObjectId, ref rc, ref errMsg);
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                core.HandleSalesforceError(e, ref errMsg, ref rc);
                return false;
            }
        }
    }
}
