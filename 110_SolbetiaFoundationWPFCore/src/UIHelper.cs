using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Solbetia.Foundation.WPF.Core
{
    /// <summary>
    /// Visual-tree look-ups the drag-and-drop feedback and the viewport use, and the designer check the
    /// localization extensions use.
    /// </summary>
    public static class UIHelper
    {
        public static bool IsInDesignMode()
        {
            return DesignerProperties.GetIsInDesignMode(new DependencyObject());
        }

        /// <summary>
        /// The nearest visual parent of the given type, or null.
        /// </summary>
        public static T FindVisualAncestorByType<T>(DependencyObject element) where T : DependencyObject
        {
            DependencyObject current = element == null ? null : VisualTreeHelper.GetParent(element);
            while (current != null)
            {
                T match = current as T;
                if (match != null)
                {
                    return match;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            return null;
        }

        /// <summary>
        /// The first visual child of the given type, searched depth first, or null.
        /// </summary>
        public static T FindVisualDescendantByType<T>(DependencyObject element) where T : DependencyObject
        {
            if (element == null)
            {
                return null;
            }
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                T match = child as T ?? FindVisualDescendantByType<T>(child);
                if (match != null)
                {
                    return match;
                }
            }
            return null;
        }
    }
}
