/*
 * Window that hosts the file repository control and gives one HubFilesDataVm both to the window's
 * bindings and to the control's ViewModel property, which the control's handlers use.
 */
using System.Windows;
using System.Windows.Controls;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Base.Controls;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;

namespace Solbetia.WpfControls.Views.HubProjectRepository
{
    /// <summary>
    /// Interaction logic for HubFileRepositoryWindow.xaml
    /// </summary>
    public partial class HubFileRepositoryWindow : ElterixWindow
    {
        public HubFileRepositoryWindow(HubFilesDataVm vm, string title) : base(title)
        {
            InitializeComponent();
            DataContext = vm;
            // FindName looks up the element named in the XAML; if it returns null, the control's
            // ViewModel stays unset.
            HubFileRepositoryControl tempControl = (HubFileRepositoryControl)this.FindName("fileRrepositoryCtrl");
            if (tempControl != null)
                tempControl.ViewModel = vm;
        }
    }
}
