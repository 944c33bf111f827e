/*
 * Presents four child controls as one page: IPv4 and IPv6, each for both the source and
 * destination port models. Init validates the models, decides whether the IPv6 section starts
 * shown and initializes each child. UpdateCtr forwards to all four and always returns true. Each
 * child's EnableApply is re-raised with this page as sender.
 */
using System;
using System.Windows.Forms;
using NreAPI;

namespace SoldaLin.LinkExpert
{
    public partial class LinkIPvPageCtrl : UserControl
    {
        private IPortModel _srcPortsModel;
        private IPortModel _destPortsModel;
        /// <summary>
        /// LinkIPvPageCtrl ctor
        /// </summary>
        public LinkIPvPageCtrl(IPortModel srcModel, IPortModel destModel)
        {
            // Must come before InitializeComponent, because the layout code hands these fields to
            // the IPv4 and IPv6 child constructors, which would otherwise receive null.
            _srcPortsModel = srcModel;
            _destPortsModel = destModel;
            
            InitializeComponent();
            iPv4DestCtrl.EnableApply += Ctrl_EnableApply;
            iPv4SrcCtrl.EnableApply += Ctrl_EnableApply;
            iPv6DestCtrl.EnableApply += Ctrl_EnableApply;
            iPv6SrcCtrl.EnableApply += Ctrl_EnableApply;
        }
        /// <summary>
        /// Initiate controll
        /// </summary>
        public bool Init()
        {
            if (_srcPortsModel == null || _srcPortsModel.PortsList == null || _destPortsModel == null || _destPortsModel.PortsList == null)
                return false;

            // The IPv6 section starts shown if any source or destination port has at least one
            // IPv6 address. For example, no source addresses but one destination port with one
            // address gives true. The destination scan runs only when the source scan found none.
            bool showIpv6 = false;
            foreach (PortConfig ports in _srcPortsModel.PortsList)
            {
                if (ports.IPv6 != null && ports.IPv6.Addresses != null && ports.IPv6.Addresses.Count > 0)
                {
                    showIpv6 = true;
                    break;
                }
            }
            if (!showIpv6)
                foreach (PortConfig ports in _destPortsModel.PortsList)
                {
                    if (ports.IPv6 != null && ports.IPv6.Addresses != null && ports.IPv6.Addresses.Count > 0)
                    {
                        showIpv6 = true;
                        break;
                    }
                }

            // Children initialize in this order, and the first failure returns false, leaving the
            // check box and IPv6 panel as they were.
            if (!iPv4SrcCtrl.Init())
                return false;
            if (!iPv6SrcCtrl.Init())
                return false;
            if (!iPv6DestCtrl.Init())
                return false;
            if (!iPv4DestCtrl.Init())
                return false;

            // Setting CheckState raises CheckedChanged only when the state actually changes, so
            // the next line sets visibility regardless.
            checkBoxUseIPv6.CheckState = showIpv6 ? CheckState.Checked : CheckState.Unchecked;
            panelIpv6.Visible = showIpv6;

            return true;
        }
        /// <summary>
        /// Update controll
        /// </summary>
        public bool UpdateCtr()
        {
            iPv4DestCtrl.UpdateCtr();
            iPv4SrcCtrl.UpdateCtr();
            iPv6DestCtrl.UpdateCtr();
            iPv6SrcCtrl.UpdateCtr();
            return true;
        }
        private void checkBoxUseIPv6_CheckedChanged(object sender, EventArgs e)
        {
            panelIpv6.Visible = checkBoxUseIPv6.CheckState == CheckState.Checked;
        }
        /// <summary>
        /// Handle controll enable apply event
        /// </summary>
        void Ctrl_EnableApply(object sender, bool enable)
        {
            FireEnableApply(enable);
        }
        /// <summary>
        /// Fire Enable apply event
        /// </summary>
        void FireEnableApply(bool enable)
        {
            if (EnableApply != null)
            {
                EnableApply(this, enable);
            }
        }
        /// <summary>
        /// Enable apply event
        /// </summary>
        public event EnableApplyEventHandler EnableApply;
    }
}
