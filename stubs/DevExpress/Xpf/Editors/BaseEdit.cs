// Stands in for the DevExpress.Xpf.Editors base editor (BaseEdit, IBaseEdit, style settings): an editor keeps
// its EditValue and its StyleSettings; the settings only choose a look, so they carry no behaviour here.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public interface IBaseEdit
    {
        object EditValue { get; set; }

        bool Focusable { get; set; }
    }

    public abstract class BaseEditStyleSettings : DependencyObject
    {
    }

    public class BaseEdit : Control, IBaseEdit
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof(object), typeof(BaseEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged));

        public static readonly DependencyProperty StyleSettingsProperty =
            DependencyProperty.Register("StyleSettings", typeof(BaseEditStyleSettings), typeof(BaseEdit));

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(BaseEdit));

        public object EditValue { get { return GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }

        public BaseEditStyleSettings StyleSettings { get { return (BaseEditStyleSettings)GetValue(StyleSettingsProperty); } set { SetValue(StyleSettingsProperty, value); } }

        public bool IsReadOnly { get { return (bool)GetValue(IsReadOnlyProperty); } set { SetValue(IsReadOnlyProperty, value); } }

        /// <summary>
        /// Invoked as a plain CLR event with no RoutedEvent set, so it reaches only handlers on
        /// this editor and does not route through the tree as the DevExpress routed
        /// EditValueChanged does.
        /// </summary>
        public event EditValueChangedEventHandler EditValueChanged;

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue);
        }

        protected virtual void OnEditValueChanged(object oldValue, object newValue)
        {
            if (EditValueChanged != null)
            {
                EditValueChanged(this, new EditValueChangedEventArgs(oldValue, newValue));
            }
        }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }
}
