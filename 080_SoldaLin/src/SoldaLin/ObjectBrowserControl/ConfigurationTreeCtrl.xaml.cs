/*
 * Shows a device hierarchy and reports which device is selected, by name. The control is its own
 * data context, so bindings in its markup resolve to RootDevNode, a collection holding the root
 * device. Setting RootDev swaps in a new one-item collection and raises PropertyChanged so those
 * bindings refresh. ConfigureDevice copies a Device and its physical children recursively, and the
 * selection handler turns the chosen node into a SelectedItemChanged event.
 */
using NreAPI;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace SoldaLin.ObjectBrowserControl
{
    /// <summary>
    /// Interaction logic for ConfigurationTreeCtrl.xaml
    /// </summary>
    public partial class ConfigurationTreeCtrl : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<SelectedItemEventArgs> SelectedItemChanged;

        ObservableCollection<ConfigureDevice> _rootDevNode;
        public ObservableCollection<ConfigureDevice> RootDevNode
        {
            get { return _rootDevNode; }
            set
            {
                _rootDevNode = value;
                // Raised only when something has subscribed.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(RootDevNode)));
            }
        }

        private ConfigureDevice _rootDev;
        public ConfigureDevice RootDev
        {
            get
            {
                return _rootDev;
            }
            set
            {
                _rootDev = value;
                // Replaces the whole collection, not just its item, so the RootDevNode setter runs
                // and raises PropertyChanged.
                this.RootDevNode = new ObservableCollection<ConfigureDevice>() { value };
            }
        }

        public ConfigurationTreeCtrl()
        {
            InitializeComponent();


            // The fields are set directly here, so no PropertyChanged is raised for this initial
            // tree of Device1 with comp1 to comp4 below it and comp5 under comp4.
            _rootDevNode = new ObservableCollection<ConfigureDevice>();

            _rootDev = new ConfigureDevice { DeviceName = "Device1" };
            _rootDev.Children = new ObservableCollection<ConfigureDevice>();
            _rootDev.Children.Add(new ConfigureDevice { DeviceName = "comp1" });
            _rootDev.Children.Add(new ConfigureDevice { DeviceName = "comp2" });
            _rootDev.Children.Add(new ConfigureDevice { DeviceName = "comp3" });
            _rootDev.Children.Add(new ConfigureDevice { DeviceName = "comp4", Children = new ObservableCollection<ConfigureDevice>() { new ConfigureDevice { DeviceName = "comp5" } } });
            _rootDevNode.Add(_rootDev);

            // Bindings made before this line would have no source, so it follows the tree setup.
            this.DataContext = this;
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemEventArgs args = new SelectedItemEventArgs();
                ConfigureDevice dev = e.NewValue as ConfigureDevice;
                // If the new selection is not a ConfigureDevice, or is null, the event is still
                // raised with SelectedDevice left null.
                if (dev != null)
                {
                    args.SelectedDevice = dev.DeviceName;
                }
                SelectedItemChanged(this, args);
            }
        }
    }
    public class SelectedItemEventArgs : EventArgs
    {
        public SelectedItemEventArgs() : base() { }
        public String SelectedDevice { get; set; }
    }

    public class ConfigureDevice
    {
        public String DeviceName { get; set; }
        public ObservableCollection<ConfigureDevice> Children { get; set; }

        /// <summary>
        /// Children stays null unless it is assigned.
        /// </summary>
        public ConfigureDevice() { }
        public ConfigureDevice(Device dev)
        {
            this.DeviceName = dev.DeviceName;
            // Each child is converted by the same constructor, so the copy is as deep as the
            // device hierarchy.
            var devices = dev.GetPhysicalSons(false).Cast<Device>();
            this.Children = new ObservableCollection<ConfigureDevice>(devices.Select(d => new ConfigureDevice(d)));
        }
    }
}
