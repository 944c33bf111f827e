/*
 * Represents the start side of a date range. A new start date is sent together with the end date
 * when the end is enabled, so one SetDateRange call updates both sides of the range item.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System;

namespace PelreVo.ViewModels
{
    public class StartDateTimeEntityViewModel : DateTimeEntityViewModelEx
    {

        public StartDateTimeEntityViewModel(DateTimeEntity entity, DateTimeRangeViewModel container, ConfiguratorClientViewModel configuatorClientViewModel, ExtendedOptionsGroupViewModel group)
            : base(entity, configuatorClientViewModel, group)
        {
            this.container = container;
            Caption = "Start Date";
        }
        public override DateTime? ValueEx
        {
            get
            {
                return base.ValueEx;
            }
            set
            {
                if (container.Source != null)
                {
                    if (value != entity.Value && container.Source.OriginalItem != null)
                    {
                        // With the end enabled at E, setting the start to S2 sends (S2, E);
                        // clearing the start sends null for both, even if the end is enabled.
                        DateTime? endDate = null;
                        if (container.Source.EndtDate != null && container.Source.EndtDate.ValueEnabled && value.HasValue)
                        {
                            endDate = container.Source.EndtDate.Value;
                        }

                        // Addresses the range's OriginalItem, not the start entity's own item.
                        configuatorClientViewModel.SetDateRange(container.Source.OriginalItem, value, endDate);
                    }
                }
            }
        }

      

    }
}
