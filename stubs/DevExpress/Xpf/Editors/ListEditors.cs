// Stands in for the DevExpress.Xpf.Editors list editors (ListBoxEdit, ComboBoxEdit, their items and list style
// settings): an editor keeps its items source and its selected item, which is also its EditValue.
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public class ListBoxEditStyleSettings : BaseEditStyleSettings
    {
    }

    public class CheckedListBoxEditStyleSettings : ListBoxEditStyleSettings
    {
    }

    public class RadioListBoxEditStyleSettings : ListBoxEditStyleSettings
    {
    }

    public partial class ListBoxEdit : BaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ListBoxEdit));

        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }

        /// <summary>
        /// Only writes EditValue; SelectedIndex and SelectedItems stay as they were, whereas
        /// DevExpress keeps the three in step.
        /// </summary>
        public object SelectedItem { get { return EditValue; } set { EditValue = value; } }
    }

    public class LookUpEditBase : PopupBaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(LookUpEditBase));

        public object ItemsSource { get { return GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }

        public object SelectedItem { get { return EditValue; } set { EditValue = value; } }
    }

    public class ComboBoxEdit : LookUpEditBase
    {
    }

    public class ListBoxEditItem : ListBoxItem
    {
    }

    public class ComboBoxEditItem : ListBoxEditItem
    {
    }

    public class ListBoxRadioButton : RadioButton
    {
    }
}
