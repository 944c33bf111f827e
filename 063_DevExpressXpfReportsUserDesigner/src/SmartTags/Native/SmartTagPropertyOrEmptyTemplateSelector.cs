/*
 * Shows SmartTagPropertyTemplate only for smart tag models that a subclass accepts, and an empty
 * template otherwise. The base selector handles null and non-model items; each subclass supplies
 * just the predicate, which tests the model's exact runtime type.
 */
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native {
    public abstract class SmartTagPropertyOrEmptyTemplateSelector : DataTemplateSelector {
        public DataTemplate SmartTagPropertyTemplate { get; set; }
        protected abstract bool TemplateIsNotEmpty(SmartTagViewModelBase item);
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            if(item == null)
                return null;
            var model = item as SmartTagViewModelBase;
            // A non-model item and a rejected model both get a new empty template, while a null
            // item, handled above, gets null.
            if(model == null || !TemplateIsNotEmpty(model))
                return new DataTemplate();
            return SmartTagPropertyTemplate;
        }
    }

    /// <summary>
    /// GetType equality ignores inheritance, so XRCharacterCombSmartTagViewModel, though derived
    /// from the label model, gets no angle editor here.
    /// </summary>
    public class AngleSmartTagPropertyTemplateSelector : SmartTagPropertyOrEmptyTemplateSelector {
        protected override bool TemplateIsNotEmpty(SmartTagViewModelBase smartTagViewModel) {
            return smartTagViewModel.GetType() == typeof(XRLabelSmartTagViewModel)
                || smartTagViewModel.GetType() == typeof(XRTableCellSmartTagViewModel);
        }
    }

    /// <summary>
    /// Labels and character combs are each listed by exact type, so both show the auto-width
    /// editor.
    /// </summary>
    public class AutoWidthSmartTagPropertyTemplateSelector : SmartTagPropertyOrEmptyTemplateSelector {
        protected override bool TemplateIsNotEmpty(SmartTagViewModelBase smartTagViewModel) {
            return smartTagViewModel.GetType() == typeof(XRLabelSmartTagViewModel)
                || smartTagViewModel.GetType() == typeof(XRCharacterCombSmartTagViewModel);
        }
    }
}
