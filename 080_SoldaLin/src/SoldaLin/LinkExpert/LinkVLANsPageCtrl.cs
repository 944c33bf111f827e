/*
 * Wraps a single VLAN child control for a link and feeds it one port model built from the source
 * and destination port lists together. A link model that fails the constructor's checks leaves the
 * page disabled and unbuilt, so Init and UpdateCtr then return false. The child's EnableApply is
 * re-raised with this page as sender.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NreAPI;

namespace SoldaLin.LinkExpert
{
    public partial class LinkVLANsPageCtrl : UserControl
    {
        private ILinkModel _model;
        private PortModel _portsModel;
        /// <summary>
        /// LinkVLANsPageCtrl ctor
        /// </summary>
        public LinkVLANsPageCtrl(ILinkModel model)
        {
            _model = model;
            // Rejects a missing model or link list. Otherwise, only a setup that is neither in an
            // aggregation mode nor aggregated needs a single link with both ports; for example,
            // Single.SrsPort being null there disables the page.
            if (_model == null || _model.LinkList == null ||
                ((_model.ConfigMode != ELinkXpertMode.LinkAggrConfig) &&
                 (_model.ConfigMode != ELinkXpertMode.PortAggrConfig) &&
                 !_model.Aggregated && (_model.Single == null || _model.Single.DestPort == null || _model.Single.SrsPort == null)))
            {
                Enabled = false;
                // Returning here skips InitializeComponent, so portVlanCtrl1 and _portsModel stay
                // null.
                return;
            }

            List<PortConfig> ports = new List<PortConfig>();
            ports.AddRange(_model.SrcModel.PortsList);
            ports.AddRange(_model.DestModel.PortsList);
            
            // Built before InitializeComponent because the layout passes _portsModel into the
            // child's constructor.
            _portsModel = new PortModel(ports, _model.ConfigMode, _model.VlanManager, null);
            
            InitializeComponent();
            if (portVlanCtrl1 != null)
                portVlanCtrl1.EnableApply += Ctrl_EnableApply;
        }
        /// <summary>
        /// Initiate controll
        /// </summary>
        public bool Init()
        {
            if (_portsModel == null || portVlanCtrl1 == null)
                return false;

            return portVlanCtrl1.Init();
        }
        /// <summary>
        /// Update controll
        /// </summary>
        public bool UpdateCtr()
        {
            if (_model == null || _model.LinkList == null || portVlanCtrl1 == null)
                return false;

            portVlanCtrl1.UpdateCtr();
            return true;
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
