// Stands in for more of DevExpress.Xpf.Bars, as 101 (Solbetia.WpfControls) uses it: an item's visibility and a
// button item's command, run when the item is clicked.
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Bars
{
    public abstract partial class BarItem
    {
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(BarItem), new PropertyMetadata(true));

        public bool IsVisible { get { return (bool)GetValue(IsVisibleProperty); } set { SetValue(IsVisibleProperty, value); } }
    }

    public partial class BarButtonItem
    {
        public BarButtonItem()
        {
            ItemClick += (sender, e) =>
            {
                if (Command != null && Command.CanExecute(null))
                    Command.Execute(null);
            };
        }

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(BarButtonItem));

        public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
    }
}
