/*
 * Chooses the template for a single OptionsViewModel in a question group from its GroupBehavior:
 * CheckBox maps to "guidedCheckBox" and RadioButton to "guidedRadioButton".
 */
using PelreVo.ViewModels;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System.Windows;
using System.Windows.Controls;

namespace PelreVo.Selectors
{
    class GuidedQuestionControlSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement feContainer = container as FrameworkElement;
            OptionsViewModel viewModel = item as OptionsViewModel;
            if (null != feContainer && null != viewModel)
            {
                // Every other behavior falls out of the switch and returns null, as does an item
                // or container of the wrong type.
                switch (viewModel.GroupBehavior)
                {
                    case BehaviorType.CheckBox:
                        return feContainer.FindResource("guidedCheckBox") as DataTemplate;
                    case BehaviorType.RadioButton:
                         return feContainer.FindResource("guidedRadioButton") as DataTemplate;
                }
            }
            return null;
        }
    }
 }
