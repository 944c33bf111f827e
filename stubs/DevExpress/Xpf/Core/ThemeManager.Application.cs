// Stands in for DevExpress.Xpf.Core.ThemeManager.ApplicationThemeName: the theme every window of
// the application takes; it is kept, and drawing with it is the real suite's part.
namespace DevExpress.Xpf.Core
{
    public partial class ThemeManager
    {
        public static string ApplicationThemeName { get; set; }
    }
}
