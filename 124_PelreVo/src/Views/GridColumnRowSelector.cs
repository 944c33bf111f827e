/*
 * Makes the same choice as the editor template selector, but for the all-options rows.
 * Single-selection options get AllRadioTemplate and multi-selection ones get
 * AllMultiCheckTemplate, looked up from the container's resources. The class has no access
 * modifier, so it is internal to its assembly.
 */
using System.Windows.Controls;
using System.Windows;
using PelreVo.ViewModels;

namespace PelreVo.Views
{
    /// <summary>
    /// Select correct data template for the option items.
    /// </summary>
    class GridColumnRowSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;

            if (element != null)
            {
                OptionsViewModel optionViewModel = item as OptionsViewModel;

                // Non-option items, or containers that are not FrameworkElements, get the base
                // selector's null template.
                if (optionViewModel != null)
                {
                    DataTemplate retTemplate = null;

                    if (optionViewModel.IsSingleSelection)
                    {
                        // A missing key makes FindResource throw rather than return null.
                        retTemplate = element.FindResource("AllRadioTemplate") as DataTemplate;
                    }
                    else
                    {
                        retTemplate = element.FindResource("AllMultiCheckTemplate") as DataTemplate;
                    }

                    return retTemplate;
                }
            }

            return base.SelectTemplate(item, container);
        }
    }

}
