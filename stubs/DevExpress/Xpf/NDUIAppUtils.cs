// Stands in for DevExpress.Xpf.Utils.ControlExtensions, as 075 (NDUIApp.WPF) uses it: a control's default
// style key (the key of the theme style it takes), set from outside the control.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Utils
{
    public static class ControlExtensions
    {
        private static readonly DependencyProperty DefaultStyleKey = (DependencyProperty)typeof(FrameworkElement)
            .GetField("DefaultStyleKeyProperty", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);

        public static void SetDefaultStyleKey(Control control, Type key)
        {
            control.SetValue(DefaultStyleKey, key);
        }
    }
}
