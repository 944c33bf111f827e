/*
 * A WPF user control that copies strings from a source list into an ordered target list, and lets
 * the user remove and reorder target entries. The two lists and the two current selections are
 * dependency properties, so a host binds its own collections, and the Add, Remove, Up and Down
 * handlers edit TargetList in place. The selection handlers copy each list control's selection
 * into SourceSelectedItems or TargetSelectedItems and clear the other side when non-empty.
 * Assigning either selection fires a change callback that raises PropertyChanged for the
 * Is...Enabled flags the buttons read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;

namespace Solbetia.Configuration.CustomControls
{
    /// <summary>
    /// Interaction logic for SelectFromList.xaml
    /// </summary>
    public partial class SelectFromList : UserControl, INotifyPropertyChanged
    {
        public static readonly DependencyProperty SourceListProperty = DependencyProperty.Register("SourceList", typeof(ObservableCollection<string>), typeof(SelectFromList));
        public static readonly DependencyProperty SourceLabelProperty = DependencyProperty.Register("SourceLabel", typeof(string), typeof(SelectFromList), new UIPropertyMetadata("Source"));
        public static readonly DependencyProperty TargetLabelProperty = DependencyProperty.Register("TargetLabel", typeof(string), typeof(SelectFromList), new UIPropertyMetadata("Target"));
        public static readonly DependencyProperty TargetListProperty = DependencyProperty.Register("TargetList", typeof(ObservableCollection<string>), typeof(SelectFromList));

        /// <summary>
        /// Both selection properties have a change callback, so assigning a different value from
        /// code, null included, is what refreshes the enable flags.
        /// </summary>
        public static readonly DependencyProperty SourceSelectedItemsProperty = DependencyProperty.Register("SourceSelectedItems", typeof(ObservableCollection<string>), typeof(SelectFromList), new PropertyMetadata(null, OnSelectedItemsFromSourceChangedCallBack));
        public static readonly DependencyProperty TargetSelectedItemsProperty = DependencyProperty.Register("TargetSelectedItems", typeof(ObservableCollection<string>), typeof(SelectFromList), new PropertyMetadata(null, OnSelectedItemsFromTargetChangedCallBack));

        public static readonly DependencyProperty SourceListCtrlMouseDoubleClickProperty = DependencyProperty.Register("SourceListCtrlMouseDoubleClick", typeof(ICommand), typeof(SelectFromList), new UIPropertyMetadata(null));
        public static readonly DependencyProperty TargetListCtrlMouseDoubleClickProperty = DependencyProperty.Register("TargetListCtrlMouseDoubleClick", typeof(ICommand), typeof(SelectFromList), new UIPropertyMetadata(null));

        public ObservableCollection<string> SourceList
        {
            get { return (ObservableCollection<string>)GetValue(SourceListProperty); }
            set { SetValue(SourceListProperty, value); }
        }

        public string SourceLabel
        {
            get { return (string)GetValue(SourceLabelProperty); }
            set { SetValue(SourceLabelProperty, value); }
        }

        public string TargetLabel
        {
            get { return (string)GetValue(TargetLabelProperty); }
            set { SetValue(TargetLabelProperty, value); }
        }

        public ObservableCollection<string> TargetList
        {
            get { return (ObservableCollection<string>)GetValue(TargetListProperty); }
            set { SetValue(TargetListProperty, value); }
        }

        public ObservableCollection<string> SourceSelectedItems
        {
            get { return (ObservableCollection<string>)GetValue(SourceSelectedItemsProperty); }
            set { SetValue(SourceSelectedItemsProperty, value); }
        }

        public ObservableCollection<string> TargetSelectedItems
        {
            get { return (ObservableCollection<string>)GetValue(TargetSelectedItemsProperty); }
            set { SetValue(TargetSelectedItemsProperty, value); }
        }

        public ICommand SourceListCtrlMouseDoubleClick
        {
            get { return (ICommand)GetValue(SourceListCtrlMouseDoubleClickProperty); }
            set { SetValue(SourceListCtrlMouseDoubleClickProperty, value); }
        }

        public ICommand TargetListCtrlMouseDoubleClick
        {
            get { return (ICommand)GetValue(TargetListCtrlMouseDoubleClickProperty); }
            set { SetValue(TargetListCtrlMouseDoubleClickProperty, value); }
        }

        /// <summary>
        /// This checks only for null. The selection handler assigns an empty collection when
        /// nothing is selected, so the flag stays true in that case.
        /// </summary>
        public bool IsRemoveEnabled
        {
            get { return TargetSelectedItems != null; }
        }

        public bool IsAddEnabled
        {
            get { return SourceSelectedItems != null; }
        }

        /// <summary>
        /// False when the topmost selected entry is already first in TargetList, which keeps
        /// UpButton_Click from moving an item to index -1. TargetList_SelectionChanged keeps
        /// TargetSelectedItems in list order, so its first element is the topmost selection.
        /// </summary>
        public bool IsUpEnabled
        {
            get
            {
                return TargetList != null &&
                       TargetSelectedItems != null &&
                       TargetList.FirstOrDefault() != TargetSelectedItems.FirstOrDefault();
            }
        }

        /// <summary>
        /// The mirror of IsUpEnabled: false when the lowest selected entry is already last, which
        /// keeps DownButton_Click from moving past the end.
        /// </summary>
        public bool IsDownEnabled
        {
            get
            {
                return TargetList != null &&
                       TargetSelectedItems != null &&
                       TargetList.LastOrDefault() != TargetSelectedItems.LastOrDefault();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public SelectFromList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Takes the property name from the lambda body, so callers must pass a plain property
        /// access such as () =&gt; IsUpEnabled; any other expression shape throws at the cast.
        /// </summary>
        private void RaisePropertyChanged<T>(System.Linq.Expressions.Expression<System.Func<T>> propertyExpression)
        {
            var memberExpression = (System.Linq.Expressions.MemberExpression)propertyExpression.Body;
            if (PropertyChanged != null && memberExpression != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(memberExpression.Member.Name));
            }
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            if (SourceSelectedItems != null && SourceSelectedItems.Count > 0)
            {
               // diff counts only the selected items not yet in TargetList, and the list is capped
               // at 30. For example, 28 entries plus a selection of four, one of them already
               // present, gives diff 3 and a total of 31; the message then asks the user to drop 1
               // item, and nothing is added.
               int diff = SourceSelectedItems.Except(TargetList).Count();
                if (TargetList.Count + diff > 30)
                {
                    int removeCount = (TargetList.Count + diff) - 30;
                    string msg = "No more than 30 protocols may be added to the Protocol palette." + Environment.NewLine
                                  + "To add additional protocols, you must remove " + removeCount.ToString()
                                  + " or more items from your current selection in the All Protocols list and then add to the palette.";
                   MessageBox.Show(msg, "Solbetia DesignXpert Message", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                else
                {
                    foreach (string item in SourceSelectedItems)
                    {
                        if (!TargetList.Contains(item))
                        {
                            TargetList.Add(item);
                        }
                    }
                    // The first selected source item becomes the only target selection, and the
                    // source selection is cleared; through the callbacks this moves the enabled
                    // buttons over to the target side.
                    TargetSelectedItems = new ObservableCollection<string> { SourceSelectedItems[0] };
                    TargetListCtrl.SelectedIndex = TargetList.IndexOf(TargetSelectedItems[0]);
                    SourceSelectedItems = null;
                    SourceListCtrl.SelectedIndex = -1;
                }
            }
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (TargetSelectedItems != null)
            {
                // newSelectedIndex ends at the old position of the last removed item, so the
                // selection moves to the entry that slid into its place: removing C from [A,B,C,D]
                // gives index 2 and selects D in [A,B,D].
                int newSelectedIndex = 1;
                // Items are removed only if at least one entry would remain; otherwise the list is
                // left as it is and the warning is shown.
                if ((TargetList.Count - TargetSelectedItems.Count) > 0)
                {
                    
                    foreach (string item in TargetSelectedItems)
                    {
                        newSelectedIndex = TargetList.IndexOf(item);
                        TargetList.Remove(item);
                    }
                }
                else
                {
                    MessageBox.Show("Note that at least one entry must remain in the " + TargetLabel + " list."
                                    , "Edit " + TargetLabel, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                // Clamps the index to the last entry. Removing D from [A,B,C,D] gives index 3,
                // which becomes 2 and selects C. When nothing was removed, the starting value 1 is
                // used, or 0 for a one-entry list.
                if (TargetList.Count <= newSelectedIndex)
                {
                    newSelectedIndex = TargetList.Count - 1;
                }
                var selectedValues = new List<string>();
                selectedValues.Add(TargetList.ElementAt(newSelectedIndex));
                TargetSelectedItems = new ObservableCollection<string>(selectedValues);
                TargetListCtrl.SelectedIndex = TargetList.IndexOf(selectedValues[0]);
                SourceSelectedItems = null;
                SourceListCtrl.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Moves each selected item up one place in the order of TargetSelectedItems. That order
        /// follows the list, so adjacent selected items move as a block.
        /// </summary>
        private void UpButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (string item in TargetSelectedItems)
            {
                int iSelectedItemIndex = TargetList.IndexOf(item);
                int iNewItemIndex = iSelectedItemIndex - 1;
                TargetList.Move(iSelectedItemIndex, iNewItemIndex);
            }

            // Moving items leaves the selection collection as it is, so no callback fires, and the
            // flags are refreshed here by hand.
            RaisePropertyChanged(() => IsUpEnabled);
            RaisePropertyChanged(() => IsDownEnabled);
        }

        private void DownButton_Click(object sender, RoutedEventArgs e)
        {
            // Sorts the selection bottom-first. For [A,B,C,D] with B and C selected, C moves to 3,
            // giving [A,B,D,C], then B moves to 2, giving [A,D,B,C]. In top-first order the two
            // moves would cancel out and leave the list unchanged.
            ObservableCollection<string> selectedItems = new ObservableCollection<string>(TargetSelectedItems.OrderByDescending(x => TargetList.IndexOf(x.ToString())).Cast<string>());
            foreach (string item in selectedItems) 
            {
                int iSelectedItemIndex = TargetList.IndexOf(item);
                int iNewItemIndex = iSelectedItemIndex + 1;
                TargetList.Move(iSelectedItemIndex, iNewItemIndex);
            }
            
            RaisePropertyChanged(() => IsUpEnabled);
            RaisePropertyChanged(() => IsDownEnabled);
        }

        private void SourceList_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Assumes the list control's SelectedItems is an ObservableCollection<object> holding
            // strings. A new collection is assigned even when the selection is empty, so the
            // change callback still runs; only a non-empty selection clears the target side.
            SourceSelectedItems = new ObservableCollection<string>(((ObservableCollection<object>)SourceListCtrl.SelectedItems).Cast<string>());
            if (SourceSelectedItems != null && SourceSelectedItems.Count > 0)
            {
                TargetSelectedItems = null;
                TargetListCtrl.SelectedIndex = -1;
            }
            RaisePropertyChanged(() => IsUpEnabled);
            RaisePropertyChanged(() => IsDownEnabled);
        }

        private void TargetList_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Sorting by position in TargetList gives the list order that UpButton_Click and
            // IsUpEnabled depend on.
            TargetSelectedItems = new ObservableCollection<string>(((ObservableCollection<object>)TargetListCtrl.SelectedItems).OrderBy(x => TargetList.IndexOf(x.ToString())).Cast<string>());
            if (TargetSelectedItems != null && TargetSelectedItems.Count > 0)
            {
                SourceSelectedItems = null;
                SourceListCtrl.SelectedIndex = -1;
            }
            RaisePropertyChanged(() => IsUpEnabled);
            RaisePropertyChanged(() => IsDownEnabled);
        }

        /// <summary>
        /// Static callback registered on SourceSelectedItemsProperty. It forwards to the virtual
        /// instance method so a subclass can change the notifications.
        /// </summary>
        private static void OnSelectedItemsFromSourceChangedCallBack(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            SelectFromList p = sender as SelectFromList;
            if (p != null)
            {
                p.OnSelectedItemsFromSourceChanged();
            }
        }

        /// <summary>
        /// Raises notifications for the selection and each flag that reads it. IsRemoveEnabled is
        /// left out because it reads only TargetSelectedItems.
        /// </summary>
        protected virtual void OnSelectedItemsFromSourceChanged()
        {
            RaisePropertyChanged(() => SourceSelectedItems);
            RaisePropertyChanged(() => IsAddEnabled);
            RaisePropertyChanged(() => IsUpEnabled);
            RaisePropertyChanged(() => IsDownEnabled);
        }

        private static void OnSelectedItemsFromTargetChangedCallBack(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            SelectFromList p = sender as SelectFromList;
            if (p != null)
            {
                p.OnSelectedItemsFromTargetChanged();
            }
        }

        protected virtual void OnSelectedItemsFromTargetChanged()
        {
            RaisePropertyChanged(() => TargetSelectedItems);
            RaisePropertyChanged(() => IsRemoveEnabled);
            RaisePropertyChanged(() => IsUpEnabled);
            RaisePropertyChanged(() => IsDownEnabled);
        }
    }
}
