/*
 * Picks the cell template for an attribute's value, accepting either the attribute view model
 * itself or a DevExpress grid cell whose row is one. Read-only attributes get a read-only text
 * template, attributes with options get a combo unless their text is read-only, and all others get
 * an editable text template.
 */
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.ViewModels.Attributes;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
                                   

namespace Solbetia.WpfControls.Selectors
{
    public class AttributeValueSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var containerAsFE = container as FrameworkElement;
            var attribute = item as AttributeVM;

            // Grid cells pass EditGridCellData, so the attribute is recovered from its row; either
            // null link yields no attribute.
            if (attribute == null)
            {
                var data = item as EditGridCellData;
                attribute = data?.RowData?.Row as AttributeVM; 
            }

            if (containerAsFE != null && attribute != null)
            {
                // IsRO is checked first, so it wins even when options exist; FindResource throws
                // if a key is missing from the container's resources.
                if(attribute.IsRO)
                    return containerAsFE.FindResource("StringAttrValueRO") as DataTemplate;

                if (attribute.OptionList != null && attribute.OptionList.Any())
                {
                    if (attribute.IsTextRO)
                        return containerAsFE.FindResource("StringAttrValueRO") as DataTemplate;

                    return containerAsFE.FindResource("ComboAttrValue") as DataTemplate;
                }

                return containerAsFE.FindResource("StringAttrValue") as DataTemplate;
            }

            // Null when the container is not a FrameworkElement or no attribute was found.
            return null;
        }
    }
}
