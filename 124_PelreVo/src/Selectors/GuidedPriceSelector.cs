/*
 * Chooses the price template for an IProductSelector row, checking ShowAddButton before IsNone. It
 * returns "emptyPrice" for an add-button row, "guidedPriceForNone" when nothing real is selected,
 * and "guidedPrice" otherwise. Null is returned when the container is not a FrameworkElement or
 * the item is not an IProductSelector.
 */
using PelreVo.ViewModels.Guided.Interfaces;
using System.Windows;
using System.Windows.Controls;

namespace PelreVo.Selectors
{
    public class GuidedPriceSelector: DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement feContainer = container as FrameworkElement;
            IProductSelector prod = item as IProductSelector;
            if (null != feContainer && null != prod)
            {
                if(prod.ShowAddButton)
                    return feContainer.FindResource("emptyPrice") as DataTemplate;
                else if (prod.IsNone)
                    return feContainer.FindResource("guidedPriceForNone") as DataTemplate;
                else
                    return feContainer.FindResource("guidedPrice") as DataTemplate;
            }
            return null;
        }
    }
}
