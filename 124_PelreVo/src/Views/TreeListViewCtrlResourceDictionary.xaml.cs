/*
 * Code-behind for a resource dictionary; the constructor calls InitializeComponent to load the
 * markup that declares its resources.
 */
using System.Windows;
using System.Windows.Controls;

namespace PelreVo.Views
{
    public partial class TreeListViewCtrlResourceDictionary : ResourceDictionary
    {
        public TreeListViewCtrlResourceDictionary()
        {
            InitializeComponent();
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {

        }
    }
}
