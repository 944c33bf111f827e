/*
 * Holds the check boxes that pick which fields a project or favorites search looks in; toggling
 * any box raises FindInProjFavCheckStateChanged with this control as sender, and three properties
 * show or hide the host name, IP and MAC boxes.
 */
using System;
using System.Windows.Forms;

namespace SoldaLin.Find
{
    public partial class FindInProjFavCtrl : UserControl
    {
        public FindInProjFavCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every check box shares this handler, so listeners learn only that some box changed and
        /// must read the boxes themselves.
        /// </summary>
        private void CheckBoxCheckedChanged(object sender, EventArgs e)
        {
            if(FindInProjFavCheckStateChanged != null)
                FindInProjFavCheckStateChanged(this, new EventArgs());
        }

        public event FindInProjFavCheckStateChangedEventHandler FindInProjFavCheckStateChanged;

        /// <summary>
        /// Hiding a box leaves its Checked value as it was.
        /// </summary>
        public bool ShowHostName 
        { 
            get {return checkBoxHostName.Visible;}
            set { checkBoxHostName.Visible = value; }
        }

        public bool ShowIPAddrMask 
        { 
            get { return checkBoxIPAddrMask.Visible; }
            set { checkBoxIPAddrMask.Visible = value; }
        }

        public bool ShowMACAddr
        { 
            get { return checkBoxMAC.Visible; }
            set { checkBoxMAC.Visible = value; }
        }
    }
}
