/*
 * A modal WPF dialog for choosing service levels (program, hardware replacement, onsite field
 * engineer, software upgrade, duration) and applying them to devices, listed either per checked
 * drawing in a project tree or from the current selection. InitCcwServices builds and initializes
 * an ApplyServicesInvoker, then Init builds the drawing tree, column layout, service lists and
 * device list before the dialog is shown, and Window_Loaded loads the default preferences. The
 * four combo lists cascade: each selection change refills the next list from _serviceLevels.
 * Device rows are cached per drawing in _drawingToDevices and per device ID in
 * _deviceIdToDeviceItem. Apply and clear actions send device sources to the invoker and copy the
 * returned items back onto matching rows. Column order and widths are stored through
 * ComboColumnNameViewModel on closing and restored on the next Init.
 */
using BeldeTia.Contract;
using CCWDXHelper;
using CCWMediator;
using CcwServices.ViewModels;
using DxAPI;
using JalreTix;
using JalreTix.interfaces;
using DaldeTix;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace CcwServices
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Static, so every window instance writes to the same default logger.
        /// </summary>
        private static readonly ILogger _log = ElterixLogger.Instance.DefaultLogger;

        /// <summary>
        /// Taken from the invoker in InitServicesLevels; every Fill method returns early while it
        /// is still null.
        /// </summary>
        private GetServiceDetailsResult _serviceLevels;
        /// <summary>
        /// Keys are drawing full names; a null value means that drawing's devices have not been
        /// loaded yet. The key "___SELECTED__DEVICES___" holds the device list shown in
        /// selected-devices mode.
        /// </summary>
        private Dictionary<string, List<DeviceEntityViewModel>> _drawingToDevices;
        private ApplyServicesInvoker _ccwApplyServices;
        private ListCollectionView _devicesView;
        private DrawingEntityViewModel _drawingProject;
        /// <summary>
        /// Filled by ReorderColumns from resource name to the GridViewColumn found under that name;
        /// Save and FitLastColumn look columns up here.
        /// </summary>
        private Dictionary<string, GridViewColumn> _nameToColumn;
        /// <summary>
        /// Lets one device ID map to one row object, so CreateDeviceEntity returns the cached row
        /// unless it is asked to override it.
        /// </summary>
        private Dictionary<string, DeviceEntityViewModel> _deviceIdToDeviceItem;
        /// <summary>
        /// Placeholder row added whenever the device list would otherwise be empty; it is created
        /// in the constructor because Init adds it.
        /// </summary>
        private DeviceEntityViewModel _dummyDevice;
        /// <summary>
        /// While true, Columns_CollectionChanged ignores column moves, so moves made in code are
        /// not undone by it.
        /// </summary>
        private bool _ignoreEvent;
        /// <summary>
        /// Holds the IsExpanded value that the next collapse-button press applies to the rows. It
        /// starts true, so the first press expands the rows.
        /// </summary>
        private bool _collapse = true;
        /// <summary>
        /// First entry of every service combo. ApplyButton_Click turns it into null, meaning no
        /// specific value for that service.
        /// </summary>
        private static readonly string DEFAULT_SELECTED = "<USE DEFAULTS>";
        public static readonly int COLUMN_WIDTH = 150;
        public static readonly int NUMERIC_COLUMN_WIDTH = 100;
        /// <summary>
        /// Lower bound for the duration, set once in the constructor from an application flag.
        /// </summary>
        public static readonly DependencyProperty MinDurationProperty = DependencyProperty.Register("MinDuration", typeof(int), typeof(MainWindow));
        public static readonly DependencyProperty CollapsedAllProperty = DependencyProperty.Register("CollapsedAll", typeof(bool), typeof(MainWindow));
        public static readonly DependencyProperty MaxColWidthProperty = DependencyProperty.Register("MaxColWidth", typeof(double), typeof(MainWindow));
        public static readonly DependencyProperty HasDeviceSelectedProperty = DependencyProperty.Register("HasDeviceSelected", typeof(bool), typeof(MainWindow));
        /// <summary>
        /// Rebuilt from the checked rows in UpdateSelectedDevices; the apply and clear actions read
        /// their devices from it.
        /// </summary>
        public static readonly DependencyProperty SelectedDeviceItemCollectionProperty = DependencyProperty.Register("SelectedDeviceItemCollection", typeof(ObservableCollection<DeviceEntityViewModel>), typeof(MainWindow));
        public static readonly DependencyProperty DeviceEntityCollectionProperty = DependencyProperty.Register("DeviceEntityCollection", typeof(ObservableCollection<DeviceEntityViewModel>), typeof(MainWindow));
        public static readonly DependencyProperty SelectedServiceProperty = DependencyProperty.Register("SelectedService", typeof(ServiceViewModel), typeof(MainWindow));
        public static readonly DependencyProperty ServiceProgramsCollectionProperty = DependencyProperty.Register("ServiceProgramsCollection", typeof(ObservableCollection<string>), typeof(MainWindow));
        public static readonly DependencyProperty HardwareServiceCollectionProperty = DependencyProperty.Register("HardwareServiceCollection", typeof(ObservableCollection<string>), typeof(MainWindow));
        public static readonly DependencyProperty OnsiteFieldEnjServiceCollectionProperty = DependencyProperty.Register("OnsiteFieldEnjServiceCollection", typeof(ObservableCollection<string>), typeof(MainWindow));
        public static readonly DependencyProperty SoftwareServiceCollectionProperty = DependencyProperty.Register("SoftwareServiceCollection", typeof(ObservableCollection<string>), typeof(MainWindow));
        public static readonly DependencyProperty DrawingEntityCollectionProperty = DependencyProperty.Register("DrawingEntityCollection", typeof(ObservableCollection<DrawingEntityViewModel>), typeof(MainWindow));
        public static readonly DependencyProperty ComboColumnNameCollectionProperty = DependencyProperty.Register("ComboColumnNameCollection", typeof(ObservableCollection<ComboColumnNameViewModel>), typeof(MainWindow));
        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register("SearchText", typeof(string), typeof(MainWindow));
        /// <summary>
        /// These three fields are static, so the last sorted header and its name outlive one dialog
        /// and are shared by all instances, while _lastDirection belongs to each instance.
        /// </summary>
        private static GridViewColumnHeader _lastHeaderClicked;
        private static string _headerName;
        private static DataTemplate _headerTemplate;
        private ListSortDirection _lastDirection;

        public MainWindow()
        {
            // Registers a handler for the standard Help command, which can always execute. Then
            // the placeholder row is created and MinDuration is set before Init runs.
            InitializeComponent();
            RoutedCommand helpCmd = ApplicationCommands.Help;
            var helpBinding = new CommandBinding(helpCmd);
            helpBinding.CanExecute += helpBinding_CanExecute;

            helpBinding.Executed += new ExecutedRoutedEventHandler(HelpExecuted);
            this.CommandBindings.Add(helpBinding);

            _dummyDevice = new DeviceEntityViewModel();
            // MinDuration is 1 when the flag read from application data is set, otherwise 12.
            MinDuration = DxAPI.Application.GetCCWOrderingSystemFlexFlagFromAppData() ? 1 : 12;
        }

        private void helpBinding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Rebuilds the program list as a new collection, so the bound combo sees a fresh item set.
        /// When no service levels are loaded, the previous collection is left untouched.
        /// </summary>
        private void FillProgramServiceCombo()
        {
            if (_serviceLevels != null)
            {
                var programs = _serviceLevels.GetPrograms();
                ServiceProgramsCollection = new ObservableCollection<string>();
                AddComboRange(ServiceProgramsCollection, programs);
            }
        }

        /// <summary>
        /// Puts the sentinel first so it is always the first entry of every list. For example,
        /// programs A and B give "&lt;USE DEFAULTS&gt;", A, B.
        /// </summary>
        private static void AddComboRange(ObservableCollection<string> o, IEnumerable<string> list)
        {
            o.Add(DEFAULT_SELECTED);
            foreach (var value in list)
            {
                o.Add(value);
            }
        }

        /// <summary>
        /// Runs when the program changes. It replaces the hardware list with the levels available
        /// for that program, which may be the sentinel or null.
        /// </summary>
        private void FillHardwareServiceCombo(string program)
        {
            if (_serviceLevels == null) return;
            var hardware = _serviceLevels.GetAdHardwareReplacement(program);
            HardwareServiceCollection = new ObservableCollection<string>();
            AddComboRange(HardwareServiceCollection, hardware);
        }

        /// <summary>
        /// Onsite options depend on both program and hardware. With no program chosen, the list is
        /// not rebuilt.
        /// </summary>
        private void FillOnsiteFieldEnjServiceCombo()
        {
            if (string.IsNullOrEmpty(SelectedService.Program) || _serviceLevels == null) return;
            var field = _serviceLevels.GetOnsiteFieldEngineer(SelectedService.Program, SelectedService.Hardware);
            OnsiteFieldEnjServiceCollection = new ObservableCollection<string>();
            AddComboRange(OnsiteFieldEnjServiceCollection, field);
        }

        /// <summary>
        /// Software options depend on program, hardware and onsite level, the last link of the
        /// cascade.
        /// </summary>
        private void FillSoftwareServiceCombo()
        {
            if (string.IsNullOrEmpty(SelectedService.Program) || _serviceLevels == null) return;
            var soft = _serviceLevels.GetSoftwareUpgrade(SelectedService.Program, SelectedService.Hardware, SelectedService.OnSiteField);
            SoftwareServiceCollection = new ObservableCollection<string>();
            AddComboRange(SoftwareServiceCollection, soft);
        }

        private void InitServicesLevels()
        {
            // This must run before FillProgramServiceCombo, which Init calls after it; otherwise
            // the program list stays empty.
            _serviceLevels = _ccwApplyServices.ServiceDetailsResult;
        }


        public int MinDuration
        {
            get { return (int)GetValue(MinDurationProperty); }
            set { SetValue(MinDurationProperty, value); }
        }

        public bool CollapsedAll
        {
            get { return (bool)GetValue(CollapsedAllProperty); }
            set { SetValue(CollapsedAllProperty, value); }
        }

        /// <summary>
        /// FitLastColumn sets this to the ActualWidth of the last column it matches.
        /// </summary>
        public double MaxColWidth
        {
            get { return (double)GetValue(MaxColWidthProperty); }
            set { SetValue(MaxColWidthProperty, value); }
        }

        public bool HasDeviceSelected
        {
            get { return (bool)GetValue(HasDeviceSelectedProperty); }
            set { SetValue(HasDeviceSelectedProperty, value); }
        }

        public ObservableCollection<DeviceEntityViewModel> SelectedDeviceItemCollection
        {
            get { return (ObservableCollection<DeviceEntityViewModel>)GetValue(SelectedDeviceItemCollectionProperty); }
            set { SetValue(SelectedDeviceItemCollectionProperty, value); }
        }

        public ObservableCollection<DeviceEntityViewModel> DeviceEntityCollection
        {
            get { return (ObservableCollection<DeviceEntityViewModel>)GetValue(DeviceEntityCollectionProperty); }
            set { SetValue(DeviceEntityCollectionProperty, value); }
        }

        public ServiceViewModel SelectedService
        {
            get { return (ServiceViewModel)GetValue(SelectedServiceProperty); }
            set { SetValue(SelectedServiceProperty, value); }
        }

        public ObservableCollection<string> ServiceProgramsCollection
        {
            get { return (ObservableCollection<string>)GetValue(ServiceProgramsCollectionProperty); }
            set { SetValue(ServiceProgramsCollectionProperty, value); }
        }

        public ObservableCollection<string> HardwareServiceCollection
        {
            get { return (ObservableCollection<string>)GetValue(HardwareServiceCollectionProperty); }
            set { SetValue(HardwareServiceCollectionProperty, value); }
        }

        public ObservableCollection<string> OnsiteFieldEnjServiceCollection
        {
            get { return (ObservableCollection<string>)GetValue(OnsiteFieldEnjServiceCollectionProperty); }
            set { SetValue(OnsiteFieldEnjServiceCollectionProperty, value); }
        }

        public ObservableCollection<string> SoftwareServiceCollection
        {
            get { return (ObservableCollection<string>)GetValue(SoftwareServiceCollectionProperty); }
            set { SetValue(SoftwareServiceCollectionProperty, value); }
        }

        public ObservableCollection<DrawingEntityViewModel> DrawingEntityCollection
        {
            get { return (ObservableCollection<DrawingEntityViewModel>)GetValue(DrawingEntityCollectionProperty); }
            set { SetValue(DrawingEntityCollectionProperty, value); }
        }

        public ObservableCollection<ComboColumnNameViewModel> ComboColumnNameCollection
        {
            get { return (ObservableCollection<ComboColumnNameViewModel>)GetValue(ComboColumnNameCollectionProperty); }
            set { SetValue(ComboColumnNameCollectionProperty, value); }
        }

        /// <summary>
        /// The order matters here. Both dictionaries must exist before BuildDrawingTree records
        /// drawings. The column layout is built before rows are shown. Service levels are loaded
        /// before the program combo is filled. DeviceEntityCollection must exist before either mode
        /// handler runs. When BuildDrawingTree finds no active application, DrawingEntityCollection
        /// stays unset and the tree gets no items.
        /// </summary>
        private void Init(ApplyServicesInvoker service)
        {
            _ccwApplyServices = service;
            _drawingToDevices = new Dictionary<string, List<DeviceEntityViewModel>>();
            _deviceIdToDeviceItem = new Dictionary<string, DeviceEntityViewModel>();

            // The collapse-all and check-all controls stay disabled until real device rows are
            // listed.
            ItemAllCollapseBtn.IsEnabled = false;
            ItemAllCheckBox.IsEnabled = false;
            CollapsedAll = _collapse;

            BuildDrawingTree();
            InitComboColumnsName();
            InitServicesLevels();
            myTreeView.ItemsSource = DrawingEntityCollection;

            DeviceEntityCollection = new ObservableCollection<DeviceEntityViewModel>();
            SelectedDeviceItemCollection = new ObservableCollection<DeviceEntityViewModel>();
            // Wraps the device collection in a ListCollectionView; the grid itself is bound to the
            // collection.
            _devicesView = new ListCollectionView(DeviceEntityCollection);
            DeviceEntityCollection.Add(_dummyDevice);

            FillProgramServiceCombo();

            HasDeviceSelected = _ccwApplyServices.HasSelection;
            Devicelv.ItemsSource = DeviceEntityCollection;
            // When the invoker reports a selection, the dialog opens in selected-devices mode.
            // Otherwise that radio button is disabled with a tooltip and the project tree mode is
            // used. The mode handlers are called directly with null event arguments.
            if (HasDeviceSelected)
            {
                ShowSelectedDeviceRadioButton.IsChecked = true;
                ShowSelectedDeviceChecked(this, null);
            }
            else
            {
                ShowSelectedDeviceRadioButton.IsEnabled = false;
                ShowSelectedDeviceRadioButton.ToolTip = "No devices selected";
                proApplyRB.IsChecked = true;
                ShowToProjectChecked(this, null);
            }

        }

        /// <summary>
        /// Picks one preference source in order of priority. First come the project's stored
        /// preferences, when their program description is non-empty. Next come the application-wide
        /// defaults, when that instance exists and its override flag is set. Last come the
        /// invoker's DefaultPreferences. It runs from Window_Loaded, after Init has filled the
        /// program combo.
        /// </summary>
        private void LoadDefaults()
        {
            var defaults = _ccwApplyServices.ProjectPreference;
            if (!string.IsNullOrEmpty(defaults.ServiceProgramDescription))
            {
                _log.WriteInfo("Load project defaults");
                SetDefaults(defaults);
            }
            else
            {
                ZenraFen.CCWDefaultServicesXML def = ZenraFen.CCWDefaultServicesXML.GetCCWDefaultServicesInstance();
                if (def != null && def.OverrideCCWServicesDefaults)
                {
                    _log.WriteInfo("Load Application defaults");
                    ServicePreferences applicationDef = new ServicePreferences
                    {
                        AdvHardwareReplacement = def.AdvHardwareReplacement,
                        ServiceProgramDescription = def.ServiceProgramDescription,
                        SoftwareUpdate = def.SoftwareUpdate,
                        OnsiteFieldEngineer = def.OnsiteFieldEngineer,
                        DurationInMonth = def.DurationInMonth.Value
                    };

                    SetDefaults(applicationDef);
                }
                else
                {
                    _log.WriteInfo("Load CCW web defaults");
                    SetDefaults(_ccwApplyServices.DefaultPreferences);
                }
            }
        }

        /// <summary>
        /// Selects item in the combo when the combo already contains it. Otherwise, and for a null
        /// or empty item, it selects the sentinel. For example, a saved hardware level that is no
        /// longer offered shows as "&lt;USE DEFAULTS&gt;". The type argument is used only in the
        /// log text.
        /// </summary>
        private void CheckItemDefaultExist(ComboBox combo, string item, string type)
        {
            if (combo == null || combo.Items == null)
                return;
            if (string.IsNullOrEmpty(item))
            {
                combo.SelectedItem = DEFAULT_SELECTED;
                return;
            }

            var containsItem = combo.Items.Contains(item);
            _log.WriteInfo($"SelectedService.{type}={item}, exist ={containsItem} ");
            combo.SelectedItem = containsItem ? item : DEFAULT_SELECTED;
            if (combo.SelectedItem != null)
            {
                _log.WriteInfo($"SelectedItem Of {combo.Name}  = {combo.SelectedItem.ToString()}");
            }
        }

        /// <summary>
        /// Replaces SelectedService with a fresh view model built from the preferences, then checks
        /// the combos in the order program, hardware, onsite, software. This follows the order in
        /// which each combo's list depends on the previous selection.
        /// </summary>
        private void SetDefaults(ServicePreferences def)
        {
            SelectedService = new ServiceViewModel
            {
                Hardware = def.AdvHardwareReplacement,
                Program = def.ServiceProgramDescription,
                SoftwareUpgrade = def.SoftwareUpdate,
                OnSiteField = def.OnsiteFieldEngineer,
                Duration = def.DurationInMonth.ToString()
            };

            // Each field is set again just before its combo is checked. The selection handlers in
            // this class write combo selections into SelectedService, and this keeps the
            // preference value as the one that is looked up.
            SelectedService.Program = def.ServiceProgramDescription;
            CheckItemDefaultExist(serviceProgramsCombo, SelectedService.Program, "Program");

            SelectedService.Hardware = def.AdvHardwareReplacement;
            CheckItemDefaultExist(serviceHardwareCombo, SelectedService.Hardware, "Hardware");

            SelectedService.OnSiteField = def.OnsiteFieldEngineer;
            CheckItemDefaultExist(serviceOnSiteCombo, SelectedService.OnSiteField, "OnSiteField");

            SelectedService.SoftwareUpgrade = def.SoftwareUpdate;
            CheckItemDefaultExist(serviceSoftwareCombo, SelectedService.SoftwareUpgrade, "SoftwareUpgrade");

            // The duration is not checked against any combo; it is kept as the text of the month
            // count.
            SelectedService.Duration = def.DurationInMonth.ToString();
            _log.WriteInfo(SelectedService.ToString());
        }

        /// <summary>
        /// Adds one column description and subscribes it to UpdateColumn, so a change to it refits
        /// the columns.
        /// </summary>
        private void CreateColumn(string resourceName, string displayName, bool isCheck = false, double width = 0, int idx = -1)
        {
            var vm = new ComboColumnNameViewModel { ResourceName = resourceName, DisplayName = displayName, IsChecked = isCheck, Width = width, Index = idx };
            vm.UpdateColumn += MainWindow_UpdateColumn;
            ComboColumnNameCollection.Add(vm);
        }

        /// <summary>
        /// Loads the saved column layout. If there is none, it creates seventeen default entries
        /// with indices 0 to 16, of which the first eight are shown. It then moves the grid columns
        /// into place by saved index and fits the widths.
        /// </summary>
        private void InitComboColumnsName()
        {
            ComboColumnNameCollection = ComboColumnNameViewModel.GetColumnsInfo();
            if (ComboColumnNameCollection == null)
                ComboColumnNameCollection = new ObservableCollection<ComboColumnNameViewModel>();

            if (ComboColumnNameCollection.Count > 0)
            {
                // Loaded entries get the same UpdateColumn subscription that CreateColumn gives to
                // new ones.
                ComboColumnNameCollection.ToList().ForEach(x => x.UpdateColumn += MainWindow_UpdateColumn);
            }
            else
            {
                // The first column has an empty display name; FitLastColumn gives such a column a
                // fixed width of 56.
                CreateColumn("collapseAllColumn", string.Empty, true, COLUMN_WIDTH, 0);
                CreateColumn("Part_Number", "Part Number", true, COLUMN_WIDTH, 1);
                CreateColumn("Service_Program", "Service Program", true, COLUMN_WIDTH, 2);
                CreateColumn("Advanced_Hardware_Replacement_Level", "Advanced Hardware Replacement Level", true, COLUMN_WIDTH, 3);
                CreateColumn("Duration", "Duration", true, NUMERIC_COLUMN_WIDTH, 4);
                CreateColumn("Duration_Price", "Duration Price", true, NUMERIC_COLUMN_WIDTH, 5);
                CreateColumn("Quantity", "Quantity", true, COLUMN_WIDTH, 6);
                CreateColumn("Total", "Total", true, NUMERIC_COLUMN_WIDTH, 7);
                CreateColumn("Path", "Path", false, COLUMN_WIDTH, 8);
                CreateColumn("Unit_List_Price", "Unit List Price", false, NUMERIC_COLUMN_WIDTH, 9);
                CreateColumn("Short_Description", "Short Description", false, COLUMN_WIDTH, 10);
                CreateColumn("Product_Category", "Product Category", false, COLUMN_WIDTH, 11);
                CreateColumn("Platform", "Platform", false, COLUMN_WIDTH, 12);
                CreateColumn("Physical_Location", "Physical Location", false, COLUMN_WIDTH, 13);
                CreateColumn("Product_Family", "Product Family", false, COLUMN_WIDTH, 14);
                CreateColumn("Onsite_Field_Engineer", "Onsite Field Engineer", false, COLUMN_WIDTH, 15);
                CreateColumn("Software_Update", "Software Update", false, COLUMN_WIDTH, 16);
            }

            // Columns are moved in ascending index order, so each move places a column after those
            // already positioned. For example, index 2 is moved once indices 0 and 1 are in place.
            var columns = ComboColumnNameCollection.OrderBy(x => x.Index);
            _nameToColumn = new Dictionary<string, GridViewColumn>();
            _ignoreEvent = true;
            foreach (var comboColumnNameViewModel in columns)
            {
                ReorderColumns(comboColumnNameViewModel.ResourceName, comboColumnNameViewModel.Index);
            }

            // The handler is attached only after the initial moves, so those moves are never seen
            // by it.
            Devicelv.Columns.CollectionChanged += Columns_CollectionChanged;
            FitLastColumn();
            _ignoreEvent = false;
        }

        /// <summary>
        /// Reacts only to user column moves. A move from or to position 0 or 1 is reversed, which
        /// keeps the first two columns fixed. For example, dragging column 3 to position 1 moves it
        /// back from 1 to 3. The flag stops the reversing move from being handled again.
        /// </summary>
        private void Columns_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (_ignoreEvent)
                return;
            if (e.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Move)
                return;
            if (e.OldStartingIndex == 0 || e.NewStartingIndex == 0 || e.OldStartingIndex == 1 || e.NewStartingIndex == 1)
            {
                _ignoreEvent = true;
                Devicelv.Columns.Move(e.NewStartingIndex, e.OldStartingIndex);
                _ignoreEvent = false;
            }
        }

        /// <summary>
        /// Each resource name must match the name of a column in the grid view. FindName looks the
        /// column up by that name before it is moved to idx and recorded in _nameToColumn.
        /// </summary>
        private void ReorderColumns(string name, int idx)
        {
            var col = Devicelv.FindName(name) as GridViewColumn;
            Devicelv.Columns.Move(Devicelv.Columns.IndexOf(col), idx);
            _nameToColumn[name] = col;
        }

        private void MainWindow_UpdateColumn(object sender, EventArgs e)
        {
            FitLastColumn();
        }

        /// <summary>
        /// The tree has a single root node named after the active project, and every root drawing
        /// from the invoker is its child. The project node and each root drawing route their
        /// UpdateDevices event to this window. With no root drawings, the collection stays empty.
        /// </summary>
        private void BuildDrawingTree()
        {
            var app = DxAPI.Application.ActiveApplication;
            if (app == null)
                return;

            DrawingEntityCollection = new ObservableCollection<DrawingEntityViewModel>();
            var ret = _ccwApplyServices.GetRootDrawings();
            if (ret == null || ret.GetCount() == 0)
                return;

            var projectName = app.ActiveProject.Name;
            _drawingProject = new DrawingEntityViewModel
            {
                Name = projectName,
                ChildrenCollection = new ObservableCollection<DrawingEntityViewModel>()
            };
            _drawingProject.UpdateDevices += UpdateDevices;
            DrawingEntityCollection.Add(_drawingProject);
            foreach (Drawing item in ret)
            {
                var vm = new DrawingEntityViewModel(item);
                vm.UpdateDevices += UpdateDevices;
                _drawingProject.ChildrenCollection.Add(vm);
                BuildDrawingToDevicesDictionary(vm);
            }

        }

        /// <summary>
        /// Records a drawing's full name with a null list, meaning not loaded, and does the same
        /// for all nested children. The project root node itself is never recorded.
        /// </summary>
        private void BuildDrawingToDevicesDictionary(DrawingEntityViewModel vm)
        {
            _drawingToDevices[vm.FullName] = null;
            if (vm.ChildrenCollection == null || vm.ChildrenCollection.Count == 0)
                return;
            foreach (var item in vm.ChildrenCollection)
            {
                BuildDrawingToDevicesDictionary(item);
            }
        }

        /// <summary>
        /// Entry point of the dialog. If the invoker's Init fails, a non-empty error is shown in a
        /// message box owned by the host's main window and no dialog opens. Any exception while
        /// creating or initializing the invoker also ends the call silently. On success, the window
        /// is owned by the host process's main window and shown modally.
        /// </summary>
        public static void InitCcwServices(NreDXLogicContext context)
        {
            ApplyServicesInvoker serv = null;
            string error = string.Empty;
            try
            {
                serv = new ApplyServicesInvoker(context);
                if (!serv.Init(ref error))
                {
                    if (!string.IsNullOrEmpty(error))
                        System.Windows.Forms.MessageBox.Show(
                        System.Windows.Forms.NativeWindow.FromHandle(Process.GetCurrentProcess().MainWindowHandle),
                        error, "Solbetia DesignXpert",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception)
            {
                return;
            }

            var wnd = new MainWindow();
            wnd.Init(serv);
            new System.Windows.Interop.WindowInteropHelper(wnd).Owner = Process.GetCurrentProcess().MainWindowHandle;
            wnd.ShowDialog();
        }

        private void HandleApllyButtonState(bool state)
        {
        }

        public string SearchText
        {
            get { return (string)GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        private void ComboBox_ServiceProgramsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unlike the three handlers below, a null selection is stored as null here, not as the
            // sentinel. The onsite and software fills then skip work for a null or empty program.
            var program = serviceProgramsCombo.SelectedItem as string;
            SelectedService.Program = program;
            FillHardwareServiceCombo(program);
        }

        private void ComboBox_serviceHardwareSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var hardware = serviceHardwareCombo.SelectedItem as string;
            // No selection is stored as the sentinel. The onsite list is then rebuilt for the new
            // program and hardware pair.
            SelectedService.Hardware = hardware == null ? DEFAULT_SELECTED : hardware;
            FillOnsiteFieldEnjServiceCombo();
        }

        private void ComboBox_serviceOnSiteFieldSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var field = serviceOnSiteCombo.SelectedItem as string;
            // A missing onsite selection becomes the sentinel before the software list is rebuilt
            // from all three values.
            SelectedService.OnSiteField = field == null ? DEFAULT_SELECTED : field;
            FillSoftwareServiceCombo();
        }

        /// <summary>
        /// This is the last combo in the chain, so it only records its value and refills nothing.
        /// </summary>
        private void ComboBox_softwareUpgradeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var upgrade = serviceSoftwareCombo.SelectedItem as string;
            var softValue = upgrade == null ? DEFAULT_SELECTED : upgrade;
            SelectedService.SoftwareUpgrade = softValue;
        }

        /// <summary>
        /// Handles a drawing node's UpdateDevices event. In drawing mode, the first request for a
        /// drawing loads its devices by ID and caches them under the drawing's full name. Later
        /// requests reuse that cached list. A checked drawing adds its rows; an unchecked drawing
        /// removes them.
        /// </summary>
        private void UpdateDevices(object sender, EventArgs e)
        {
            if (ShowSelectedDeviceRadioButton.IsChecked == true)
            {
                DeviceEntityCollection.Clear();
                List<DeviceEntityViewModel> list;
                // Selected-devices mode ignores the sender drawing and reloads the cached
                // selection list under the sentinel key written by ShowSelectedDeviceChecked; if
                // that key was never stored, the list is left empty.
                _drawingToDevices.TryGetValue("___SELECTED__DEVICES___", out list);
                if (list != null)
                    list.ForEach(x => DeviceEntityCollection.Add(x));
                return;
            }

            var vm = sender as DrawingEntityViewModel;
            // Nodes without an ID carry no devices, so they are ignored.
            if (vm == null || vm.ID == null)
                return;
            List<DeviceEntityViewModel> listDev;
            // Both an unknown name and a name recorded with null give null here, which starts the
            // load.
            _drawingToDevices.TryGetValue(vm.FullName, out listDev);
            if (listDev == null)
            {
                var items = _ccwApplyServices.LoadApplyServicesItems(vm.ID);
                listDev = new List<DeviceEntityViewModel>();
                items.ToList().ForEach(x => listDev.Add(CreateDeviceEntity(x)));

                if (vm != null && vm.FullName != null)
                {
                    _drawingToDevices[vm.FullName] = listDev;
                }
            }

            if (vm.IsChecked)
            {
                // Rows without a part number, such as a blank placeholder, are removed once real
                // rows are added. ToList takes a snapshot, so removing rows while looping over the
                // collection is allowed.
                _drawingToDevices[vm.FullName].ToList().ForEach(x => DeviceEntityCollection.Add(x));
                DeviceEntityCollection.ToList().ForEach(x =>
                {
                    if (string.IsNullOrEmpty(x.PartNumber))
                        DeviceEntityCollection.Remove(x);
                });
                ItemAllCollapseBtn.IsEnabled = true;
                ItemAllCheckBox.IsEnabled = true;
                FitLastColumn();
            }
            else
            {
                // Once the last row is removed, the placeholder comes back and the collapse and
                // check-all controls are disabled again.
                listDev.ForEach(x => DeviceEntityCollection.Remove(x));
                if (DeviceEntityCollection.Count == 0)
                {
                    ItemAllCollapseBtn.IsEnabled = false;
                    ItemAllCheckBox.IsEnabled = false;
                    DeviceEntityCollection.Add(_dummyDevice);
                }
                FitLastColumn();
            }
        }

        /// <summary>
        /// Applies the chosen services to the checked rows of the selected list. Every row's
        /// ApplyState is reset to INIT first, so only the rows returned by this call show a new
        /// state.
        /// </summary>
        private void ApplyButton_Click(object sender, RoutedEventArgs e)
        {
            _log.WriteInfo("Start Apply Action");
            ClearState();
            // This query is deferred; it is evaluated when ApplyServices enumerates it.
            var items = SelectedDeviceItemCollection.Where(x => x.IsChecked).Select(x => x.Source);
            var pref = new ServicePreferences
            {
                ServiceProgramDescription = SelectedService.Program == DEFAULT_SELECTED ? null : SelectedService.Program,
                OnsiteFieldEngineer = SelectedService.OnSiteField == DEFAULT_SELECTED ? null : SelectedService.OnSiteField,
                AdvHardwareReplacement = SelectedService.Hardware == DEFAULT_SELECTED ? null : SelectedService.Hardware,
                SoftwareUpdate = SelectedService.SoftwareUpgrade == DEFAULT_SELECTED ? null : SelectedService.SoftwareUpgrade,
                DurationInMonth = durationNP.Value
            };

            // When the project-defaults box is checked, these preferences are stored as the
            // project's own. LoadDefaults reads those first on the next opening.
            if (defProjCheck.IsChecked == true)
            {
                _ccwApplyServices.ProjectPreference = pref;
            }

            _log.WriteInfo($"Apply services for current selected defaults = {pref.ToString()}");
            string error = string.Empty;
            var ret = _ccwApplyServices.ApplyServices(ref error, items, pref);
            if (ret != null)
            {
                _log.WriteInfo("Update Devices after Apply action");
                UpdateDeviceViewModel(ret);
            }

            // An error reported by the invoker is shown even when some items were returned and
            // updated.
            if (!string.IsNullOrEmpty(error))
            {
                System.Windows.Forms.MessageBox.Show(error, "Solbetia DesignXpert", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The window handle exists only once the window has been created on screen; before
            // that, WindowInteropHelper.Handle is zero. Defaults load here, after Init has filled
            // the program combo.
            _ccwApplyServices.SetWindowHandle(new System.Windows.Interop.WindowInteropHelper(this).Handle);
            LoadDefaults();
        }

        /// <summary>
        /// Copies each returned item onto the top-level row whose source has the same ID. Items
        /// with no matching top-level row are skipped. Prices are formatted with two decimals and
        /// group separators, so 1234.5 becomes "1,234.50" in an en-US culture.
        /// </summary>
        private void UpdateDeviceViewModel(IEnumerable<ApplyServicesItem> ret)
        {
            foreach (var item in ret)
            {
                var vm = DeviceEntityCollection.Where(x => x.Source.ID == item.ID).FirstOrDefault();
                if (vm != null)
                {
                    _log.WriteInfo($"item.PartNumber = {item.PartNumber}, ActionStatus ={item.ActionStatus}, Status = {item.Status} ");

                    vm.ApplyState = item.ActionStatus;
                    vm.ValidState = item.Status;
                    vm.IsRoot = item.IsRoot;
                    vm.DeviceId = item.ID;
                    vm.Path = item.Path;
                    vm.PartNumber = item.PartNumber;
                    vm.Source = item;
                    vm.Duration = item.DurationInMonth.ToString();
                    vm.Quantity = item.Qty.ToString();
                    vm.UnitListPrice = $"{item.UnitPrice:N2}";
                    vm.HardwareAndSoftware = item.InstanceName;
                    vm.Total = item.TotalPriceStr;
                    vm.AdvHardwareReplacement = item.AdvHardwareReplacement;
                    vm.DurationPrice = $"{item.DurationPrice:N2}";
                    vm.Description = item.Description;
                    vm.PhysicalLocation = item.PhysicalLocation;
                    vm.PlatformType = item.PlatformType;
                    vm.ProductCategory = item.ProductCategory;
                    vm.ProgramDescription = item.ProgramDescription;
                    vm.SoftwareUpdate = item.SoftwareUpdate;
                    vm.ProductFamily = item.ProductFamily;
                    vm.OnsiteFieldEngineer = item.OnsiteFieldEngineer;
                    if (vm.ChildrenCollection != null)
                    {
                        vm.ChildrenCollection.Clear();
                    }
                    // Children are rebuilt with override set, so fresh child rows replace any
                    // cached rows with the same IDs.
                    if (item.Children != null)
                    {
                        if (vm.ChildrenCollection == null)
                            vm.ChildrenCollection = new ObservableCollection<DeviceEntityViewModel>();
                        item.Children.ToList().ForEach(x => vm.ChildrenCollection.Add(CreateDeviceEntity(x, true)));
                    }
                }
            }

            FitLastColumn();
        }

        /// <summary>
        /// Returns the cached row for an ID unless overrideIfExists is set. A second call with an
        /// ID already seen returns the first row unchanged. New rows subscribe to selection and
        /// configurator events and replace the cache entry.
        /// </summary>
        private DeviceEntityViewModel CreateDeviceEntity(ApplyServicesItem item, bool overrideIfExists = false)
        {
            DeviceEntityViewModel vm;
            if (!overrideIfExists && _deviceIdToDeviceItem.TryGetValue(item.ID, out vm))
                return vm;

            vm = new DeviceEntityViewModel(item)
            {
                ApplyState = item.ActionStatus,
                ValidState = item.Status,
                IsRoot = item.IsRoot,
                DeviceId = item.ID,
                Path = item.Path,
                PartNumber = item.PartNumber,
                Source = item,
                Duration = item.DurationInMonth.ToString(),
                Quantity = item.Qty.ToString(),
                UnitListPrice = $"{item.UnitPrice:N2}",
                HardwareAndSoftware = item.InstanceName,
                Total = item.TotalPriceStr,
                AdvHardwareReplacement = item.AdvHardwareReplacement,
                DurationPrice = $"{item.DurationPrice:N2}",
                Description = item.Description,
                PhysicalLocation = item.PhysicalLocation,
                PlatformType = item.PlatformType,
                ProductCategory = item.ProductCategory,
                ProgramDescription = item.ProgramDescription,
                SoftwareUpdate = item.SoftwareUpdate,
                ProductFamily = item.ProductFamily,
                OnsiteFieldEngineer = item.OnsiteFieldEngineer
            };

            vm.UpdateSelectedDevices += UpdateSelectedDevices;
            vm.OpenConfigurator += OpenConfigurator;
            _deviceIdToDeviceItem[item.ID] = vm;

            return vm;
        }

        private void ClearState()
        {
            // Only top-level rows are reset; child rows keep their previous ApplyState.
            if (DeviceEntityCollection != null)
                DeviceEntityCollection.ToList().ForEach(x => x.ApplyState = ApplyServicesItemActionStatus.INIT);
        }

        /// <summary>
        /// Only root devices open the configurator. The item it returns is copied back only if a
        /// top-level row has the same ID.
        /// </summary>
        private void OpenConfigurator(object sender, EventArgs e)
        {
            var vm = sender as DeviceEntityViewModel;
            if (vm == null || (!vm.IsRoot))
                return;

            var item = _ccwApplyServices.Configure(vm.Source);
            UpdateDeviceViewModel(new ApplyServicesItem[] { item });
        }

        /// <summary>
        /// Rebuilds the selected list from the checked top-level rows. It enables the action
        /// buttons when any are checked.
        /// </summary>
        private void UpdateSelectedDevices(object sender, EventArgs e)
        {
            var lst = DeviceEntityCollection.Where(x => x.IsChecked);
            if (lst == null)
                return;

            SelectedDeviceItemCollection = new ObservableCollection<DeviceEntityViewModel>(lst);
            if (SelectedDeviceItemCollection.Count > 0)
            {
                applyButton.IsEnabled = true;
                clearServicesButton.IsEnabled = true;
                clearSubscriptionsButton.IsEnabled = true;
            }
            else
            {
                // With the project-defaults box checked, Apply stays enabled even with no devices,
                // so the preferences can still be stored. An unset box state leaves Apply as it
                // was.
                if (defProjCheck.IsChecked == false)
                    applyButton.IsEnabled = false;
                clearServicesButton.IsEnabled = false;
                clearSubscriptionsButton.IsEnabled = false;
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes each column's current position back into its Index before saving, so an order
        /// dragged by the user is restored by InitComboColumnsName. Entries with no recorded column
        /// keep their old index.
        /// </summary>
        private void Save()
        {
            foreach (var item in ComboColumnNameCollection)
            {
                GridViewColumn col = null;
                if (_nameToColumn.TryGetValue(item.ResourceName, out col))
                    item.Index = Devicelv.Columns.IndexOf(col);
            }

            ComboColumnNameViewModel.SaveColumnInfo(ComboColumnNameCollection);
        }

        private void ClearServicesEvent(object sender, RoutedEventArgs e)
        {
            // Unlike Apply, this does not filter on IsChecked again; it uses the selected list as
            // last rebuilt.
            var items = SelectedDeviceItemCollection.Select(x => x.Source);
            if (items == null || items.Count() == 0)
                return;

            var ret = _ccwApplyServices.ClearServices(items);
            UpdateDeviceViewModel(ret);
        }

        private void ClearSubScriptionsEvent(object sender, RoutedEventArgs e)
        {
            var items = SelectedDeviceItemCollection.Select(x => x.Source);
            if (items == null || items.Count() == 0)
                return;

            // Works like ClearServicesEvent but asks the invoker to clear subscriptions, then
            // copies the results onto the rows.
            var ret = _ccwApplyServices.ClearSubscription(items);
            UpdateDeviceViewModel(ret);
        }

        /// <summary>
        /// Opens the button's own context menu just below the button.
        /// </summary>
        private void Filter_Click(object sender, RoutedEventArgs e)
        {
            (sender as Button).ContextMenu.IsEnabled = true;
            (sender as Button).ContextMenu.PlacementTarget = (sender as Button);
            (sender as Button).ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            (sender as Button).ContextMenu.IsOpen = true;
        }

        private void OnSearcheTextChange(object sender, TextChangedEventArgs e)
        {
            // Every change of the search text reapplies the filters to the whole device tree.
            Search(DeviceEntityCollection);
        }

        /// <summary>
        /// A row passes the filter when its own text matches the search text or when its filtered
        /// child view still has entries. Search sets the child filters before the parent's, so the
        /// child views are already filtered when this runs. With empty search text, the child
        /// view's filter is removed.
        /// </summary>
        private bool OnFilter(object item)
        {
            var vm = item as DeviceEntityViewModel;
            var cv = System.Windows.Data.CollectionViewSource.GetDefaultView(vm.ChildrenCollection);
            // When no view can be obtained for the children, the row is kept.
            if (cv == null)
                return true;
            if (string.IsNullOrEmpty(SearchText))
                cv.Filter = null;
            return vm.NameContainsText(SearchText) || !cv.IsEmpty;
        }

        /// <summary>
        /// Filters one row's children. Nested levels are handled first, then the filter is set on
        /// this level, which refreshes its view.
        /// </summary>
        private void Search(DeviceEntityViewModel device)
        {
            var col = System.Windows.Data.CollectionViewSource.GetDefaultView(device.ChildrenCollection);
            foreach (var dv in device.ChildrenCollection)
            {
                Search(dv);
            }
            col.Filter = OnFilter;
        }

        /// <summary>
        /// Applies the same depth-first filtering to the top-level rows.
        /// </summary>
        private void Search(ObservableCollection<DeviceEntityViewModel> coll)
        {
            var col = System.Windows.Data.CollectionViewSource.GetDefaultView(coll);
            foreach (var dv in coll)
            {
                Search(dv);
            }
            col.Filter = OnFilter;
        }

        /// <summary>
        /// Selected-devices mode. It reuses the cached selection list or, on the first call, loads
        /// the items with a null drawing ID and caches a snapshot under the sentinel key. If
        /// nothing is loaded, it returns before the tree and buttons are changed.
        /// </summary>
        private void ShowSelectedDeviceChecked(object sender, RoutedEventArgs e)
        {
            HasDeviceSelected = _ccwApplyServices.HasSelection;
            List<DeviceEntityViewModel> list;
            if (_drawingToDevices.TryGetValue("___SELECTED__DEVICES___", out list))
            {
                DeviceEntityCollection.Clear();
                list.ForEach(x => DeviceEntityCollection.Add(x));
            }
            else
            {
                var items = _ccwApplyServices.LoadApplyServicesItems(null);
                if (items == null || items.Count() == 0)
                    return;

                DeviceEntityCollection.Clear();
                items.ToList().ForEach(x => DeviceEntityCollection.Add(CreateDeviceEntity(x)));
                _drawingToDevices["___SELECTED__DEVICES___"] = DeviceEntityCollection.ToList();
            }

            // The tree is disabled in this mode, and all its checks are cleared.
            myTreeView.IsEnabled = false;
            proApplyRB.IsChecked = false;
            ItemAllCollapseBtn.IsEnabled = true;
            ItemAllCheckBox.IsEnabled = true;
            RemoveCheckOfTree();
        }
        /// <summary>
        /// Project mode. Rows are reset to the placeholder only when there is no device selection.
        /// Otherwise the rows of the selection stay listed until drawing checks change them. The
        /// tree is enabled, and all its checks are cleared.
        /// </summary>
        private void ShowToProjectChecked(object sender, RoutedEventArgs e)
        {
            ShowSelectedDeviceRadioButton.IsChecked = false;
            if (DeviceEntityCollection != null && DeviceEntityCollection.Count > 0 && !HasDeviceSelected)
            {
                DeviceEntityCollection.Clear();
                ItemAllCollapseBtn.IsEnabled = false;
                ItemAllCheckBox.IsEnabled = false;
                DeviceEntityCollection.Add(_dummyDevice);
            }
            myTreeView.IsEnabled = true;
            RemoveCheckOfTree();
        }

        private void RemoveCheckOfTree()
        {
            foreach (var item in myTreeView.Items)
            {
                RemoveCheckOfTreeWithSubItem(item as DrawingEntityViewModel);
            }
        }

        /// <summary>
        /// Clears the checks depth-first, so children are cleared before their parent.
        /// </summary>
        private void RemoveCheckOfTreeWithSubItem(DrawingEntityViewModel drawingEntityViewModel)
        {
            if (drawingEntityViewModel.ChildrenCollection != null && drawingEntityViewModel.ChildrenCollection.Count > 0)
            {
                foreach (var item in drawingEntityViewModel.ChildrenCollection)
                {
                    RemoveCheckOfTreeWithSubItem(item);
                }
            }

            drawingEntityViewModel.IsChecked = false;
        }

        /// <summary>
        /// Clicking the same header again flips the sort direction; a different header starts
        /// ascending. The header's Tag names the property to sort by, so a header without a Tag is
        /// not sorted. An arrow template marks the sorted header and is removed from the previous
        /// one.
        /// </summary>
        private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            var headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked == null || headerClicked.Role == GridViewColumnHeaderRole.Padding)
                return;

            ListSortDirection direction;
            if (headerClicked != _lastHeaderClicked)
            {
                direction = ListSortDirection.Ascending;
            }
            else
            {
                direction = _lastDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            }

            _headerName = headerClicked.Tag as string;
            if (string.IsNullOrEmpty(_headerName))
                return;

            Sort(_headerName, direction, DeviceEntityCollection);

            _headerTemplate = headerClicked.Column.HeaderTemplate = direction == ListSortDirection.Ascending ? Resources["HeaderTemplateArrowUp"] as DataTemplate : Resources["HeaderTemplateArrowDown"] as DataTemplate;

            // Remove arrow from previously sorted header 
            if (_lastHeaderClicked != null && _lastHeaderClicked != headerClicked)
            {
                _lastHeaderClicked.Column.HeaderTemplate = null;
            }

            _lastHeaderClicked = headerClicked;
            _lastDirection = direction;
        }

        /// <summary>
        /// Sorts the default view of the list, then does the same for every row's children, so
        /// every nesting level uses one key. A null or empty list, or one whose first item is null,
        /// is left unsorted.
        /// </summary>
        private void Sort(string sortBy, ListSortDirection direction, ObservableCollection<DeviceEntityViewModel> deviceEntityCollection)
        {
            if (deviceEntityCollection == null || deviceEntityCollection.Count < 1 || deviceEntityCollection[0] == null)
                return;
            var dataView = System.Windows.Data.CollectionViewSource.GetDefaultView(deviceEntityCollection);
            if (dataView == null)
                return;
            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Add(sd);
            dataView.Refresh();

            foreach (DeviceEntityViewModel childDevice in deviceEntityCollection)
            {
                Sort(sortBy, direction, childDevice.ChildrenCollection);
            }

        }

        /// <summary>
        /// Sorts the rows again by the last header and direction clicked; it is called when the
        /// list is unloaded.
        /// </summary>
        private void SaveLastSort()
        {
            if (string.IsNullOrEmpty(_headerName))
                return;
            Sort(_headerName, _lastDirection, DeviceEntityCollection);
        }


        private void Tlv_Unloaded(object sender, RoutedEventArgs e)
        {
            SaveLastSort();
        }

        /// <summary>
        /// Checking the project-defaults box always enables Apply. Unchecking it disables Apply
        /// only when the selected list exists and is empty.
        /// </summary>
        private void defProjCheck_Checked(object sender, RoutedEventArgs e)
        {
            applyButton.IsEnabled = true;
        }

        private void defProjCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            if (SelectedDeviceItemCollection != null && SelectedDeviceItemCollection.Count == 0)
                applyButton.IsEnabled = false;
        }

        private void ItemAllCollapseBtn_Click(object sender, RoutedEventArgs e)
        {
            CollapseButtonHadle();
        }

        /// <summary>
        /// Applies _collapse as the expanded state of all rows, scrolls the header viewer to the
        /// top when expanding, then flips the flag. Tracing from the start value true: the first
        /// press expands, sets CollapsedAll false and hides the rectangle. The second press
        /// collapses, and the rectangle shows again.
        /// </summary>
        private void CollapseButtonHadle()
        {
            ItemAllCollapseBtn.ToolTip = _collapse ? "Collapse all" : "Expand All";

            ExpandAndCollapse(DeviceEntityCollection);
            if (_collapse)
            {
                var scrollViewer = Devicelv.Template.FindName("PART_HeaderScrollViewer", Devicelv) as ScrollViewer;
                scrollViewer.ScrollToTop();
            }
            CollapsedAll = _collapse = !_collapse;
            rectangle.Visibility = !_collapse ? Visibility.Hidden : Visibility.Visible;
        }

        /// <summary>
        /// Only rows whose state actually changes are visited. A row already in the target state is
        /// skipped together with its children.
        /// </summary>
        private void ExpandAndCollapse(IEnumerable<DeviceEntityViewModel> collection)
        {
            if (collection == null || collection.Count() == 0) return;

            foreach (DeviceEntityViewModel item in collection.Cast<DeviceEntityViewModel>().Where(item => item.IsExpanded != _collapse))
            {
                item.IsExpanded = _collapse;
                ExpandAndCollapse(item.ChildrenCollection);
            }
        }

        private void CollapseTreeviewItems(TreeViewItem Item)
        {
            // Collapses the item and, recursively, each child container that the device list has
            // generated.
            Item.IsExpanded = false;
            foreach (var item in Item.Items)
            {
                DependencyObject Obje = Devicelv.ItemContainerGenerator.ContainerFromItem(item);
                if (Obje != null)
                {
                    ((TreeViewItem)Obje).IsExpanded = false;
                    if (((TreeViewItem)Obje).HasItems)
                        CollapseTreeviewItems(((TreeViewItem)Obje));
                }
            }
        }

        /// <summary>
        /// Sets every row to the box's state. Items enumerates the current view, so rows hidden by
        /// the search filter are left as they are.
        /// </summary>
        private void ItemAllCheckBox_Click(object sender, RoutedEventArgs e)
        {
            ItemAllCheckBox.ToolTip = ItemAllCheckBox.IsChecked.Value ? "Remove Check All" : "Check all";

            foreach (var item in Devicelv.Items)
            {
                (item as DeviceEntityViewModel).IsChecked = ItemAllCheckBox.IsChecked.Value;
            }
        }

        private void Devicelv_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            FitLastColumn();
        }

        /// <summary>
        /// Hides each grid column that has no shown entry with the same display name by giving it
        /// width 0. A matched column gets its entry's width, and the column with an empty header
        /// gets 56. The space left over, minus 10 and never below 0, goes to the last shown entry
        /// in collection order. For example, with the default columns, 56+4×150+3×100 = 956. A list
        /// width of 1200 leaves 244, and Total grows by 234.
        /// </summary>
        private void FitLastColumn()
        {
            var listOfColumns = ComboColumnNameCollection.Where(x => x.IsChecked);
            if (listOfColumns == null || listOfColumns.Count() == 0)
                return;

            if (Devicelv.ActualWidth == double.NaN)
                Devicelv.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            var ActualWidth = Devicelv.ActualWidth;
            var headersWidth = 0.0;

            foreach (GridViewColumn Gvc in Devicelv.Columns)
            {
                // Each column header must be a GridViewColumnHeader whose content is the display
                // name text.
                var headerName = (Gvc.Header as GridViewColumnHeader).Content as string;
                foreach (var combo in listOfColumns)
                {
                    if (string.IsNullOrEmpty(headerName) || combo.DisplayName == headerName)
                    {
                        Gvc.Width = string.IsNullOrEmpty(headerName) ? 56 : combo.Width;
                        headersWidth += Gvc.Width;
                        MaxColWidth = Gvc.ActualWidth;
                        break;
                    }
                    Gvc.Width = 0;
                }
            }

            var last = listOfColumns.Last();
            var lastColumnName = last.ResourceName;
            var extraSpace = ActualWidth - headersWidth;
            _nameToColumn[lastColumnName].Width += extraSpace - 10 < 0 ? 0 : extraSpace - 10;
        }

        /// <summary>
        /// Walks up the visual tree from the resize gripper to its column header and returns if
        /// none is found. A drag that would make the column narrower than 150 is marked handled.
        /// The header's current width is copied to the matching entry, so later fits and Save use
        /// the width set by the user.
        /// </summary>
        private void PART_HeaderGripper_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            DependencyObject obj = sender as DependencyObject;
            do
            {
                obj = System.Windows.Media.VisualTreeHelper.GetParent(obj);
                if (obj == null)
                    return;
            }
            while (obj.GetType() != typeof(GridViewColumnHeader));
            GridViewColumnHeader header = obj as GridViewColumnHeader;
            if ((header.ActualWidth + e.HorizontalChange) < 150)
                e.Handled = true;
            string headerName = header.Content as string;
            ComboColumnNameCollection.Where(x => x.DisplayName == headerName).ToList().ForEach(x => x.Width = header.ActualWidth);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stores the column order and widths when the dialog closes.
            Save();
        }

        private void HelpExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            const string HelpID = "Cisco Service Configuration";
            // Any exception from the help system is swallowed, so a failing help call does not
            // close the dialog.
            try
            {
                HelpManager.RunHelp(HelpID);
            }
            catch (Exception)
            {
            }
        }
    }
}
