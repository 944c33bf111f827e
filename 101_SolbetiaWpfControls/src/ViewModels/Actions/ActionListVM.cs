/*
 * Holds the list of actions a view binds to, plus the visibility flags and callbacks that the
 * actions read back through their container. Add links each action to this list, which is how
 * ActionVM reaches GetPriceStrEvent, GetRecurringPriceStrEvent and the ShowPrice and
 * ShowRecurringPrice switches. SelectedAction forwards each new selection to SelectionChangeEvent.
 */
using System;
using System.Collections.ObjectModel;

namespace Solbetia.WpfControls.ViewModels.Actions
{
    public class ActionListVM : ViewModelBase
    {
        private ObservableCollection<ActionVM> _content = new ObservableCollection<ActionVM>();
        private ActionVM _selectedAction;

        #region Properties

        /// <summary>
        /// Replacing the collection raises a change only for a different instance. Actions put
        /// straight into a new collection have no container, so their price strings stay empty.
        /// </summary>
        public ObservableCollection<ActionVM> ContentList
        {
            get
            {
                return _content;
            }
            set
            {
                if (_content != value)
                {
                    _content = value;
                    RaisePropertyChanged(() => ContentList);
                }
            }
        }
        #endregion

        #region Functions

        public void Clear()
        {
            ContentList.Clear();
        }

        /// <summary>
        /// Null nodes are ignored. The container is set before the node enters the collection, so
        /// the node's price getters already see this list's delegates and flags.
        /// </summary>
        public void Add(ActionVM node)
        {
            if (node != null)
            {
                node._container = this;
                ContentList.Add(node);
            }
        }

        public Func<ActionVM, string> GetPriceStrEvent { get; set; }

        public Func<ActionVM, string> GetRecurringPriceStrEvent { get; set; }

        public Action<ActionVM> SelectionChangeEvent { get; set; }

        #endregion

        #region VisibilityControl

        private bool _ShowCatalogNumber;
        public bool ShowCatalogNumber { get { return _ShowCatalogNumber; } set { if (value != _ShowCatalogNumber) { _ShowCatalogNumber = value; RaisePropertyChanged("ShowCatalogNumber"); } } }
        private bool _ShowPrice;
        public bool ShowPrice { get { return _ShowPrice; } set { if (value != _ShowPrice) { _ShowPrice = value; RaisePropertyChanged("ShowPrice"); } } }
        private bool _ShowRecurringPrice;
        public bool ShowRecurringPrice { get { return _ShowRecurringPrice; } set { if (value != _ShowRecurringPrice) { _ShowRecurringPrice = value; RaisePropertyChanged("ShowRecurringPrice"); } } }
        private bool _ShowPorts;
        public bool ShowPorts { get { return _ShowPorts; } set { if (value != _ShowPorts) { _ShowPorts = value; RaisePropertyChanged("ShowPorts"); } } }

        public ActionVM SelectedAction
        {

            get
            {
                return _selectedAction;
            }

            set
            {
                if (value != _selectedAction)
                {
                    _selectedAction = value;
                    RaisePropertyChanged("SelectedAction");
                    // The callback runs after the change notification and only when the selection
                    // actually changes; setting null passes null to it.
                    SelectionChangeEvent?.Invoke(_selectedAction);
                }
            }
        }

        #endregion
    }
}
