/*
 * Represents the end side of a date range. A new end date is sent together with the current start
 * date, and only while the start date is enabled; the end checkbox is likewise available only
 * while the start side exists and is enabled.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System;

namespace PelreVo.ViewModels
{
    public class EndDateTimeEntityViewModel : DateTimeEntityViewModelEx
    {
        
        public EndDateTimeEntityViewModel(DateTimeEntity entity, DateTimeRangeViewModel container, ConfiguratorClientViewModel configuatorClientViewModel, ExtendedOptionsGroupViewModel group)
             : base(entity, configuatorClientViewModel, group)
        {
            this.container = container;
            Caption = "End Date";
           
        }

        public override DateTime? ValueEx
        {
            get
            {
                return base.ValueEx;
            }
            set
            {
                // With the start enabled at S, setting the end to E calls
                // SetDateRange(entity.OriginalItem, S, E); with the start disabled or missing,
                // nothing is sent.
                if (container.Source != null)
                {
                    if (value != entity.Value && container.Source.OriginalItem != null)
                    {
                        
                        if (container.Source.StartDate != null && container.Source.StartDate.ValueEnabled)
                        {
                            configuatorClientViewModel.SetDateRange(entity.OriginalItem, container.Source.StartDate.Value, value);
                            // Raises Value rather than ValueEx; the view's ValueEx binding updates
                            // when the range is invalidated.
                            RaisePropertyChanged(() => this.Value);
                        }
                    }
                   
                }
            }
        }

        public override bool IsCheckEnabled
        {
            get
            {
                // The end date can be ticked only while the start date is enabled; it cannot
                // be ticked when the range has no start side.
                return container.StartDateTime != null && container.StartDateTime.IsEnabled;
            }
           
        }

    }
}
