/*
 * Shows a discovered Device as a tree of INode components, together with the attribute map of the
 * selected node, and exports the device to a JSON file. The device constructor builds the tree
 * with NodeTreeBuilder and selects its first node. Setting SelectedNode rebuilds
 * SelectedComponentAttributes and clears SelectedAttribute. GenerateJsonCommand asks for a target
 * file, after a license check when licensing is limited, remembers the chosen folder and
 * serializes the device along with the current NodeTree. Failures while building the tree, reading
 * attributes or exporting are logged rather than thrown.
 */
using DevExpress.Mvvm;
using Microsoft.Win32;
using NDEngine.General;
using NDEngine.Utils;
using NDUIApp.WPF.Utils;
using NDUIApp.WPF.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using log4net;
using SyriVo.Auth;

namespace NDUIApp.WPF.ViewModels
{
    class DeviceDetailsViewModel : ViewModelBase
    {
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private Device _device;
        /// <summary>
        /// Starts as an empty collection so the design-time constructor can add to it, and so the
        /// tree is empty rather than null when building is skipped or fails.
        /// </summary>
        private ObservableCollection<INode> _nodeTree = new ObservableCollection<INode>();
        private Dictionary<string, string> _selectedComponentAttributes;
        private INode _selectedNode;
        private Object _selectedAttribute;


        public DelegateCommand GenerateJsonCommand { get; private set; }

        public ObservableCollection<INode> NodeTree
        {
            get
            {
                return _nodeTree;
            }
            set
            {
                if(_nodeTree != value)
                {
                    _nodeTree = value;
                    RaisePropertyChanged("NodeTree");
                }
            }
        }

        public object SelectedAttribute
        {
            get
            {
                return _selectedAttribute;
            }
            set
            {
                if (_selectedAttribute != value)
                {
                    _selectedAttribute = value;
                    RaisePropertyChanged("SelectedAttribute");
                }
            }
        }

        public INode SelectedNode
        {
            get
            {
                return _selectedNode;
            }
            set
            {
                if(_selectedNode != value)
                {
                    _selectedNode = value;
                    RaisePropertyChanged("SelectedNode");
                    // Clearing the selection leaves the previous attribute map in place.
                    if(_selectedNode != null)
                    {
                        SelectedComponentAttributes = GetSelectedComponentAttributes();
                        SelectedAttribute = null;
                    }
                }
            }
        }

        public Dictionary<string, string> SelectedComponentAttributes
        {
            get
            {
                return _selectedComponentAttributes;
            }
            set
            {
                if(_selectedComponentAttributes != value)
                {
                    _selectedComponentAttributes = value;
                    RaisePropertyChanged("SelectedComponentAttributes");
                }
            }
        }

        public DeviceDetailsView CurrentView { get; internal set; }

        /// <summary>
        /// Design-time data only. GenerateJsonCommand stays null in this constructor.
        /// </summary>
        public DeviceDetailsViewModel()
        {
            if(IsInDesignMode)
            {
                EntityNode entityNode = new EntityNode() {
                    Name = "Comp1"
                };
                entityNode.Children.Add(new EntityNode()
                {
                    Name = "SubComp-1"
                });
                NodeTree.Add(entityNode);
                SelectedNode = entityNode;
            }
        }

        public DeviceDetailsViewModel(Device device)
        {

            GenerateJsonCommand = new DelegateCommand(OnGenerateJsonCommand);

            _device = device;
            // When the Id is -1 no tree is built, so NodeTree stays empty and nothing is selected.
            if (device.Id != -1)
            {
                try
                {
                    NodeTree = NodeTreeBuilder.BuildNodeTree(device, null);
                    RaisePropertyChanged("NodeTree");
                    SelectedNode = NodeTree.FirstOrDefault();

                }
                catch (Exception exp)
                {
                    _log.ErrorFormat("{0}: Exception while trying to build configuration tree for device. <Exception = {1}>",
                        device.IP,
                        exp);
                }
            }
        }

        /// <summary>
        /// Starts from the attributes exported from the node. For the root node it passes the
        /// device's default category and then adds device-level entries, which overwrite any
        /// exported keys of the same name. "Vendor by MAC" is added only when it differs from the
        /// calculated vendor: "Cisco" against "Cisco" adds nothing. If an exception occurs,
        /// whatever was collected before it is returned.
        /// </summary>
        private Dictionary<string, string> GetSelectedComponentAttributes()
        {
            Dictionary<string, string> entityAttributes = new Dictionary<string, string>();
            try
            {
                if (SelectedNode != null)
                {
                    //Export attributes
                    entityAttributes = INodeHelper.GetExportedAttributes(SelectedNode, true, (SelectedNode.IsRoot && _device != null) ? NDSerializeHelper.GetDefaultCategory(_device) : null);
                    if (SelectedNode.IsRoot)
                    {
                        if (!String.IsNullOrEmpty(_device.Description))
                            entityAttributes["Description"] = _device.Description;

                        if (!String.IsNullOrEmpty(_device.SysOID))
                            entityAttributes["SysOID"] = _device.SysOID;

                        if (!String.IsNullOrEmpty(_device.CalculatedVendor))
                            entityAttributes["Vendor"] = _device.CalculatedVendor;

                        if (!String.IsNullOrEmpty(_device.VendorByMAC) && (_device.VendorByMAC != _device.CalculatedVendor))
                            entityAttributes["Vendor by MAC"] = _device.VendorByMAC;

                        if (!String.IsNullOrEmpty(_device.Name))
                            entityAttributes["Name"] = _device.Name;
                    }
                }
            }
            catch(Exception exp)
            {
                _log.ErrorFormat("{0}: Exception while trying to build attributes tree for device. <Exception = {1}>",
                        _device?.IP,
                        exp);
            }

            return entityAttributes;
        }

        private void OnGenerateJsonCommand()
        {
            // When licensing is limited, the export goes ahead only if CheckLicense returns a
            // token whose status is Connected. Otherwise it returns silently.
            if (LocalAppSetting.IsLicenseLimited)
            {
                TokenInfo gpr = PocViewModel.CheckLicense(true);
                if (gpr == null || gpr.Status != AuthStatus.Connected)
                    return;
            }

            try
            {

                // Create SaveFileDialog
                SaveFileDialog dlg = new SaveFileDialog();
                // Set filter for file extension and default file extension
                dlg.Filter = "Json file|*.json";
                dlg.Title = "Save device Json file";
                dlg.FileName = _device.IP?.ToString() + ".json";
                dlg.InitialDirectory = LocalAppSetting.InitalExportJsonDirectory;
                // Display SaveFileDialog by calling ShowDialog method 
                var result = dlg.ShowDialog(CurrentView);

                // ShowDialog returns a nullable bool, and only true means the user confirmed a
                // file.
                if(result == true)
                {
                    string jsonFilePath = dlg.FileName;
                    // The folder is remembered so the next export dialog opens there.
                    LocalAppSetting.InitalExportJsonDirectory = Path.GetDirectoryName(jsonFilePath);
                    SerializeDeviceData(jsonFilePath);
                }
            }
            catch (Exception exp)
            {
                // log exception
                _log.ErrorFormat("{0}: Failed to create device JSON <Exception = {1}>",
                    _device?.IP, exp);
            }
        }

        private void SerializeDeviceData(string outputFilePath)
        {
            // Serializes the tree currently held in NodeTree rather than rebuilding it from the
            // device.
            NDSerializeHelper.SerializeDeviceData(_device, NodeTree, outputFilePath, null);
        }
    }
}
