/*
 * Group view model for numeric-entry groups that adds one flag: quantity editing is enabled only
 * when the group's first option exists and has no positive ReadOnlyQuantity.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System.Collections.Generic;
using System.Linq;

namespace PelreVo.ViewModels.Guided.Models
{
    public class NumericExtendedOptionsGroupViewModel : ExtendedOptionsGroupViewModel
    {
        public NumericExtendedOptionsGroupViewModel(ExtendedOptionalGroup group, ConfiguratorClientViewModel configuratorClientViewModel, IEnumerable<Option> optionsCollection)
            : base(group, configuratorClientViewModel, optionsCollection)
        {

        }

        public bool IsQuantityEnabled 
        {
            get
            {
                var item = OptionsCollection?.FirstOrDefault();
                // For example, a ReadOnlyQuantity of 0 enables editing and 2 disables it; a null
                // or empty collection also disables it.
                return null != item && !(item.ReadOnlyQuantity > 0);
            }
        }
    }
}
