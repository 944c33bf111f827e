/*
 * Builds and sends one email through Simple MAPI, collecting subject, body, recipients and
 * attachments in fields until SendMail turns them into a MapiMessage with unmanaged arrays.
 * Outcomes are reported through MailStatusEvent and MailErrorEvent. SendMail's finally block frees
 * the unmanaged memory and empties the recipient and attachment lists, so each send needs its
 * recipients and attachments set again.
 */
using System;
using System.Collections.Generic;

namespace ObreLia.mail
{
    public class TSupportMail : IMail
    {
        public event MailStatusEventHandler MailStatusEvent;

        public event MailErrorEventHandler MailErrorEvent;

        // Maximum number of attachment
        private const int m_maxAttachments = 20;
        /// <summary>
        /// The values match MailHelper's recipient classes, so MAPI_TO here is 1, like
        /// MailHelper.MAPI_TO.
        /// </summary>
        private enum HowTo { MAPI_ORIG = 0, MAPI_TO, MAPI_CC, MAPI_BCC }
        /// <summary>
        /// Holds the MAPISendMail result during SendMail: 0 means sent, 1 is a user abort, and
        /// anything above 1 is treated as a failure.
        /// </summary>
        private int m_lastError;

        // New Mail Object
        private static IMail m_mailObject = null;

        private readonly static object MLock = new object();

        // String description
        private string m_subject = string.Empty;
        private string m_body = string.Empty;

        /// <summary>
        /// Each RecipientTo assignment appends here, so several assignments give several
        /// recipients.
        /// </summary>
        private List<MailHelper.MapiRecipDesc> m_recipients = new
            List<MailHelper.MapiRecipDesc>();
        private List<string> m_attachments = new List<string>();

        /// <summary>
        /// Create a new mail object
        /// </summary>
        internal static IMail MailObject
        {
            get
            {
                // Created on first access and returned on every later call.
                if (m_mailObject == null)
                    m_mailObject = new TSupportMail();

                return m_mailObject;
            }
        }

        /// <summary>
        /// Get or set mail subject
        /// </summary>
        public string Subject
        {
            get { return m_subject; }
            set { m_subject = value;  }
        }

        /// <summary>
        /// Get or set mail body
        /// </summary>
        public string Body
        {
            get { return m_body; }
            set { m_body = value; }
        }

        /// <summary>
        /// Set recipient address
        /// </summary>
        public string RecipientTo
        {
            set { MailHelper.AddRecipient(value, (int)HowTo.MAPI_TO,
                m_recipients); }
        }

        /// <summary>
        /// Set file to be attached
        /// </summary>
        public string Attachment
        {
            set { m_attachments.Add(value); }
        }

        /// <summary>
        /// Send to MAPI
        /// </summary>
        public bool SendMail(bool bGui)
        {
            // MAPI_DIALOG lets the user edit the message before sending; otherwise the message is
            // sent without that dialog.
            int sent = bGui ? MailHelper.MAPI_DIALOG : MailHelper.MAPI_LOGON_UI;

            MailHelper.MapiMessage message = null;

            try
            {
                message = new MailHelper.MapiMessage();
                message.subject = Subject;
                message.noteText = Body;

                message.recips = MailHelper.GetRecipients(out message.recipCount,
                    m_recipients);

                // At most 20 attachments are marshalled; any beyond that are left out, and
                // fileCount counts only those included.
                message.files = MailHelper.GetAttachments(out message.fileCount,
                    m_maxAttachments, m_attachments);

                //Send Email message by invoking MAPI                 
                m_lastError = MailHelper.MAPISendMail(new IntPtr(0), new IntPtr(0),
                    message, sent, 0);

                // Throw error
                if (m_lastError > 1)
                {
                    // An attachment write failure gets its own message, and every other code above
                    // 1 uses the generic one; the thrown exception is handled by the catch below.
                    string errMsg = string.Format(Resource.IDS_MAIL_MESSAGE_FAILS);

                    if(m_lastError == MailHelper.MAPI_E_ATTACHMENT_WRITE_FAILURE)
                        errMsg = string.Format(Resource.IDS_MAIL_ATTACHED_FAILS);

                    throw new Exception(errMsg);
                }

                // Check and notify user if send message has been cancelled
                if (m_lastError == MailHelper.MAPI_USER_ABORT)
                {
                    // A user abort is not treated as an error, so the method returns true with a
                    // rejected status.
                    MailStatusEvent(this, string.Format(Resource.IDS_MAIL_CANCELED),
                        FileHelper.STATUS.STATUS_REJECTED);

                    // User abort gracefully
                    return true;
                }

                MailStatusEvent(this, string.Format(Resource.IDS_UPLOAD_COMPLETED),
                    FileHelper.STATUS.STATUS_COMPLETED);

                return true;
            }
            catch (Exception ex)
            {
                // The error event is raised first, then the status message; the method returns
                // false instead of rethrowing.
                MailErrorEvent(this, ex.Message.ToString());

                // Display error in the status bar
                MailStatusEvent(this, string.Format(Resource.IDS_MAIL_MESSAGE_FAILS), 
                    FileHelper.STATUS.STATUS_REJECTED);

                return false;
            }
            finally
            {
                // Runs on every path, including the early return on abort, so the unmanaged
                // recipient and file arrays are freed after each send.
                MailHelper.Cleanup(ref message);

                // Clean up recipients
                m_recipients.Clear();
                 
                // Clean up attachments
                m_attachments.Clear();

                // Clear error
                m_lastError = 0;
            }
        }
    }
}
