/*
 * Base view model that announces each new instance through a static event raised from its
 * constructor. A subscriber can then hand the instance a shared event aggregator before any
 * derived constructor body runs.
 */
using Microsoft.Practices.Prism.Events;
using Solbetia.WpfControls.Base.MVVM;
using System;

namespace ELTERIX.Advisors.Foundation.ViewModel
{
    public class FoundationViewModel : ViewModelBase
    {
        internal static event EventHandler ClassInitialized;

        protected IEventAggregator EventAggregator
        {
            get;
            private set;
        }

        public FoundationViewModel()
        {
            this.OnClassInitialized();
        }

        internal void InitializeEventAggregator(IEventAggregator eventAggregator)
        {
            this.EventAggregator = eventAggregator;
        }

        private void OnClassInitialized()
        {
            if (FoundationViewModel.ClassInitialized != null)
            {
                // The sender is the instance still being constructed, so handlers see it before
                // any derived fields are set.
                FoundationViewModel.ClassInitialized(this, EventArgs.Empty);
            }
        }
    }
}
