/*
 * Chooses the product-name template for an IProductSelector row: "empty" for an add-button row,
 * "productSelection" when IsCombo is true, and "guidedProductName" when it is false. A container
 * that is not a FrameworkElement, or an item that is not an IProductSelector, yields null.
 */
using PelreVo.ViewModels.Guided.Interfaces;
using System.Windows;
using System.Windows.Controls;

namespace PelreVo.Selectors
{
    public class GuidedProductSelector: DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement feContainer = container as FrameworkElement;
            IProductSelector prod = item as IProductSelector;
            if(null != feContainer && null != prod)
            {
                if(prod.ShowAddButton)
                    return feContainer.FindResource("empty") as DataTemplate;
                return !prod.IsCombo ? feContainer.FindResource("guidedProductName") as DataTemplate : feContainer.FindResource("productSelection") as DataTemplate;
            }
            return null;
        }
    }
}
