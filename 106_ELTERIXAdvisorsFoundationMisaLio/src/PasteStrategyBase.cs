/*
 * Holds the shared state and checks for grid paste strategies. Initialize binds a strategy to its
 * grid, and it must run before Paste or any validator, because all of them read _ownerGrid. Each
 * failing validator clears _insertValueAfterSuccess, sets _hasError and appends a message to
 * _errorsList. The subclass's Paste reads those flags to decide whether to write.
 * ArrangeErrorListForDisplay turns the collected messages into one numbered warning text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Windows;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace ELTERIX.Advisors.Foundation.MisaLio
{
    public abstract class PasteStrategyBase : DependencyObject
    {
        protected bool _insertValueAfterSuccess = true;
        protected bool _firstLoopNoValues = true;
        protected int _iterationNumber;
        protected bool _hasError;
        protected List<string> _errorsList = new List<string>();

        private readonly string ErrorHeader = "The information cannot be pasted because of the following issues:\n\n";
        private readonly string ErrorSize = "The Copy area and the Paste area are not the same size and shape.";

        /// <summary>
        /// Visible index and handle of the current target row, which the subclass advances once per
        /// clipboard row.
        /// </summary>
        protected int _visibleIndex;
        protected int _rowHandle;
        protected ELTERIXExtendedDataGrid _ownerGrid;
        /// <summary>
        /// Format strings whose {0} receives the column's header caption.
        /// </summary>
        protected const string ErrorDisabled = "{0} is disabled.";
        protected const string ErrorType = "{0} is not in the same type as the pasted data.";
        protected const string ErrorItem = "{0} does not contain the pasted item as it's item source.";

        public abstract void Paste(GridViewBase gridViewBase, int startColumnIndex, string[] clipboardRows, int gridColumnsCount);

        /// <summary>
        /// Does nothing by default. Subclasses override it to report the collected errors.
        /// </summary>
        public virtual void ThrowWarningMessages()
        {
            
        }

        public string ArrangeErrorListForDisplay()
        {
            // Duplicates are dropped: a disabled column "Name" hit by three rows gives the single
            // line "1. Name is disabled.".
            var uniqueErrorsList = _errorsList.Select(d => d).Distinct();
            var listString = string.Empty;
            var count = 1;

            foreach (var item in uniqueErrorsList)
            {
                // Numbering starts at 1. An empty list yields only the header.
                listString += string.Format("{0}. {1}\n", count.ToString(), item.ToString());
                count++;
            }

            return string.Format("{0}{1}", ErrorHeader, listString);
        }

        internal void Initialize(ELTERIXExtendedDataGrid grid)
        {
            _ownerGrid = grid;
        }

        public bool ValidateComboBoxData(GridViewBase gridView, int startColumnIndex, string[] clipboardCells, int i)
        {
            var isValid = true;

            ComboBoxEditSettings cbxType = _ownerGrid.Columns[startColumnIndex + i].ActualEditSettings as ComboBoxEditSettings;
            if (cbxType != null)
            {
                var itemSourceHashtable = new Hashtable();
                // A missing ItemsSource is treated as empty, so every pasted value fails the
                // check.
                var itemSource = cbxType.ItemsSource as IEnumerable ?? Enumerable.Empty<object>();
                foreach (var item in itemSource)
                {
                    // Guarded because Hashtable.Add throws on a key that is already present.
                    if (!itemSourceHashtable.ContainsKey(item))
                    {
                        itemSourceHashtable.Add(item, 1);
                    }
                }

                // Matching uses the raw clipboard string, compared with Equals. A non-string item
                // such as the integer 5 never matches the text "5", and string matches are
                // case-sensitive.
                if (!itemSourceHashtable.ContainsKey(clipboardCells[i]))
                {
                    _insertValueAfterSuccess = false;
                    isValid = false;
                    _errorsList.Add(string.Format(ErrorItem, gridView.Grid.Columns[startColumnIndex + i].HeaderCaption));
                    _hasError = true;
                }
                return isValid;
            }
            return isValid;
        }

        public bool ValidateCheckboxData(GridViewBase gridView, int startColumnIndex, string[] clipboardCells, int i)
        {
            var isValid = true;
            // Only checkbox columns are checked. Every other column passes.
            var types = _ownerGrid.Columns[startColumnIndex + i].ActualEditSettings as CheckEditSettings;
            if (types != null)
            {
                var boolValue = false;
                // bool.TryParse accepts "true" or "false" in any letter case, but values such as
                // "1" or "yes" fail.
                if (!bool.TryParse(clipboardCells[i], out boolValue))
                {
                    _insertValueAfterSuccess = false;
                    isValid = false;
                    _errorsList.Add(string.Format(ErrorType, gridView.Grid.Columns[startColumnIndex + i].HeaderCaption));
                    _hasError = true;
                }
            }

            return isValid;
        }

        public bool ValidateSizeData(int startColumnIndex, string[] clipboardCells, int gridColCount)
        {
            var isTrueSizeData = true;
            // Fails when the row has more cells than the start column plus gridColCount. For
            // example, with start 2 and count 3, six cells fail and five pass.
            if (clipboardCells.Length > startColumnIndex + gridColCount)
            {
                _insertValueAfterSuccess = false;
                isTrueSizeData = false;
                _errorsList.Add(ErrorSize);
                _hasError = true;
            }

            return isTrueSizeData;
        }
    }
}
