/*
 * Holds a list of editable attributes and the hooks its items use when a value changes. Add sets
 * each item's Container. Through it, AttributeVM calls ModifyAttributeEvent to approve a new value
 * and ShowErrorEvent to report a rejection. IsRO makes the text of every item in the list
 * read-only.
 */
using System;
using System.Collections.ObjectModel;

namespace Solbetia.WpfControls.ViewModels.Attributes
{
    public class AttributeListVM : ViewModelBase
    {
        private ObservableCollection<AttributeVM> _content = new ObservableCollection<AttributeVM>();
        private AttributeVM _selectedItem;

        public ObservableCollection<AttributeVM> ContentList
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

        public AttributeVM SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                if (value != _selectedItem)
                {
                    _selectedItem = value;
                    RaisePropertyChanged(() => SelectedItem);
                }
            }
        }

        public void Clear()
        {
            ContentList.Clear();
            // Clearing also drops the selection, so it does not point at a removed item.
            SelectedItem = null;
        }

        public void Add(AttributeVM node)
        {
            if (node != null)
            {
                node.Container = this;
                ContentList.Add(node);
            }
        }

        public bool IsRO { get; set; }

        public Func<AttributeVM, string, UpdateAttributeStatus> ModifyAttributeEvent;

        public Action<string> ShowErrorEvent;

        public IntPtr ParentNativeWindow;

        /// <summary>
        /// Result of ModifyAttributeEvent: Status accepts the edit, NewValue is what gets stored
        /// and may differ from the requested value, and ErrorMessage is shown only on rejection.
        /// </summary>
        public class UpdateAttributeStatus
        {
            public string NewValue { get; set; }

            public string ErrorMessage { get; set; }

            public bool Status { get; set; }
        }
    }
}
