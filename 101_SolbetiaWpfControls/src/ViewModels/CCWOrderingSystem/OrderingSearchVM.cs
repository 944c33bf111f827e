/*
 * Backs a search dialog that lists CcwData records for a modification date the user picks. The
 * constructor takes a map from date labels to integer keys, offers the labels for selection and
 * preselects the first one. SearchCommand looks up the key for the selected label and passes it to
 * the caller-supplied search delegate, and the records it returns replace the bound list. Import
 * and Cancel only set Cancelled, which starts as true, so the code that shows the dialog reads it
 * afterwards to learn how the dialog ended.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Model.CCWOrderingSystem;

namespace Solbetia.WpfControls.ViewModels.CCWOrderingSystem
{
    /// <summary>
    /// Exposes commands and bindable state for the search dialog; Dispose detaches the search
    /// delegate from EventSearch.
    /// </summary>
    public class OrderingSearchVm : ViewModelBase, IDisposable
    {
        protected event DelegateSearchEvent EventSearch;
        public DelegateSearchEvent DelegateSearchEvent { get; protected set; }

        private IEnumerable<string> _modifiedDateList;
        private ObservableCollection<CcwData> _ccwDataList;
        private ICommand _searchCommand;
        private ICommand _clearCommand;
        private ICommand _importCommand;
        private ICommand _cancelCommand;
        private string _modifiedDateSelected;
        private CcwData _ccwDataSelected;
        private string _ccwDataId;

        private bool _ToMergeDiscount;
        private bool _SupportMergeDiscount;
        /// <summary>
        /// With an empty modifiedDateList, ModifiedDateList, ModifiedDateSelected and DateListMap
        /// all stay null, and every search then returns early.
        /// </summary>
        public OrderingSearchVm(ImportDataType dataType, Dictionary<string, int> modifiedDateList, DelegateSearchEvent searchFuncEvent, bool supportMergeDiscount)
        {
            DataType = dataType;
            _SupportMergeDiscount = supportMergeDiscount;

            var dates = modifiedDateList.Keys;

            if (dates.Any())
            {
                ModifiedDateList = dates;
                ModifiedDateSelected = dates.First();
                DateListMap = modifiedDateList;
            }

            Cancelled = true;
            // The same delegate is stored in DelegateSearchEvent and subscribed to EventSearch, so
            // Dispose can later remove it by that reference.
            EventSearch += DelegateSearchEvent = searchFuncEvent;
        }

        public bool Cancelled { get; protected set; }

        public ImportDataType DataType { get; set; }

        public IEnumerable<string> ModifiedDateList
        {
            get
            {
                return _modifiedDateList;
            }
            set
            {
                _modifiedDateList = value;
                RaisePropertyChanged(()=>ModifiedDateList);
            }
        }

        public string ModifiedDateSelected
        {
            get
            {
                return _modifiedDateSelected;
            }
            set
            {
                _modifiedDateSelected = value;
                RaisePropertyChanged(()=>ModifiedDateSelected);
            }
        }

        public ObservableCollection<CcwData> CcwDataList
        {
            get
            {
                return _ccwDataList;
            }
            set
            {
                _ccwDataList = value;
                RaisePropertyChanged(()=>CcwDataList);
            }
        }

        public CcwData CcwDataSelected
        {
            get
            {
                return _ccwDataSelected;
            }
            set
            {
                _ccwDataSelected = value;
                // Keeps CcwDataId in step with the selection, and sets it to null when the
                // selection is cleared.
                CcwDataId = value?.Id;
                RaisePropertyChanged(()=>CcwDataSelected);
            }
        }

        public string CcwDataId
        {
            get
            {
                return _ccwDataId;
            }
            set
            {
                _ccwDataId = value;
                RaisePropertyChanged(()=>CcwDataId);
            }
        }

        public bool ToMergeDiscount
        {
            get
            {
                return _ToMergeDiscount;
            }
            set
            {
                _ToMergeDiscount = value;
                RaisePropertyChanged(()=>ToMergeDiscount);
            }
        }

        public bool SupportMergeDiscount
        {
            get
            {
                return _SupportMergeDiscount;
            }
        }


        /// <summary>
        /// Maps each date label to the integer key that is sent to the search delegate; it is null
        /// when the constructor received no dates.
        /// </summary>
        protected Dictionary<string,int> DateListMap { get; set; }

        #region Command

        public ICommand SearchCommand
        {
            get
            {
                // The command is created on first access and cached, so bindings always get the
                // same instance.
                return _searchCommand ?? (_searchCommand = new RelayCommand(param=>SearchCommandExecute()));
            }
        }

        protected virtual void SearchCommandExecute()
        {
            // Returns without searching when no dates were supplied or the selected label is not
            // in the map.
            if (DateListMap == null || !DateListMap.ContainsKey(ModifiedDateSelected))
                return;
            var result = DelegateSearchEvent(DateListMap[ModifiedDateSelected]);
            // A null result leaves the current list unchanged; any other result replaces the
            // collection, so the new list raises a CcwDataList change.
            if (result != null)
                CcwDataList = new ObservableCollection<CcwData>(result);
        }

        public ICommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(param => ClearCommandExecute()));
            }
        }

        protected virtual void ClearCommandExecute()
        {
            // Empties the existing collection in place, and does nothing if no search has filled
            // it yet.
            CcwDataList?.Clear();
        }


        public ICommand ImportCommand
        {
            get
            {
                return _importCommand ?? (_importCommand = new RelayCommand(param => ImportCommandExecute()));
            }
        }

        protected virtual void ImportCommandExecute()
        {
            Cancelled = false;
        }
        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(param => CancelCommandExecute()));
            }
        }

        protected virtual void CancelCommandExecute()
        {
            Cancelled = true;
        }

        #endregion

        #region Disposable

        public bool Disposed { get; set; }

        /// <summary>
        /// Disposed is set before the disposing check, so any second call returns at once,
        /// including a call made with disposing false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (Disposed) return;

            Disposed = true;
            if (!disposing) return;

            if (EventSearch != null && DelegateSearchEvent != null)
                EventSearch -= DelegateSearchEvent;

            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
}
