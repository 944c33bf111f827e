using System;
using System.Windows.Forms;

namespace EADGUI
{
    /// <summary>
    /// Base of the settings pages (network, SNMP, Telnet/SSH, Cisco, scan options, import). The
    /// settings dialog gives each page the main form and itself; a page shows the configuration
    /// when it is first created (a page never opened is neither loaded nor saved), checks it and
    /// saves it back.
    /// </summary>
    public class ADTabPageControl : UserControl
    {
        public Main MainForm { get; set; }

        public SettingsDialog SettingsDlg { get; set; }

        /// <summary>True once LoadConfiguration has shown the configuration: changes before that are the load's own.</summary>
        protected bool TabLoaded { get; private set; }

        protected virtual void LoadConfiguration()
        {
        }

        public virtual void SaveConfiguration()
        {
        }

        public virtual bool IsTabDataValid(ref string strErrorMsg, ref bool bCanSwitchTab)
        {
            return true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
            {
                LoadConfiguration();
                TabLoaded = true;
            }
        }
    }
}
