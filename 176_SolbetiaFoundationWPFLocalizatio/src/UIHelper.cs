using System.ComponentModel;
using System.Windows;

namespace Solbetia.Foundation.WPF.Core
{
    /// <summary>
    /// Declared nowhere (the localization extensions name it in Solbetia.Foundation.WPF.Core, whose
    /// part, 110, does not hold it): tells whether the code runs inside the XAML designer.
    /// </summary>
    public static class UIHelper
    {
        public static bool IsInDesignMode()
        {
            return DesignerProperties.GetIsInDesignMode(new DependencyObject());
        }
    }
}
