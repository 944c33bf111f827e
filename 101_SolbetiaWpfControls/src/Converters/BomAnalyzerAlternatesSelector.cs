/*
 * Exposes two template properties for XAML to set. Template choice is left to the base
 * DataTemplateSelector, and the catch path repeats that same base call.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Converters
{
     public class BomAnalyzerAlternatesSelector : DataTemplateSelector
    {
        public DataTemplate RegularPanelTemplate { get; set; }
        public DataTemplate AlternatesPanelTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                return base.SelectTemplate(item, container);
            }
            catch
            {
                return base.SelectTemplate(item, container);
            }
        }
    }
}
