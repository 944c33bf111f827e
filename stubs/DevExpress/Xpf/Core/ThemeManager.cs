// Stands in for DevExpress.Xpf.Core theming (ThemeManager, Theme, ApplicationThemeHelper): the theme names are
// kept where they are set; there are no DevExpress themes to draw with, so nothing else happens.
using System.Windows;

namespace DevExpress.Xpf.Core
{
    public class Theme
    {
        public static readonly Theme Office2010Silver = new Theme("Office2010Silver");

        public Theme(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public partial class ThemeManager : DependencyObject
    {
        public static readonly DependencyProperty ThemeNameProperty =
            DependencyProperty.RegisterAttached("ThemeName", typeof(string), typeof(ThemeManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static string GetThemeName(DependencyObject obj)
        {
            return (string)obj.GetValue(ThemeNameProperty);
        }

        public static void SetThemeName(DependencyObject obj, string value)
        {
            obj.SetValue(ThemeNameProperty, value);
        }

        public static void SetTheme(DependencyObject obj, Theme theme)
        {
            SetThemeName(obj, theme == null ? null : theme.Name);
        }
    }

    public static class ApplicationThemeHelper
    {
        public static string ApplicationThemeName { get; set; }
    }
}
