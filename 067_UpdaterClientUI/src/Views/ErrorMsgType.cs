/*
 * Two error message kinds: zip creation failed and mail sending failed.
 */
using System.Windows;
using log4net;

namespace UpdaterClientUI.Views
{
    public enum ErrorMsgType
    {
       CreateZipFailed,
       SendMailFailed
    }
}
