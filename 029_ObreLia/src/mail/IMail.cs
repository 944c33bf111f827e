namespace ObreLia.mail
{
    /// <summary>
    /// The returned bool and the option flags are not read by TSupportMail.
    /// </summary>
    public delegate bool MailErrorEventHandler(object sender, string statusStr,
        params bool[] options);

    /// <summary>
    /// TSupportMail always passes exactly one status value.
    /// </summary>
    public delegate void MailStatusEventHandler(object sender, string statusStr,
        params FileHelper.STATUS[] statusOptions);

    /// <summary>
    /// Interface for creating email
    /// </summary>
    public interface IMail
    {
        /// <summary>
        /// Send to MAPI
        /// </summary>
        bool SendMail(bool bGui);

        /// <summary>
        /// Get or set subject
        /// </summary>
        string Subject { get; set; }

        /// <summary>
        /// Get or set body name
        /// </summary>
        string Body { get; set; }

        /// <summary>
        /// Set recipient
        /// </summary>
        string RecipientTo { set; }

        /// <summary>
        /// Set file to be attached
        /// </summary>
        string Attachment { set; }
    }
}
