/*
 * Chooses the editor template for an ExtendedOptionsGroupViewModel by resource key, found with
 * FindResource from the container. Radio or check-box groups get "guidedQuestionControl",
 * single-select and multi-select groups both get "guidedProductSelectionControl", and numeric
 * text-box groups get "guidedNumericControl".
 */
using PelreVo.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;

namespace PelreVo.Selectors
{
    public class GuidedControlSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement feContainer = container as FrameworkElement;
            ExtendedOptionsGroupViewModel viewModel = item as ExtendedOptionsGroupViewModel;
            if (null != feContainer && null != viewModel)
            {
                // The checks run in order, so a group flagged both as radio or check-box and as a
                // select group gets the question control.
                if (viewModel.IsRadioOrCheckBox)
                    return feContainer.FindResource("guidedQuestionControl") as DataTemplate;
                else if (viewModel.IsSingleSelectGroup)
                    return feContainer.FindResource("guidedProductSelectionControl") as DataTemplate; 
                else if (viewModel.IsMultySelectGroup)
                    return feContainer.FindResource("guidedProductSelectionControl") as DataTemplate;
                else
                {
                    if (viewModel.Behavior == BehaviorType.NumericTextBox)
                        return feContainer.FindResource("guidedNumericControl") as DataTemplate;
                }
            }
            // Reached for unmatched behaviors and for an item or container of the wrong type.
            return null;
        }
    }
 }
