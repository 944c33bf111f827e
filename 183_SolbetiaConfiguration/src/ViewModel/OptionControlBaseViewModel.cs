/*
 * Base class for every options tab. Load stores the child names, runs the subclass's LoadCore and
 * then raises Loaded, in that order. Subclasses supply the title image, description, approval and
 * help.
 */
using System;
using System.Collections.Generic;

namespace Solbetia.Configuration.ViewModel
{
    public abstract class OptionControlBaseViewModel : ViewModelBase
    {
        public List<string> ChildrenNames { get; set; }
        public abstract string MainTitleImagePath { get; }
        public abstract string TabDescription { get; }

        /// <summary>
        /// By default the tab never blocks cancelling.
        /// </summary>
        public virtual bool CancelExecute() { return true; }
        protected abstract void LoadCore();
        public void Load(List<string> childrenNames = null)
        {
            ChildrenNames = childrenNames;
            LoadCore();
            RaiseLoaded();
        }

        public abstract bool ApprovalExecute();
        public abstract void HelpExecute();

        protected virtual void RaiseLoaded()
        {
            // Subscribers are notified only after LoadCore has returned.
            Loaded?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler Loaded;
    }
}
