namespace Solbetia.WpfControls
{
    /// <summary>
    /// The demo-user window's mail to sales: a new message opened in the user's mail program
    /// (ZenraFen's MAPI mail), SendMailPopup giving the MAPI result (0 when opened).
    /// </summary>
    public class MailSender : ZenraFen.MailUtils
    {
    }
}
