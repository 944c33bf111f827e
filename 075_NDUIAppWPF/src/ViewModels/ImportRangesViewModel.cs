/*
 * Edits a list of range rows, each a start and end string, filled by importing a text file,
 * pasting tabular text, or deleting rows and cells. SelectedRangesType holds one of three
 * ImportRangesType values. Import, paste and row deletion build a new list, replace RangesList
 * wholesale and raise its notification, while cell deletion edits rows in place. Each path then
 * calls CalculateIfHasErros, which sets HasErrors and refreshes CanApply. The static Instance
 * refers to the most recently constructed view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using DevExpress.Mvvm;
using log4net;
using Microsoft.Win32;
using NDUIApp.WPF.Utils;

namespace NDUIApp.WPF.ViewModels
{
    public enum ImportRangesType
    {
        Discovery,
        SnmpCommunicationString,
        ExcludedRangesType,
    }

    public class ImportRangesViewModel : ViewModelBase
    {
        #region Consts

        public static char[] COLUMNS_SEPARATOR_CHARS = { '\t', '-', ' ', ';', ',' };

        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Members

        ImportRangesType _selectedRangesType;
        private bool _hasErrors;

        public static ImportRangesViewModel Instance { get; set; }

        public ObservableCollection<ImportRangeRowData> RangesList { get; set; }

        public DelegateCommand ImportFromFileCommand { get; private set; }
        /// <summary>
        /// The setter raises CanApply too, since CanApply is derived from this flag.
        /// </summary>
        public bool HasErrors
        {
            get => _hasErrors;
            set
            {
                if (_hasErrors != value)
                {
                    _hasErrors = value;
                    RaisePropertyChanged(nameof(HasErrors));
                    RaisePropertyChanged(nameof(CanApply));
                }
            }
        }

        /// <summary>
        /// True only when no error is flagged, at least one row exists and every row is error-free;
        /// an empty or null list can never be applied.
        /// </summary>
        public bool CanApply => !HasErrors && RangesList != null && RangesList.Any() && RangesList.All(cur => !cur.HasErrors);

        public ImportRangesType SelectedRangesType
        {
            get => _selectedRangesType;
            set
            {
                if (_selectedRangesType != value)
                {
                    _selectedRangesType = value;
                    RaisePropertiesChanged(nameof(SelectedRangesType));
                }
            }
        }
        #endregion

        #region C'Tor

        public ImportRangesViewModel()
        {
            Instance = this;

            RangesList = new ObservableCollection<ImportRangeRowData>();
            RangesList.CollectionChanged += RangesListOnCollectionChanged;

            ImportFromFileCommand = new DelegateCommand(OnImportFromFileCommand);
        }

        /// <summary>
        /// Only removals trigger a recompute; adds and replacements are handled by the methods that
        /// make them.
        /// </summary>
        private void RangesListOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                CalculateIfHasErros(false);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the chosen file and appends its rows after the existing ones. Cancelling the
        /// dialog (a false or null result) does nothing, and the folder is saved to LocalAppSetting
        /// only after the file has been read. An exception before the swap is logged and leaves
        /// RangesList as it was.
        /// </summary>
        private void OnImportFromFileCommand()
        {
            try
            {
                var openFileDlg = new OpenFileDialog
                {
                    Filter = "Text files (*.txt, *.csv)|*.txt;*.csv|All files (*.*)|*.*",
                    Title = "Select file",
                    CheckFileExists = true,
                    InitialDirectory = LocalAppSetting.InitalRangeDirectory
                };
                bool? result = openFileDlg.ShowDialog();
                if (result.HasValue && result.Value)
                {
                    string[] allLines = System.IO.File.ReadAllLines(openFileDlg.FileName);

                    LocalAppSetting.InitalRangeDirectory = System.IO.Path.GetDirectoryName(openFileDlg.FileName);

                    var rangesList = GetRangesList(allLines);

                    // The handler is detached from the outgoing collection and attached to the new
                    // one, so removals on the bound list keep recomputing errors.
                    RangesList.CollectionChanged -= RangesListOnCollectionChanged;

                    RangesList = new ObservableCollection<ImportRangeRowData>(rangesList);
                    RaisePropertyChanged(nameof(RangesList));

                    RangesList.CollectionChanged += RangesListOnCollectionChanged;

                    CalculateIfHasErros(false);
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("<Exception = {0}>", e);
            }
        }

        /// <summary>
        /// Starts from a copy of the current rows, so imported lines are appended. A line with no
        /// cells is skipped. The first cell is the start and the second, if any, the end, with
        /// further cells ignored: 'a,b,c' gives start 'a' and end 'b', and 'a' alone gives a null
        /// end. A line that throws is logged and skipped.
        /// </summary>
        private List<ImportRangeRowData> GetRangesList(string[] allLines)
        {
            List<ImportRangeRowData> rangesList = new List<ImportRangeRowData>(RangesList);

            foreach (var line in allLines)
            {
                try
                {
                    var split = line.Split(COLUMNS_SEPARATOR_CHARS, StringSplitOptions.RemoveEmptyEntries);
                    if (split.Length >= 1)
                    {
                        var rangeStart = split[0].Trim();
                        var rangeEnd = (split.Length >= 2 ? split[1].Trim() : null);

                        rangesList.Add(new ImportRangeRowData(rangeStart, rangeEnd));
                    }
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Exception while trying to add line to ranges list. <Line = {0}> <Exception = {1}>", line, e);
                }
            }

            return rangesList;
        }

        /// <summary>
        /// A true argument forces HasErrors on; otherwise it reflects whether any row has errors.
        /// CanApply is raised unconditionally because the row count can change while HasErrors
        /// stays the same, which the HasErrors setter would not report.
        /// </summary>
        public void CalculateIfHasErros(bool error)
        {
            HasErrors = error || RangesList.Any(item => item.HasErrors);
            RaisePropertyChanged(nameof(CanApply));
        }
        #endregion

        #region Handling Selection
        /// <summary>
        /// Null or empty input returns at once. Otherwise the list is rebuilt without the given
        /// rows, in order, and the handler is moved to the new collection before errors are
        /// recomputed.
        /// </summary>
        public void DeleteMultipleRanges(List<ImportRangeRowData> rangesToDelete)
        {
            try
            {
                if (rangesToDelete == null || !rangesToDelete.Any())
                {
                    return;
                }

                RangesList.CollectionChanged -= RangesListOnCollectionChanged;

                var rangesList = new List<ImportRangeRowData>(RangesList);

                rangesList.RemoveAll(item => rangesToDelete.Contains(item));

                RangesList = new ObservableCollection<ImportRangeRowData>(rangesList);
                RaisePropertyChanged(nameof(RangesList));

                RangesList.CollectionChanged += RangesListOnCollectionChanged;

                CalculateIfHasErros(false);


            }
            catch (Exception e)
            {
                _log.ErrorFormat("<Exception = {0}>", e);
            }
        }

        /// <summary>
        /// Pastes rows starting at firstRow into column columnStartIndex (0 is start, 1 is end).
        /// Rows from firstRow on are overwritten in place, and once past the end new rows are
        /// appended; with three rows and firstRow at index 1, four pasted rows overwrite rows 1 and
        /// 2 and append two. Lines with no cells are dropped first.
        /// </summary>
        public void PasteMultipleRanges(string[] rows, ImportRangeRowData firstRow, int columnStartIndex)
        {
            if (rows == null || rows.Length == 0)
            {
                return;
            }

            try
            {
                // Widest pasted row, at least 1; used below to decide whether a one-cell row
                // clears its end column.
                var maxColumnsCount = 1;
                var allRowsItems = new List<List<string>>();
                foreach (var row in rows)
                {
                    var cells = row.Split(COLUMNS_SEPARATOR_CHARS, StringSplitOptions.RemoveEmptyEntries);
                    if (cells.Length != 0)
                    {
                        if (cells.Length > maxColumnsCount)
                        {
                            maxColumnsCount = cells.Length;
                        }

                        allRowsItems.Add(cells.ToList());
                    }
                }

                RangesList.CollectionChanged -= RangesListOnCollectionChanged;

                var newRangeList = new List<ImportRangeRowData>(RangesList);

                // A null firstRow appends after the last row; a row not in the list also appends
                // after the last row.
                int curItem = firstRow != null ? newRangeList.IndexOf(firstRow) : newRangeList.Count;
                if (curItem == -1)
                {
                    curItem = newRangeList.Count;
                }

                foreach (var rowItems in allRowsItems)
                {
                    // Past the end of the list, each pasted row is appended as new.
                    var isNew = curItem == -1 || !(curItem < newRangeList.Count);
                    var row = isNew ? new ImportRangeRowData() : newRangeList[curItem];
                    // At column 0 a row with two or more cells sets start and end. A one-cell row
                    // clears its end only when another pasted row had two or more cells, so
                    // pasting 'x y' and 'z' empties z's end, while pasting just 'z' keeps its old
                    // end.
                    if (columnStartIndex == 0)
                    {
                        row.RangeStart = rowItems[0];
                        if (rowItems.Count >= 2)
                        {
                            row.RangeEnd = rowItems[1];
                        }
                        else if (maxColumnsCount > 1)
                        {
                            row.RangeEnd = string.Empty;
                        }
                    }
                    else if (columnStartIndex == 1)
                    {
                        row.RangeEnd = rowItems[0];
                    }

                    if (isNew)
                    {
                        newRangeList.Add(row);
                    }
                    curItem++;
                }

                RangesList = new ObservableCollection<ImportRangeRowData>(newRangeList);
                RaisePropertyChanged(nameof(RangesList));

                CalculateIfHasErros(false);

            }
            catch (Exception e)
            {
                _log.ErrorFormat("<Exception = {0}>", e);
            }
        }

        /// <summary>
        /// Clears single cells to empty strings, where column 0 is the start, 1 the end, and other
        /// indices are ignored. Rows stay in the list and are edited in place before errors are
        /// recomputed. A null map throws, and that is caught and logged.
        /// </summary>
        public void DeleteMultipleRangesFields(Dictionary<ImportRangeRowData, List<int>> cellsToDelete)
        {
            try
            {
                foreach (var cellDeleteInfo in cellsToDelete)
                {
                    var range = cellDeleteInfo.Key;
                    foreach (var columnIndex in cellDeleteInfo.Value)
                    {
                        if (columnIndex == 0)
                        {
                            range.RangeStart = "";
                        }
                        else if (columnIndex == 1)
                        {
                            range.RangeEnd = "";
                        }
                    }
                }

                CalculateIfHasErros(false);

            }
            catch (Exception e)
            {
                _log.ErrorFormat("<Exception = {0}>", e);
            }
        }
        #endregion

    }
}
