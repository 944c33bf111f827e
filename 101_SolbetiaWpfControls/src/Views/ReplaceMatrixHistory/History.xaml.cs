/*
 * Two history views. History is a window that binds a HistoryDeviceVm as its DataContext.
 * HistoryControl restores the HistoryDevices grid layout when it is built, and on Close it saves
 * the layout, disposes the grid and closes its hosting window.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Solbetia.DX.DAL.Utils;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Base.Utils;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.ReplaceMatrixHistory;

namespace Solbetia.WpfControls.Views.ReplaceMatrixHistory
{
    /// <summary>
    /// Interaction logic for History.xaml
    /// </summary>
    [SuppressMessage("ReSharper", "ImplicitlyCapturedClosure")]
    public partial class History : ElterixWindow
    {
        public History(HistoryDeviceVm vm, string title = null) : base(title)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }

    /// <summary>
    /// Interaction logic for HistoryControl.xaml
    /// </summary>
    public partial class HistoryControl : UserControl
    {
        public HistoryControl()
        {
            InitializeComponent();
            // The saved layout is applied right after InitializeComponent creates the
            // HistoryDevices grid.
            GridSerializerUtils.LoadGridSerializationFromXml(HistoryDevices);
           
        }

        private void ButtonClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The layout is saved before Dispose, which must run last on the grid. There is no
            // cancel path, so every close through this button saves the layout.
            GridSerializerUtils.SaveGridSerializationToXml(HistoryDevices);
            HistoryDevices.Dispose();
            // The hosting window is found from Parent. If there is none, the grid is still
            // disposed but nothing is closed.
            var parent = System.Windows.Window.GetWindow(Parent);

            parent?.Close();
        }
    }
}
