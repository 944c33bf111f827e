// Stands in for DevExpress.Xpf.Editors.ListBoxEdit's selection (SelectionMode, SelectedIndex, SelectedItems,
// SelectedIndexChanged), as 183's list picker uses it: the selected index points into ItemsSource, the selected
// items are kept in a list, and a change raises SelectedIndexChanged.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public partial class ListBoxEdit
    {
        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register("SelectionMode", typeof(SelectionMode), typeof(ListBoxEdit), new PropertyMetadata(SelectionMode.Single));

        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(ListBoxEdit), new PropertyMetadata(-1, OnSelectedIndexChanged));

        public SelectionMode SelectionMode { get { return (SelectionMode)GetValue(SelectionModeProperty); } set { SetValue(SelectionModeProperty, value); } }

        public int SelectedIndex { get { return (int)GetValue(SelectedIndexProperty); } set { SetValue(SelectedIndexProperty, value); } }

        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        public event RoutedEventHandler SelectedIndexChanged;

        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ListBoxEdit edit = (ListBoxEdit)d;
            int index = (int)e.NewValue;
            object item = index < 0 || edit.ItemsSource == null ? null : edit.ItemsSource.Cast<object>().ElementAtOrDefault(index);
            edit.SelectedItems.Clear();
            if (item != null)
            {
                edit.SelectedItems.Add(item);
            }
            // Only index changes sync here: setting EditValue or SelectedItem leaves SelectedIndex
            // as it was, while ListBoxEdit updates it.
            edit.SelectedItem = item;
            edit.SelectedIndexChanged?.Invoke(edit, new RoutedEventArgs());
        }
    }
}
