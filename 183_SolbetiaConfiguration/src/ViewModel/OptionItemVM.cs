/*
 * Holds one node of the options tree for binding. Each node has a label, optional child nodes, the
 * type of page to create for it and, once that page exists, the page's view model, plus expansion
 * and selection flags. Name, Children, IsExpanded and IsSelected raise change notifications only
 * when the value actually changes.
 */
using System;
using System.Collections.ObjectModel;

namespace Solbetia.Configuration.ViewModel
{
    public class OptionItemVM : ViewModelBase
    {
        private string _name;
        private ObservableCollection<OptionItemVM> _children;
        private OptionControlBaseViewModel _contentVM;
        private bool _isExpanded;
        private bool _isSelected;

        public OptionItemVM(string name, 
            Type contentType = null, ObservableCollection<OptionItemVM> children = null)
        {
            Name = name;
            ContentType = contentType;
            Children = children;
        }

        public ObservableCollection<OptionItemVM> Children
        {
            get { return _children; }
            set
            {
                // Children are compared by reference, so assigning the same collection again
                // raises nothing even if its contents differ.
                if (!ReferenceEquals(_children, value))
                {
                    _children = value;
                    RaisePropertyChanged(() => Children);
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public OptionControlBaseViewModel ContentVM
        {
            get { return _contentVM; }
            // Moves the Loaded handler from the old page to the new one, so only the current page
            // can trigger OnContentLoaded. This setter itself raises no notification.
            set
            {
                if (_contentVM != null)
                {
                    _contentVM.Loaded -= OnContentLoaded;
                }

                _contentVM = value;

                if (_contentVM != null)
                {
                    _contentVM.Loaded += OnContentLoaded;
                }
            }
        }

        /// <summary>
        /// Clearing and then reassigning the same page runs the setter twice. That removes and
        /// re-adds the Loaded handler, leaving exactly one subscription, before bindings are told
        /// to reread ContentVM.
        /// </summary>
        private void OnContentLoaded(object sender, EventArgs e)
        {
            var tmp = this.ContentVM;
            this.ContentVM = null;
            this.ContentVM = tmp;

            RaisePropertyChanged(() => ContentVM);
        }

        /// <summary>
        /// Read by MainWindowVm, which creates ContentVM from this type on first selection when
        /// ContentVM is null.
        /// </summary>
        public Type ContentType { get; set; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    RaisePropertyChanged(() => IsExpanded);
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }
    }
}
