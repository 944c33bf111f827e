/*
 * Chooses the template that shows an option page. Only a selected OptionItemVM gets one: the
 * template is looked up as a resource keyed by the item's Name, starting at the container.
 * Unselected items and other objects get null, and containers that are not a FrameworkElement fall
 * back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solbetia.Configuration.ViewModel
{
    public class CurrentViewSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element != null)
            {
                OptionItemVM i = item as OptionItemVM;
                if (i == null)
                {
                    return null;
                }

                DataTemplate selectedTemplate = null;
                if (i.IsSelected)
                {
                    // FindResource throws when no resource has that key, so every selectable
                    // item's Name must match a DataTemplate key.
                    selectedTemplate = element.FindResource(i.Name) as DataTemplate;
                }
                return selectedTemplate;
            }

            return base.SelectTemplate(item, container);
        }
    }
}
