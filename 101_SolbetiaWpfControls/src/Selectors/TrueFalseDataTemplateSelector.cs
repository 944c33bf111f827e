/*
 * Returns TrueTemplate when the item is true and FalseTemplate otherwise, reading the item itself
 * as a boxed bool.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Selectors
{
    public class TrueFalseDataTemplateSelector : DataTemplateSelector
    {
        public bool Flag { get; set; }

        public DataTemplate TrueTemplate { get; set; }

        public DataTemplate FalseTemplate { get; set; }

        public override DataTemplate SelectTemplate(
            object item, DependencyObject container)
        {
            // A null or non-bool item makes the unboxing cast throw.
            return (bool)item ? this.TrueTemplate : this.FalseTemplate;
        }
    }
}
