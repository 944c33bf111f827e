/*
 * Chooses the editor template for an OptionsViewModel row. Single-selection options get
 * RadioTemplate and all others get MultiCheckTemplate, both found by resource lookup from the
 * container.
 */
using System.Windows;
using System.Windows.Controls;
using PelreVo.ViewModels;

namespace PelreVo.Views
{
    /// <summary>
    /// Select correct data template for the option items.
    /// </summary>
    public class GridColumnEditorTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // An item that is not an OptionsViewModel, or a container that is not a
            // FrameworkElement, falls back to the base selector, which returns null.
            FrameworkElement element = container as FrameworkElement;

            if (element != null)
            {
                OptionsViewModel optionViewModel = item as OptionsViewModel;

                if (optionViewModel != null)
                {
                    DataTemplate retTemplate = null;

                    if (optionViewModel.IsSingleSelection)
                    {
                        // FindResource searches up the container's resource tree and throws when
                        // the key is absent.
                        retTemplate = element.FindResource("RadioTemplate") as DataTemplate;
                    }
                    else
                    {
                        retTemplate = element.FindResource("MultiCheckTemplate") as DataTemplate;
                    }

                    return retTemplate;
                }
            }

            return base.SelectTemplate(item, container);
        }
    }
}
