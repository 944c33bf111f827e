/*
 * Hosts an editable, reorderable list whose items live in a caller-supplied IList, shown in a grid
 * with a toolbar of add, move, remove and clear-all actions. The list editor's selection flows
 * into SelectedItemInList, which the move and remove commands read. Moving either swaps an item
 * with its neighbour or, with grouping on, jumps it past the nearest item sharing its group name.
 * Adding is left to subscribers of four events. Editing shows the row's view model in a shared
 * flyout and disables the main window through PocViewModel.Instance until the item raises
 * ItemDone. Moves, adds, row-button deletes and clear-all set the static
 * PocViewModel.ConfigChanged flag.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Flyout;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;
using log4net;
using NDEngine.Utils;
using NDUIApp.WPF.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace NDUIApp.WPF.Controls
{
    /// <summary>
    /// Interaction logic for ReorderListBoxControl.xaml
    /// </summary>
    public partial class ReorderListBoxControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// One logger shared by all instances, named after the declaring type found through
        /// reflection on the current method.
        /// </summary>
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Registered with an empty PropertyMetadata, so the value starts at 0.0; nothing in this
        /// class reads or writes it.
        /// </summary>
        public static readonly DependencyProperty CalculatedMaxHeightForGridControlProperty = DependencyProperty.Register("CalculatedMaxHeightForGridControl", typeof(double), typeof(ReorderListBoxControl), new PropertyMetadata());

        public double CalculatedMaxHeightForGridControl
        {
            get { return (double)GetValue(CalculatedMaxHeightForGridControlProperty); }
            set { SetValue(CalculatedMaxHeightForGridControlProperty, value); }
        }

        /// <summary>
        /// Defaults to NaN, which the setter below treats as "no explicit height" and so leaves the
        /// control's own sizing alone.
        /// </summary>
        public static readonly DependencyProperty HeightExProperty = DependencyProperty.Register("HeightEx", typeof(double), typeof(ReorderListBoxControl), new PropertyMetadata(Double.NaN));

        public double HeightEx
        {
            get { return (double)GetValue(HeightExProperty); }
            // Only the CLR setter applies the layout. The value is always stored, but Height and
            // the grid sizes change only for finite values above 80. For example, 300 gives Height
            // 300 and a grid Height and MaxHeight of 220; 80, NaN or infinity store the value and
            // change nothing else.
            set
            {
                SetValue(HeightExProperty, value);
                if (!double.IsInfinity(value) && !double.IsNaN(value) && value > 80) // 80 pixels is for toolbar with 4 buttons and additional toolbar for info that could be visible or not...
                {
                    Height = value;
                    gridControl.Height = value - 80; // height - header
                    gridControl.MaxHeight = value - 80; // height - header
                }
            }
        }

        /// <summary>
        /// Looks up a public instance property of that name on the target's runtime type by
        /// reflection and returns its boxed value, or null when no such property exists.
        /// </summary>
        public static object GetPropertyValue(DependencyObject target, string propName)
        {
            var prop = target.GetType().GetProperty(propName);
            if (prop == null)
                return null;

            return prop.GetValue(target);
        }

        /// <summary>
        /// Returns null either when no CLR property of that name exists on the target's type or
        /// when no dependency property is registered under that name.
        /// </summary>
        public static DependencyProperty FindDependencyProperty(DependencyObject target, string propName)
        {
            var prop = target.GetType().GetProperty(propName);
            if (prop == null)
                return null;

            // The wrapper is an instance property, so the dependency property is looked up by
            // the name it was registered with on the target's type or a base type.
            object value = DependencyPropertyDescriptor.FromName(propName, target.GetType(), target.GetType())?.DependencyProperty;
            return value as DependencyProperty;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title",
            typeof (string),
            typeof (ReorderListBoxControl),
            new PropertyMetadata(String.Empty));

        /// <summary>
        /// The list that every command edits in place through IList Remove, Insert and RemoveAt. It
        /// can only be reordered if the supplied list is not fixed-size or read-only.
        /// </summary>
        public IList MyItemsSource
        {
            get { return (IList) GetValue(MyItemsSourceProperty); }
            set { SetValue(MyItemsSourceProperty, value); }
        }
        public static readonly DependencyProperty MyItemsSourceProperty = DependencyProperty.Register( "MyItemsSource", typeof(IList), typeof(ReorderListBoxControl), new PropertyMetadata(null));

        /// <summary>
        /// When true, the move commands treat each item as a GenericScopeViewModel and only move it
        /// relative to items with the same ItemGroupName.
        /// </summary>
        public bool IsGroupByEnabled
        {
            get { return (bool) GetValue(IsGroupByEnabledProperty); }
            set { SetValue(IsGroupByEnabledProperty, value); }
        }

        public static readonly DependencyProperty IsGroupByEnabledProperty = DependencyProperty.Register(
            "IsGroupByEnabled",
            typeof(bool),
            typeof(ReorderListBoxControl),
            new PropertyMetadata(false));

        /// <summary>
        /// These CLR events are invoked directly by the add command handlers. The matching routed
        /// event identifiers below only label the RoutedEventArgs passed to them.
        /// </summary>
        public event RoutedEventHandler AddItem1Clicked;
        public event RoutedEventHandler AddItem2Clicked;
        public event RoutedEventHandler AddItem3Clicked;
        public event RoutedEventHandler AddItem4Clicked;
        /// <summary>
        /// Raised from the SelectedItemInList setter with the new selection as the args' source, so
        /// a hosting container can follow the selection.
        /// </summary>
        public event RoutedEventHandler OnSelectionItemChanged;

        public DelegateCommand AddItem1Command { get; set; }
        public DelegateCommand AddItem2Command { get; set; }
        public DelegateCommand AddItem3Command { get; set; }
        public DelegateCommand AddItem4Command { get; set; }
        public DelegateCommand<object> RemoveItemCommand { get; set; }
        public DelegateCommand MoveItemUpCommand { get; set; }
        public DelegateCommand MoveItemDownCommand { get; set; }

        /// <summary>
        /// Writing through this setter stores the value and then notifies OnSelectionItemChanged
        /// subscribers. ListBoxEdit_EditValueChanged and the move commands use it, so both user
        /// selection and programmatic reselection reach subscribers.
        /// </summary>
        public object SelectedItemInList
        {
            get { return GetValue(SelectedItemInListProperty); }
            set
            {
                SetValue(SelectedItemInListProperty, value);
                OnSelectionItemChanged?.Invoke(this, new RoutedEventArgs(SelectionItemChangedEvent, value)); //Notify upcoming containers on selection change
            }
        }
        public static readonly DependencyProperty SelectedItemInListProperty = DependencyProperty.Register("SelectedItemInList", typeof (object), typeof (ReorderListBoxControl), new PropertyMetadata(null));

        public bool IsSecondAddButtonVisible
        {
            get { return (bool)GetValue(IsSecondAddButtonVisibleProperty); }
            set { SetValue(IsSecondAddButtonVisibleProperty, value); }
        }
        public static readonly DependencyProperty IsSecondAddButtonVisibleProperty = DependencyProperty.Register("IsSecondAddButtonVisible", typeof(bool), typeof(ReorderListBoxControl), new PropertyMetadata(false));

        public bool IsThirdAddButtonVisible
        {
            get { return (bool)GetValue(IsThirdAddButtonVisibleProperty); }
            set { SetValue(IsThirdAddButtonVisibleProperty, value); }
        }
        public static readonly DependencyProperty IsThirdAddButtonVisibleProperty = DependencyProperty.Register( "IsThirdAddButtonVisible", typeof(bool), typeof(ReorderListBoxControl), new PropertyMetadata(false));

        public bool IsFourthAddButtonVisible
        {
            get { return (bool)GetValue(IsFourthAddButtonVisibleProperty); }
            set { SetValue(IsFourthAddButtonVisibleProperty, value); }
        }
        public static readonly DependencyProperty IsFourthAddButtonVisibleProperty = DependencyProperty.Register("IsFourthAddButtonVisible", typeof(bool), typeof(ReorderListBoxControl), new PropertyMetadata(false));

        /// <summary>
        /// Computed rather than stored: Visible when either empty-list text is non-empty. The
        /// NoItemsText and NoItemsText1 setters raise PropertyChanged for it, so bindings re-read
        /// it.
        /// </summary>
        public Visibility ShowInfoIcon
        {
            get { if (!String.IsNullOrEmpty(NoItemsText) || !String.IsNullOrEmpty(NoItemsText1))
                    return Visibility.Visible; else return Visibility.Collapsed; }
        }

        public string NoItemsText
        {
            get { return (string)GetValue(NoItemsTextProperty); }
            // ShowInfoIcon depends on this value, so its change notification is raised together
            // with this property's own.
            set { SetValue(NoItemsTextProperty, value); NotifyPropertyChanged("NoItemsText"); NotifyPropertyChanged("ShowInfoIcon"); }
        }
        public static readonly DependencyProperty NoItemsTextProperty = DependencyProperty.Register( "NoItemsText", typeof(string), typeof(ReorderListBoxControl), new PropertyMetadata(string.Empty));

        public string NoItemsText1
        {
            get { return (string)GetValue(NoItemsText1Property); }
            set { SetValue(NoItemsText1Property, value); NotifyPropertyChanged("NoItemsText1"); NotifyPropertyChanged("ShowInfoIcon"); }
        }
        public static readonly DependencyProperty NoItemsText1Property = DependencyProperty.Register("NoItemsText1", typeof(string), typeof(ReorderListBoxControl), new PropertyMetadata(string.Empty));

        public string InfoTitleText
        {
            get { return (string)GetValue(InfoTitleTextProperty); }
            // The notification for ShowInfoButton is needed because that property has no storage
            // of its own and is only recomputed when bindings are told to re-read it.
            set { SetValue(InfoTitleTextProperty, value); NotifyPropertyChanged("InfoTitleText"); NotifyPropertyChanged("ShowInfoButton"); }
        }
        public static readonly DependencyProperty InfoTitleTextProperty = DependencyProperty.Register("InfoTitleText", typeof(string), typeof(ReorderListBoxControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Visible only when InfoTitleText has content. btn_InfoClick copies that same text into
        /// the shared help flyout.
        /// </summary>
        public Visibility ShowInfoButton
        {
            get
            {
                if (string.IsNullOrEmpty(InfoTitleText))
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }
        public string WarnTitleText
        {
            get { return (string)GetValue(WarnTitleTextProperty); }
            set { SetValue(WarnTitleTextProperty, value); NotifyPropertyChanged("WarnTitleText"); NotifyPropertyChanged("ShowWarnButton"); }
        }
        public static readonly DependencyProperty WarnTitleTextProperty = DependencyProperty.Register("WarnTitleText", typeof(string), typeof(ReorderListBoxControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Same rule as ShowInfoButton, driven by WarnTitleText; the setter above raises
        /// ShowWarnButton so the button appears or hides as the text changes.
        /// </summary>
        public Visibility ShowWarnButton
        {
            get
            {
                if (string.IsNullOrEmpty(WarnTitleText))
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        /// <summary>
        /// Holds whichever text the shared help flyout shows. btn_InfoClick and btn_WarnClick
        /// overwrite it just before opening the flyout.
        /// </summary>
        public string HelpText1
        {
            get { return (string)GetValue(HelpText1Property); }
            set { SetValue(HelpText1Property, value); NotifyPropertyChanged("HelpText1"); }
        }
        public static readonly DependencyProperty HelpText1Property = DependencyProperty.Register("HelpText1", typeof(string), typeof(ReorderListBoxControl), new PropertyMetadata(""));

        public Brush ForegroundNoItemBrush
        {
            get { return (Brush)GetValue(ForegroundNoItemBrushtProperty); }
            set { SetValue(ForegroundNoItemBrushtProperty, value); }
        }
        /// <summary>
        /// The default comes from a static call made once during type initialization, so every
        /// instance shares the same default brush object until it sets its own.
        /// </summary>
        public static readonly DependencyProperty ForegroundNoItemBrushtProperty = DependencyProperty.Register("ForegroundNoItemBrush", typeof(Brush), typeof(ReorderListBoxControl), new PropertyMetadata(GetDefaultForegroundNoItem()));

        public Brush BackgroundNoItemBrush
        {
            get { return (Brush)GetValue(BackgroundBrushtProperty); }
            set { SetValue(BackgroundBrushtProperty, value); }
        }
        public static readonly DependencyProperty BackgroundBrushtProperty = DependencyProperty.Register("BackgroundNoItemBrush", typeof(Brush), typeof(ReorderListBoxControl), new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// Parses a hex colour string into a brush. If the converter result is not a Brush, black
        /// is used instead, so the default is never null.
        /// </summary>
        private static Brush GetDefaultForegroundNoItem()
        {
            var foreground = new BrushConverter().ConvertFromString("#FFA29F9F") as Brush;
            if (foreground == null)
                foreground = Brushes.Black;

            return foreground;
        }

        public string AddItem1ButtonText
        {
            get { return (string) GetValue(AddItem1ButtonTextProperty); }
            set { SetValue(AddItem1ButtonTextProperty, value); }
        }

        public string AddItem2ButtonText
        {
            get { return (string) GetValue(AddItem2ButtonTextProperty); }
            set { SetValue(AddItem2ButtonTextProperty, value); }
        }

        public string AddItem3ButtonText
        {
            get { return (string) GetValue(AddItem3ButtonTextProperty); }
            set { SetValue(AddItem3ButtonTextProperty, value); }
        }

        public string AddItem4ButtonText
        {
            get { return (string) GetValue(AddItem4ButtonTextProperty); }
            set { SetValue(AddItem4ButtonTextProperty, value); }
        }

        /// <summary>
        /// All four add buttons share the same default caption until a caller sets its own.
        /// </summary>
        public static readonly DependencyProperty AddItem1ButtonTextProperty = DependencyProperty.Register( "AddItem1ButtonText", typeof (string), typeof (ReorderListBoxControl), new PropertyMetadata("Add New Item"));
        public static readonly DependencyProperty AddItem2ButtonTextProperty = DependencyProperty.Register("AddItem2ButtonText", typeof(string), typeof(ReorderListBoxControl), new PropertyMetadata("Add New Item"));
        public static readonly DependencyProperty AddItem3ButtonTextProperty = DependencyProperty.Register("AddItem3ButtonText", typeof(string), typeof(ReorderListBoxControl), new PropertyMetadata("Add New Item"));
        public static readonly DependencyProperty AddItem4ButtonTextProperty = DependencyProperty.Register("AddItem4ButtonText", typeof(string), typeof(ReorderListBoxControl), new PropertyMetadata("Add New Item"));

        /// <summary>
        /// When empty, ClearAll removes items without asking; when set, it becomes the text of a
        /// Yes/No confirmation.
        /// </summary>
        public string ClearAllQuestion
        {
            get { return (string)GetValue(ClearAllQuestionProperty); }
            set { SetValue(ClearAllQuestionProperty, value); }
        }
        public static readonly DependencyProperty ClearAllQuestionProperty = DependencyProperty.Register("ClearAllQuestion", typeof(string), typeof(ReorderListBoxControl), new PropertyMetadata(""));

        public bool IsMandatory
        {
            get { return (bool)GetValue(IsMandatoryProperty); }
            set { SetValue(IsMandatoryProperty, value); }
        }
        public static readonly DependencyProperty IsMandatoryProperty = DependencyProperty.Register("IsMandatory", typeof(bool), typeof(ReorderListBoxControl), new PropertyMetadata(false));

        /// <summary>
        /// Creates the commands and then loads the XAML. The commands are plain auto-properties
        /// that raise no change notification, so they are created before InitializeComponent and
        /// already exist when the markup loads.
        /// </summary>
        public ReorderListBoxControl()
        {
            // Created outside the design-mode branch, so clear-all is wired both in the designer
            // and at run time.
            ClearAllCommand = new DelegateCommand(ClearAll, CanClearAll);

            // In the designer, the list is filled with five sample ScopeSeedViewModel items, and
            // the add, remove and move commands stay unset.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                MyItemsSource = new List<ScopeSeedViewModel>{new ScopeSeedViewModel(new NDEngine.Models.ScopeSeedModel("203.0.113.45",1)), new ScopeSeedViewModel(new NDEngine.Models.ScopeSeedModel("203.0.113.46", 1)),
                                                            new ScopeSeedViewModel(new NDEngine.Models.ScopeSeedModel("203.0.113.47", 1)), new ScopeSeedViewModel(new NDEngine.Models.ScopeSeedModel("203.0.113.48", 1)), new ScopeSeedViewModel(new NDEngine.Models.ScopeSeedModel("203.0.113.49", 1))};
            }
            else
            {
                AddItem1Command = new DelegateCommand(OnAddItem1Command);
                AddItem2Command = new DelegateCommand(OnAddItem2Command);
                AddItem3Command = new DelegateCommand(OnAddItem3Command);
                AddItem4Command = new DelegateCommand(OnAddItem4Command);
                // Remove is enabled when it gets a row parameter or there is a selection, and
                // prefers the parameter; the move commands re-check the selection's position
                // before each use.
                RemoveItemCommand = new DelegateCommand<object>(OnRemoveItemCommand, CanExecuteRemoveItemCommand);
                MoveItemUpCommand = new DelegateCommand(OnMoveItemUpCommand, CanExecuteMoveItemUpCommand);
                MoveItemDownCommand = new DelegateCommand(OnMoveItemDownCommand, CanExecuteMoveItemDownCommand);
            }
            
            InitializeComponent();
        }

        /// <summary>
        /// Subscribes the control to the item's ItemDone before showing it in the flyout, so
        /// finishing the edit closes the flyout. Any failure, including an item that does not
        /// implement IReorderListItem, is caught and logged.
        /// </summary>
        public void EditItem(ViewModelBase itemToEdit, FrameworkElement flyoutTarget)
        {
            try
            {
                var itemToEdit2 = itemToEdit as IReorderListItem;
                // Cannot use DevExpress mediator - because IReorderListItem is on different DLL
                itemToEdit2.ItemDone -= ListItem_OnButtonClick;
                // Removing first and then adding keeps exactly one handler attached, even when the
                // same item is edited several times.
                itemToEdit2.ItemDone += ListItem_OnButtonClick;
                EditVMByFlyout(flyoutControl, flyoutTarget, itemToEdit2);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Static so other controls can reuse it. It shows the object as the flyout's content and
        /// disables the whole main window while the flyout stays enabled. CloseFlyoutEditControl
        /// must be called afterwards to re-enable the window.
        /// </summary>
        public static void EditVMByFlyout(FlyoutControl flyoutControl, FrameworkElement flyoutTarget, object listItem)
        {
            flyoutControl.Content = listItem;
            // Only view models of this base type get the NotifyIsNew and PrepareForOpen calls
            // before the flyout opens; other content is shown as is.
            if (listItem is ViewModelBaseWithErrorNitification)
            {
                ((ViewModelBaseWithErrorNitification) listItem).NotifyIsNew();
                ((ViewModelBaseWithErrorNitification) listItem).PrepareForOpen();
            }

            flyoutControl.PlacementTarget = flyoutTarget;
            flyoutControl.IsOpen = true; // Open flyout
            PocViewModel.Instance.IsWindowEnabled = false;
            flyoutControl.IsEnabled = true;
        }

        /// <summary>
        /// Counterpart of EditVMByFlyout: closes the flyout and re-enables the main window through
        /// the same PocViewModel.Instance flag.
        /// </summary>
        public static void CloseFlyoutEditControl(FlyoutControl flyoutControl)
        {
            flyoutControl.IsOpen = false;
            PocViewModel.Instance.IsWindowEnabled = true;
        }

        /// <summary>
        /// Handles an item's ItemDone. The flyout is closed first and the window re-enabled
        /// whatever happens next. Then a new item whose event args are CancelEventArgs with Cancel
        /// set is removed from the list, so a cancelled new entry does not stay behind.
        /// </summary>
        void ListItem_OnButtonClick(object sender, EventArgs e)
        {
            CloseFlyoutEditControl(flyoutControl);
            try
            {
                var listItem = sender as IReorderListItem;
                if (listItem is IReorderListItem && listItem.IsNewItem)
                {
                    // Any other EventArgs type, or Cancel false, keeps the item in the list.
                    var eVal = e as System.ComponentModel.CancelEventArgs;
                    if (eVal is System.ComponentModel.CancelEventArgs && eVal.Cancel)
                        MyItemsSource.Remove(sender);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the computed Visibility properties and text properties; with
        /// no subscribers it does nothing.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #region Reorder command handlers

        /// <summary>
        /// Enables "move down" only when a later item can take the selection's place. With grouping
        /// on, it scans forward from the selection for the first item with the same ItemGroupName,
        /// so [A(g), B(h), C(g)] with A selected is allowed because C matches. Without grouping,
        /// any non-null selection before the last index qualifies.
        /// </summary>
        private bool CanExecuteMoveItemDownCommand()
        {
            if (IsGroupByEnabled)
            {
                // With grouping on, a selection that is null or of another type disables the
                // command instead of reaching the casts below.
                if (!(SelectedItemInList is GenericScopeViewModel))
                    return false;
                int oldIndex = MyItemsSource.IndexOf(SelectedItemInList);
                int WantedIndex = -1;
                for (int i = oldIndex+1; i < MyItemsSource.Count; i++)
                {
                    if (((GenericScopeViewModel)MyItemsSource[i]).ItemGroupName == ((GenericScopeViewModel)SelectedItemInList).ItemGroupName )
                    {
                        WantedIndex = i;
                        break;
                    }
                }
                return WantedIndex != -1;
            }
            // Ungrouped rule: for a list of 3, indexes 0 and 1 can move down and index 2 cannot.
            return (SelectedItemInList != null && MyItemsSource.IndexOf(SelectedItemInList) < MyItemsSource.Count - 1);
        }

        /// <summary>
        /// Sets ConfigChanged before checking whether anything can move. The search mirrors
        /// CanExecuteMoveItemDownCommand.
        /// </summary>
        private void OnMoveItemDownCommand()
        {
            PocViewModel.ConfigChanged = true;
            if (IsGroupByEnabled)
            {
                if (!(SelectedItemInList is GenericScopeViewModel))
                {
                    _log.Error("unknown type to move when group is enabled - " + SelectedItemInList.GetType().FullName);
                    return;
                }

                // Every item from the selection onward is cast to GenericScopeViewModel, so a
                // grouped list is expected to hold only that type.
                int oldIndex = MyItemsSource.IndexOf(SelectedItemInList);
                int WantedIndex = -1;
                for (int i = oldIndex + 1; i < MyItemsSource.Count; i++)
                {
                    if (((GenericScopeViewModel)MyItemsSource[i]).ItemGroupName == ((GenericScopeViewModel)SelectedItemInList).ItemGroupName)
                    {
                        WantedIndex = i;
                        break;
                    }
                }
                // The selection is removed and then inserted at the matching item's old index.
                // Because the removal shifted that item back by one, the selection lands just
                // after it. For [A(g), B(h), C(g)] with A selected, WantedIndex is 2: removing A
                // gives [B, C], and inserting at 2 gives [B, C, A].
                if (WantedIndex != -1)
                {
                    var item = SelectedItemInList;
                    MyItemsSource.Remove(item);
                    MyItemsSource.Insert(WantedIndex, item);
                    // Re-assigning the selection after the remove/insert puts the moved item back
                    // in SelectedItemInList and raises OnSelectionItemChanged again.
                    SelectedItemInList = item;
                }
            }
            else
            {
                // Ungrouped move: swaps with the next item. For example, index 1 of [X, Y, Z] is
                // removed and reinserted at 2, giving [X, Z, Y].
                var item = SelectedItemInList;
                int index = MyItemsSource.IndexOf(item);
                if (index < MyItemsSource.Count - 1)
                {
                    MyItemsSource.RemoveAt(index);
                    MyItemsSource.Insert(index + 1, item);
                    SelectedItemInList = item;
                }
            }
        }

        /// <summary>
        /// Mirror of CanExecuteMoveItemDownCommand: scans backward from the selection for the
        /// nearest item with the same ItemGroupName when grouping is on, and otherwise requires a
        /// non-null selection above index 0.
        /// </summary>
        private bool CanExecuteMoveItemUpCommand()
        {
            if (IsGroupByEnabled)
            {
                if (!(SelectedItemInList is GenericScopeViewModel))
                    return false;
                int oldIndex = MyItemsSource.IndexOf(SelectedItemInList);
                int WantedIndex = -1;
                for (int i = oldIndex - 1; i >= 0; i--)
                {
                    if (((GenericScopeViewModel)MyItemsSource[i]).ItemGroupName == ((GenericScopeViewModel)SelectedItemInList).ItemGroupName)
                    {
                        WantedIndex = i;
                        break;
                    }
                }
                return WantedIndex != -1;
            }

            return (SelectedItemInList != null && MyItemsSource.IndexOf(SelectedItemInList) > 0);
        }

        /// <summary>
        /// Sets ConfigChanged unconditionally. With grouping on, it moves the earlier matching item
        /// rather than the selection; without grouping, it swaps the selection with its predecessor
        /// and reselects it.
        /// </summary>
        private void OnMoveItemUpCommand()
        {
            PocViewModel.ConfigChanged = true;
            if (IsGroupByEnabled)
            {
                if (!(SelectedItemInList is GenericScopeViewModel))
                {
                    _log.Error("unknown type to move when group is enabled - " + SelectedItemInList.GetType().FullName);
                    return;
                }


                int oldIndex = MyItemsSource.IndexOf(SelectedItemInList);
                int WantedIndex = -1;
                for (int i = oldIndex - 1; i >= 0; i--)
                {
                    if (((GenericScopeViewModel)MyItemsSource[i]).ItemGroupName == ((GenericScopeViewModel)SelectedItemInList).ItemGroupName)
                    {
                        WantedIndex = i;
                        break;
                    }
                }
                // The matching earlier item is removed and inserted at the selection's original
                // index, which after the removal is just past the selection. For [A(g), B(h),
                // C(g)] with C selected, WantedIndex is 0: removing A gives [B, C], and inserting
                // at 2 gives [B, C, A]. That is the same order that moving A down produces, and
                // SelectedItemInList is not reassigned here.
                if (WantedIndex != -1)
                {
                    var item = MyItemsSource[WantedIndex];
                    MyItemsSource.Remove(item);
                    MyItemsSource.Insert(oldIndex, item);
                }

            } else
            {
                var item = SelectedItemInList;
                int index = MyItemsSource.IndexOf(item);
                // Ungrouped move: index 2 of [X, Y, Z] is removed and reinserted at 1, giving [X,
                // Z, Y], and then reselected.
                if (index > 0)
                {
                    MyItemsSource.RemoveAt(index);
                    MyItemsSource.Insert(index - 1, item);
                    SelectedItemInList = item;
                }
            }
        }


        private bool CanExecuteRemoveItemCommand(object parameter)
        {
            return parameter != null || SelectedItemInList != null;
        }

        /// <param name="parameter">could be state from row ( e.DataContext), or can be MasterVM</param>
        private void OnRemoveItemCommand(object parameter)
        {
            // A row's own data context wins over the current selection, so a per-row remove button
            // deletes its row even when another row is selected.
            MyItemsSource.Remove(parameter ?? SelectedItemInList);
        }



        /// <summary>
        /// The four add handlers do not touch the list themselves. Each notifies its subscribers
        /// and then sets the global ConfigChanged flag.
        /// </summary>
        private void OnAddItem1Command()
        {
            AddItem1Clicked?.Invoke(this, new RoutedEventArgs(AddItem1Event));
            PocViewModel.ConfigChanged = true;
        }

        private void OnAddItem2Command()
        {
            AddItem2Clicked?.Invoke(this, new RoutedEventArgs(AddItem2Event));
            PocViewModel.ConfigChanged = true;
        }

        private void OnAddItem3Command()
        {
            AddItem3Clicked?.Invoke(this, new RoutedEventArgs(AddItem3Event));
            PocViewModel.ConfigChanged = true;
        }

        private void OnAddItem4Command()
        {
            AddItem4Clicked?.Invoke(this, new RoutedEventArgs(AddItem4Event));
            PocViewModel.ConfigChanged = true;
        }

        #endregion

        #region RoutedEvents
        /// <summary>
        /// Identifiers registered with bubbling strategy. In this class they are only used to label
        /// the args handed to the matching CLR events.
        /// </summary>
        public static readonly RoutedEvent AddItem1Event = EventManager.RegisterRoutedEvent(
            "AddItem1Clicked",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(ReorderListBoxControl));

        public static readonly RoutedEvent AddItem2Event = EventManager.RegisterRoutedEvent(
            "AddItem2Clicked",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(ReorderListBoxControl));

        public static readonly RoutedEvent AddItem3Event = EventManager.RegisterRoutedEvent(
            "AddItem3Clicked",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(ReorderListBoxControl));

        public static readonly RoutedEvent AddItem4Event = EventManager.RegisterRoutedEvent(
            "AddItem4Clicked",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(ReorderListBoxControl));
        #endregion

        /// <summary>
        /// Identifier passed in the args of OnSelectionItemChanged from the SelectedItemInList
        /// setter.
        /// </summary>
        public static readonly RoutedEvent SelectionItemChangedEvent = EventManager.RegisterRoutedEvent(
            "OnSelectionItemChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(ReorderListBoxControl));

        /// <summary>
        /// Bridges the list editor's value into SelectedItemInList through its setter, so the
        /// selection-changed notification fires on every user change.
        /// </summary>
        private void ListBoxEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            SelectedItemInList = e.NewValue;
        }

        /// <summary>
        /// The info and warning buttons share one help flyout. Each retargets it to its own button
        /// and swaps in its own text before opening it.
        /// </summary>
        private void btn_InfoClick(object sender, RoutedEventArgs e)
        {
            helpFlyout1.PlacementTarget = infoBtn;
            HelpText1 = InfoTitleText;
            helpFlyout1.IsOpen = true; // Open flyout
        }

        private void btn_WarnClick(object sender, RoutedEventArgs e)
        {
            helpFlyout1.PlacementTarget = warnBtn;
            HelpText1 = WarnTitleText;
            helpFlyout1.IsOpen = true; // Open flyout
        }

        /// <summary>
        /// The edit button sits either in a cell template, whose DataContext is GridCellData, or in
        /// a row template, whose DataContext is RowData. In both cases the row object is taken as
        /// the view model to edit, anchored at the button. Other contexts are logged and ignored.
        /// </summary>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FrameworkElement flyoutTarget = sender as FrameworkElement;
                ViewModelBase VM = null;
                if (flyoutTarget.DataContext is GridCellData)
                    VM = ((GridCellData) flyoutTarget.DataContext).RowData.Row as ViewModelBase;
                else if (flyoutTarget.DataContext is RowData)
                    VM = ((RowData) flyoutTarget.DataContext).Row as ViewModelBase; // For item do not support grouping
                else _log.Error("Unable to edit single item - unknown item type");

                if (VM != null)
                    EditItem(VM, flyoutTarget);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Rejects drops dragged from any other GridControl. Drags inside this grid, and sources
        /// that are not a GridControl, keep the drag manager's default handling.
        /// </summary>
        private void GridDragDropManager_DragOver(object sender, GridDragOverEventArgs e)
        {
            try
            {
                if (e.SourceControl is GridControl &&
                    (e.SourceControl as GridControl) != gridControl)
                {
                    e.AllowDrop = false;
                    e.Handled = true;
                }
            } catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Opens the edit flyout for a double-clicked row. The work is queued on the current
        /// thread's dispatcher at Send priority, so it runs after this handler returns rather than
        /// inside it.
        /// </summary>
        private void TableView_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                {
                    var hitInfo = e.HitInfo as TableViewHitInfo;
                    // Only hits on a row's data area start editing; headers and other parts of the
                    // view are ignored.
                    if (hitInfo.HitTest == TableViewHitTest.DataArea)
                    {
                        // Clicked on element itself -- start making it as Editable
                        FrameworkElement curFrameElem = gridControl.View.GetRowElementByRowHandle(e.HitInfo.RowHandle);
                        if (curFrameElem.DataContext is RowData)
                        {
                            var VM = ((RowData)curFrameElem.DataContext).Row as ViewModelBase;
                            if (VM != null)
                            {
                                EditItem(VM, curFrameElem);
                            }
                        }
                    }
                }), DispatcherPriority.Send);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Expects the button's DataContext to be GridCellData and removes that row's object from
        /// the list; a failed cast or remove is caught and logged.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                object curVM = ((GridCellData) ((FrameworkElement) sender).DataContext).RowData.Row;
                MyItemsSource.Remove(curVM);
                PocViewModel.ConfigChanged = true;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        private void btnClearAll_Click(object sender, RoutedEventArgs e)
        {
        }

        private void TableView_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Built in the constructor from ClearAll and CanClearAll; btn_ClickClearAllGlobal calls
        /// ClearAll directly instead.
        /// </summary>
        public DelegateCommand ClearAllCommand { get; private set; }

        private void btn_ClickClearAllGlobal(object sender, RoutedEventArgs e)
        {
            ClearAll();
        }

        /// <summary>
        /// Disabled when there is no list or it is empty.
        /// </summary>
        private bool CanClearAll()
        {
            return MyItemsSource != null && MyItemsSource.Count > 0;
        }

        /// <summary>
        /// Removes every item, after an optional confirmation. It returns early on a null or empty
        /// list. The question is asked only when PocViewModel.Instance exists and ClearAllQuestion
        /// is non-empty, and any answer other than Yes cancels.
        /// </summary>
        private void ClearAll()
        {
            if (MyItemsSource == null || MyItemsSource.Count == 0)
                return;
            if (PocViewModel.Instance != null && !string.IsNullOrEmpty(ClearAllQuestion) &&
                MessageBox.Show(PocViewModel.Instance.CurWindow, ClearAllQuestion, "Solbetia Discovery", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;
            try
            {
                // Items are copied to a separate list first, because removing from MyItemsSource
                // while enumerating it directly would invalidate that enumeration.
                List<object> toDeletingItems = new List<object>();
                foreach (var item in MyItemsSource)
                    toDeletingItems.Add(item);


                bool somethingIsChanged = false;
                // Removing by value, one item at a time, leaves the same list instance in place
                // for its bindings. ConfigChanged is set only if at least one removal ran.
                foreach (var itemToDelete in toDeletingItems)
                {
                    MyItemsSource.Remove(itemToDelete);
                    somethingIsChanged = true;
                }
                if (somethingIsChanged)
                    PocViewModel.ConfigChanged = true;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

    }
}
