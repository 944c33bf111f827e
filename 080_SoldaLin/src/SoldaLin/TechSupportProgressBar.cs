using System;
using System.Windows.Forms;

namespace SoldaLin
{
    public partial class TechSupportProgress : Form
    {
        bool m_bCanceled;
        bool m_bSuspend;

        public event SuspendEventHandler SuspendEvent;
        public event CancelEventHandler CancelEvent;

        public TechSupportProgress()
        {
            InitializeComponent();
            labelStatus.Text = String.Format(Resource.IDS_TSUPPORT_MSG_CAPTION);
            Canceled = false;
            Suspended = false;
        }

        public void SetStatus(int ProgressPercentage, string labelStatus)
        {
            this.labelStatus.Text = labelStatus;
            // Capped at Maximum because a Value above it throws; values below Minimum are not
            // capped.
            progressBarUpload.Value = Math.Min(progressBarUpload.Maximum, ProgressPercentage);
            this.Refresh();
        }

        /// <summary>
        /// The upload is paused while the confirmation box is shown and resumed after it closes,
        /// whatever the answer. Cancelling disposes the window first and raises CancelEvent last.
        /// </summary>
        private void bCancel_Click(object sender, EventArgs e)
        {
            // Set through the field so SuspendEvent receives the new value through Suspended.
            m_bSuspend = true;
            SuspendEvent(this, Suspended);

            DialogResult dialogResult = MessageBox.Show(String.Format(Resource.IDS_TSUPPORT_FTP_CANCELED_QST), String.Format(Resource.IDS_TSUPPORT_MSG_CAPTION), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            m_bSuspend = false;
            SuspendEvent(this, Suspended);

            if (dialogResult == DialogResult.No)
            {
                return;
            }

            m_bCanceled = true;

            this.Dispose();
            this.Close();

            CancelEvent(this);
        }

        public bool Canceled
        {
            get { return m_bCanceled; }
            set { m_bCanceled = value; }
        }

        public bool Suspended
        {
            get { return m_bSuspend; }
            set { m_bSuspend = value; }
        }
    }
}
