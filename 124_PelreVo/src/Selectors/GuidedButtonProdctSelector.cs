/*
 * Chooses the action-button template for an IProductSelector row by resource key. It returns
 * "addButton" when ShowAddButton is true, otherwise "removeButton" when ShowDelete is true,
 * otherwise "empty". Null is returned when the container is not a FrameworkElement or the item is
 * not an IProductSelector.
 */
using PelreVo.ViewModels.Guided.Interfaces;
using System.Windows;
using System.Windows.Controls;

namespace PelreVo.Selectors
{
    public class GuidedButtonProdctSelector: DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement feContainer = container as FrameworkElement;
            IProductSelector prod = item as IProductSelector;
            if (null != feContainer && null != prod)
            {
                if(prod.ShowAddButton)
                    return feContainer.FindResource("addButton") as DataTemplate;
                return prod.ShowDelete ? feContainer.FindResource("removeButton") as DataTemplate : feContainer.FindResource("empty") as DataTemplate;
            }
            return null;
        }

    }
}
