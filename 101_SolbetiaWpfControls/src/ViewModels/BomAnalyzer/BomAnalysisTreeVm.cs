/*
 * Wraps a list of analyzer tree items under a single root item named after the project and exposes
 * that root as a one-element collection for a tree view to bind to. Selecting an item pushes its
 * index, module filter, catalog number and replacement state to DevicesViewModel, with
 * UpdateAlternateDev passed in as the callback. When that callback reports an alternate, the
 * selected item is updated and the replace callback supplied at construction is raised.
 * DevicesViewModel must be assigned before a non-null item is selected, because Refresh uses it
 * without a null check.
 */
using System;
using System.Collections.ObjectModel;
using Autofac;
using Solbetia.WpfControls.Base.MVVM;
using Solbetia.WpfControls.Model.BomAnalyzer;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls.ViewModels.BomAnalyzer
{
    public class BomAnalysisTreeVm : ViewModelBase
    {
        private AnalyzerTreeItem _selectedTreeItem;

        public delegate BomAnalysisTreeVm Factory(string projectName,
                                                  ObservableCollection<AnalyzerTreeItem> list,
                                                  ReplaceAlternate replaceAlternatesFunc=null);

        #region Event
        private event ReplaceAlternate EventReplaceAlternates;

        #endregion

        #region Init

        public BomAnalysisTreeVm(string projectName,
                                 ObservableCollection<AnalyzerTreeItem> list,
                                 ReplaceAlternate replaceAlternatesFunc = null)
        {
            //List of project in the construction.
            var tmpAnalyzerTreeItem = new AnalyzerTreeItem(projectName, ModuleType.None, true) {ChildrenCollection = list};
            // The collection holds only the synthetic root, built with ModuleType.None, so every
            // project item in the list appears as a child of it.
            ConsolidateItemsCollection = new ObservableCollection<AnalyzerTreeItem> {tmpAnalyzerTreeItem};

            // On a new instance the event is still null, so only the callback's presence matters;
            // the same delegate is also kept in DelegateReplaceAlternates.
            if(replaceAlternatesFunc != null && EventReplaceAlternates == null)
                EventReplaceAlternates += DelegateReplaceAlternates = replaceAlternatesFunc;
        }

        #endregion

        #region Public Properties

        public BomAnalyzerDeviceVm DevicesViewModel { get; set; }

        public ObservableCollection<AnalyzerTreeItem> ConsolidateItemsCollection { get; }

        public AnalyzerTreeItem SelectedTreeItem
        {
            get { return _selectedTreeItem; }
            set
            {
                // Reselecting the same item returns early, so no change notification and no device
                // refresh happen.
                if (SelectedTreeItem == value) return;
                _selectedTreeItem = value;
                RaisePropertyChanged("SelectedTreeItem");
                // Refresh runs after the notification, so the device view follows every new
                // selection.
                Refresh();
            }
        }

        public IBomReplacementService BomReplacementService { get; set; } 
        
        public ReplaceAlternate DelegateReplaceAlternates { get; set; }


        #endregion

        #region Public method

        public void Refresh()
        {
            // A cleared selection leaves the device view as it was.
            if (SelectedTreeItem == null) return;
            DevicesViewModel.Refresh(SelectedTreeItem.Index,
                                     SelectedTreeItem.ModuleFilter,
                                     SelectedTreeItem.CatalogNumber,
                                     SelectedTreeItem.IsReplaced,
                                     SelectedTreeItem.AlternateSku,
                                     UpdateAlternateDev);
        }

        /***
         * When an alternate part is selected for applying to the entire tree.
         */
        public void UpdateAlternateDev(string sku, bool bStatus)
        {
            // This assumes SelectedTreeItem is set, since its fields are written directly.
            SelectedTreeItem.IsReplaced = bStatus;
            SelectedTreeItem.AlternateSku = sku;

            // The owner receives the same sku and status; without a registered callback only the
            // tree item changes.
            EventReplaceAlternates?.Invoke(sku, bStatus);
        }

        #endregion

        #region IDisposable Support
        public bool Disposed { get; set; }

        protected virtual void Dispose(bool disposing)
        {
            if (Disposed)
                return;

            // Disposed is set before the disposing check, so a second call returns early whichever
            // argument it gets.
            Disposed = true;
            //false => do not handle managed resources. The framework does it  
            if (!disposing)
                return;

            //unregistration
            DelegateReplaceAlternates = EventReplaceAlternates;
            // The event's whole current delegate was copied first, so removing it empties the
            // event.
            if (DelegateReplaceAlternates != null)
                EventReplaceAlternates -= DelegateReplaceAlternates;

            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

    }
}
