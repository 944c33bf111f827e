/*
 * Floating DevExpress docking panel for errors, shown or hidden through Show, with its dock guides
 * suppressed.
 */
using System.Windows;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using Solbetia.DeviceConfiguration.ViewModels;

namespace Solbetia.DeviceConfiguration.Views
{
    /// <summary>
    /// Interaction logic for ErrorControl.xaml
    /// </summary>
    public partial class ErrorControl
    {
        private const int ErrorWindowWidthDefault = 200;

        public ErrorControlVm ViewModel { get; set; }

        public ErrorControl()
        {
            InitializeComponent();
        }

        private void ErrorControlManager_Closed(object sender, DockItemClosedEventArgs e)
        {
            // Closing the panel is undone and replaced by hiding it, so the errors button can show
            // the same panel again.
            ErrorPanel.Closed = false;
            Show(0d, false);
        }

        private void LayoutPanel_ShowingDockHints(object sender, ShowingDockHintsEventArgs e)
        {
            // All four side dock guides are hidden while the panel is being dragged.
            e.Hide(DockGuide.Left);
            e.Hide(DockGuide.Right);
            e.Hide(DockGuide.Top);
            e.Hide(DockGuide.Bottom);
        }

        public void Show(double height, bool bShow = true)
        {
            Visibility = bShow ? Visibility.Visible : Visibility.Hidden;
            // Size is applied only when showing; hiding keeps the last float size.
            if (bShow) SetSize(height);
        }

        private void SetSize(double height)
        {
            // Each show resets the float position as well as the size; the width stays fixed at
            // 200.
            ErrorControlGroup.FloatLocation = new Point(-100, 20);
            ErrorControlGroup.FloatSize = new Size(ErrorWindowWidthDefault, height);
        }
    }
}
