/*
 * Chooses the quantity-box template for an IProductSelector row: "empty" for an add-button row,
 * "GuidedNumericTextBoxEmpty" when the row's selection is none, and "GuidedNumericTextBox"
 * otherwise. Null is returned when the container or the item has the wrong type.
 */
using PelreVo.ViewModels.Guided.Interfaces;
using System.Windows;
using System.Windows.Controls;

namespace PelreVo.Selectors
{
    public class GuidedNumericTextBoxSelector: DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement feContainer = container as FrameworkElement;
            IProductSelector prod = item as IProductSelector;
            if (null != feContainer && null != prod)
            {
                // The add-button check comes first, so it wins over IsNone.
                if (prod.ShowAddButton)
                    return feContainer.FindResource("empty") as DataTemplate;
                else if (prod.IsNone)
                    return feContainer.FindResource("GuidedNumericTextBoxEmpty") as DataTemplate;
                else
                    return feContainer.FindResource("GuidedNumericTextBox") as DataTemplate;
            }
            return null;
        }

    }
}
