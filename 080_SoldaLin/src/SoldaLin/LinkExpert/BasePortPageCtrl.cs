/*
 * Base user control for a port configuration page. Init picks which abstract Show variant to call
 * from the model's state and then calls LoadCtrl, returning false at the first step that fails.
 * UpdateCtr passes each port in the model's Ports2Update list to UpdatePort. Setting AggregPort
 * writes the value to the model and reruns Init. Subclasses raise EnableApply through
 * FireEnableApply, which stays silent while _lockFire is set.
 */
using System.Windows.Forms;
using NreAPI;
using System.Data;

namespace SoldaLin.LinkExpert
{
    public abstract class BasePortPageCtrl : UserControl
    {
        private IPortModel _viewModel;
        /// <summary>
        /// When true, FireEnableApply raises no event; it is protected so derived pages can set it.
        /// </summary>
        protected bool _lockFire;
        
        public abstract bool Show(PortConfig portConfig);
        public abstract bool ShowMultiplePortConfig();
        public abstract bool LoadCtrl();
        public abstract bool UpdateGrid(DataTable table = null);
        public abstract bool UpdatePort(PortConfig port);

        public BasePortPageCtrl(IPortModel model)
        {
            _viewModel = model;
        }

        public virtual bool Init()
        {
            // Without a model there is nothing to show, so Init fails before any Show or LoadCtrl
            // call.
            if (_viewModel == null) {
                return false;
            }

            // The aggregate branch is checked first, so an aggregated model is shown through
            // AggregPort even if SinglePort is also set.
            if (_viewModel.Aggregated) {
                if (!Show(_viewModel.AggregPort)) {
                    return false;
                }
            }
            else if (_viewModel.SinglePort != null) {
                if (!Show(_viewModel.SinglePort)) {
                    return false;
                }
            }
            else if (!ShowMultiplePortConfig()) {
                return false;
            }

            // LoadCtrl runs only after a successful Show, and its result becomes Init's result.
            return LoadCtrl();
        }

        protected VlanManager VlanManager
        {
            get { return _viewModel?.VlanManager; }
        }

        public virtual void UpdateCtr()
        {
            if (_viewModel != null)
            {
                if (_viewModel.Ports2Update != null)
                {
                    foreach (PortConfig port in _viewModel.Ports2Update)
                    {
                        UpdatePort(port);
                    }
                }
            }
        }

        protected void FireEnableApply(bool enable)
        {
            if (!_lockFire && EnableApply != null)
            {
                EnableApply(this, enable);
            }
        }
        public event EnableApplyEventHandler EnableApply;

        public virtual PortConfig AggregPort
        {
            get {
                if (_viewModel != null) return _viewModel.AggregPort;
                return null;
            }
            set {
                if (_viewModel != null) {
                    // Changing the aggregate port changes which Show branch Init takes, so the
                    // page is rebuilt right away.
                    _viewModel.AggregPort = value;
                    Init();
                }
            }
        }

        public IPortModel Model
        {
            get {
                return _viewModel;
            }
        }
    }
}
