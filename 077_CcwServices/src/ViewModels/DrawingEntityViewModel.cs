using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DxAPI;
using ElterixAPI;

namespace CcwServices.ViewModels
{
    /// <summary>
    /// Drawing view Model
    /// </summary>
    public class DrawingEntityViewModel : ViewModelBase
    {
        /// <summary>
        ///  drawing child drawings
        /// </summary>
        private ObservableCollection<DrawingEntityViewModel> _children;
        /// <summary>
        /// drawing name
        /// </summary>
        string _name;
        /// <summary>
        /// fullName of the drawing
        /// </summary>
        string _fullName;
        /// <summary>
        /// Indicates the drawing is expanded or not in the tree-view
        /// </summary>
        private bool _isExpanded = true;
        /// <summary>
        /// ID OF THE DRAWING
        /// </summary>
        string _id;
        /// <summary>
        /// project name
        /// </summary>
        string _projectName;

        /// <summary>
        /// Indicates the drawing is checked in the tree-view
        /// </summary>
        private bool _isChecked;
        /// <summary>
        /// Indicates the entity is selected in the tree-view
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Raised whenever IsChecked changes. It is invoked without a null check, so a handler must
        /// be attached before IsChecked is set.
        /// </summary>
        public event EventHandler UpdateDevices;
        /// <summary>
        /// default constructor
        /// </summary>
        public DrawingEntityViewModel()
        {
            //EmptyMethod
        }

        /// <summary>
        /// Parameterized costructor
        /// </summary>
        /// <param name="drawing"></param>
        public DrawingEntityViewModel(Drawing drawing)
        {
            // Builds the whole sub-tree at once, recursing through GetSubDrawings(false) for every
            // level.
            _fullName = drawing.FullName;
            _name = drawing.GetName();
            _id = drawing.LookupKey;
            _children = new ObservableCollection<DrawingEntityViewModel>();
            Collection subDrawings = drawing.GetSubDrawings(false);
            // A drawing with no sub-drawings keeps an empty, non-null ChildrenCollection, so
            // propagating a check to its children still works.
            if (subDrawings == null || subDrawings.GetCount() == 0)
                return;
            foreach(Drawing subDrawing in subDrawings)
            {
                DrawingEntityViewModel item = new DrawingEntityViewModel(subDrawing);
                // Forwarding each child's event means one handler on the root hears check changes
                // from any depth.
                item.UpdateDevices += item_UpdateDevices;
                ChildrenCollection.Add(item);
            }
        }

        void item_UpdateDevices(object sender, EventArgs e)
        {
            // The sender is passed on unchanged, so the listener receives the drawing whose check
            // actually changed, not this parent.
            UpdateDevices(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Children list of the drawing
        /// </summary>
        public ObservableCollection<DrawingEntityViewModel> ChildrenCollection 
        {
            get
            {
                return _children;
            }            
            set 
            {
                // Compares by reference. Assigning the same collection again raises nothing.
                if (ChildrenCollection != value)
                {
                    _children = value;
                    RaisePropertyChanged(() => ChildrenCollection);
                }
            }
        }

        /// <summary>
        /// FullName of the drawing
        /// </summary>
        public string FullName
        {
            get
            {
                return _fullName;
            }
            set
            {
                if (_fullName != value)
                {
                    _fullName = value;
                    RaisePropertyChanged(() => FullName);
                }
            }
        }


        /// <summary>
        /// Name of the drawing
        /// </summary>
        public string Name 
        {
            get
            {
                return _name;
            }
            set 
            {
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        /// <summary>
        /// A null or empty search text matches nothing. The match is a case-insensitive substring,
        /// so "pump" matches "Main PUMP Room".
        /// </summary>
        public Boolean NameContainsText(String text)
        {
           if (string.IsNullOrEmpty(text)|| string.IsNullOrEmpty(Name))
               return false;
           return Name.IndexOf(text, StringComparison.InvariantCultureIgnoreCase) > -1;
        }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                SetIsChecked(value);
            }
        }

        /// <summary>
        /// Children are updated before this node notifies. Each child that changes raises its own
        /// UpdateDevices, which is forwarded up the tree. Checking a node with two unchecked
        /// children therefore raises three events at the root. Children already in the new state
        /// raise nothing. On an instance from the default constructor, ChildrenCollection must be
        /// assigned before this runs.
        /// </summary>
        private void SetIsChecked(bool value)
        {
            if (_isChecked != value)
            {
                _isChecked = value;
                // propagate checked state to child entities
                ChildrenCollection.ToList().ForEach(c => c.SetIsChecked(_isChecked));
                // notify binding of the change
                RaisePropertyChanged(() => IsChecked);
                // notify listeners that the devices need updating
                UpdateDevices(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// if selected entity
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }

        /// <summary>
        /// true if row is expanded
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    RaisePropertyChanged(() => IsExpanded);
                }
            }
        }


        /// <summary>
        /// ID of the drawing
        /// </summary>
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    RaisePropertyChanged(() => ID);
                }
            }
        }

    }

    public class sampleDataDrawingEntityViewModel: List<DrawingEntityViewModel>
    {
        public sampleDataDrawingEntityViewModel()
        {
           
        }
    }
}
