/*
 * Attached string property Name, with an empty string as default, that NoBindingGroupGrid compares
 * against its HiddenColumns list to decide which columns to collapse.
 */
using System.Windows;

namespace Solbetia.Guided.Config.View
{
    public class DataGridUtil
    {
        public static readonly DependencyProperty NameProperty = DependencyProperty.RegisterAttached("Name", typeof(string), typeof(DataGridUtil),
            new UIPropertyMetadata(string.Empty));

        public static string GetName(DependencyObject obj)
        {
            return (string)obj.GetValue(NameProperty);
        }

        public static void SetName(DependencyObject obj, string value)
        {
            obj.SetValue(NameProperty, value);
        }
    }
}
