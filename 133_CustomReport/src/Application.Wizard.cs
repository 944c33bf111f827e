namespace CustomReport
{
    public partial class Application
    {
        /// <summary>Shows the wizard until it is finished or cancelled; true when it made the template.</summary>
        public bool ShowWizard()
        {
            frmMain = new frmMain();
            try
            {
                frmMain.ShowDialog();
                return mdlGeneral.m_Succeed;
            }
            finally
            {
                frmMain.Dispose();
                frmMain = null;
            }
        }
    }
}
