/*
 * Shows log messages in a form that hides itself on close unless it has been marked for
 * destruction. FireLogEvent raises CDSLog, which the constructor wires to a handler that appends
 * the message and the current thread id to the text box.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace CDSAPI
{
    public partial class CDSLogWindow : Form
    {
        private bool bDestroy;

        /// <summary>
        /// Until this is set to true, closing the form only hides it. Set it before Close to let
        /// the form really close.
        /// </summary>
        public bool Destroy
        {
            set { bDestroy = value; }
            get { return bDestroy; }
        }

        public event CDSLogEventHandler CDSLog;

        #region Constructor
        public CDSLogWindow()
        {
            InitializeComponent();
            this.CDSLog += new CDSLogEventHandler(CDSLogWindow_CDSLog);
        }
        #endregion

        #region Private methods

        #region Event Handler
        private void CDSLogWindow_CDSLog(object sender, CDSLogEventArgs e)
        {
            Trace.WriteLine("Event threadId = " +Thread.CurrentThread.ManagedThreadId);
            richTextBoxLogWindow.AppendText(e.Message + "\r\n");
            richTextBoxLogWindow.AppendText("CDSLogWindow_CDSLog threadId = "+ Thread.CurrentThread.ManagedThreadId + "\r\n");
        }

        #endregion

        #endregion

        #region Public methods
        /// <summary>
        /// Raises CDSLog synchronously, so the handler writes to the text box on the calling
        /// thread.
        /// </summary>
        public void FireLogEvent(string message)
        {
            CDSLog(this, new CDSLogEventArgs(message));
        }
        #endregion

        private void CDSLogWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bDestroy == false)
            {
                // Cancelling keeps the form and its logged text, so the same instance can be shown
                // again.
                e.Cancel = true;
                this.Visible = false;
            }
        }
    }

    
    public class CDSLogEventArgs : EventArgs
    {
        #region Private members
        private string m_logStr;
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the log message
        /// </summary>
        public string Message
        {
            get { return m_logStr; }
        }
        #endregion

        #region Constructor
        public CDSLogEventArgs(string logStr)
        {
            m_logStr = logStr;
        }

        #endregion
    }
}
