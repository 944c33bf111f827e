/*
 * Exposes a DateTimeEntity's allowed bounds and its value for binding. A change to Value is not
 * written into the entity; it is sent to the configurator client through SetDateRange, with no end
 * date.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System;
using System.Linq.Expressions;

namespace PelreVo.ViewModels
{
    public class DateTimeEntityViewModel : ViewModelBase
    {

        protected DateTimeEntity entity;
        protected ConfiguratorClientViewModel configuatorClientViewModel;
        private ExtendedOptionsGroupViewModel group;
        public DateTimeEntityViewModel(DateTimeEntity entity, ConfiguratorClientViewModel configuatorClientViewModel, ExtendedOptionsGroupViewModel group)
        {
            this.entity = entity;
            this.configuatorClientViewModel = configuatorClientViewModel;
            this.group = group;

            
        }

        public DateTime From
        {
            get
            {
                return entity.From;
            }
        }

        public DateTime To
        {
            get
            {
                return entity.To;
            }
        }

        public virtual DateTime Value
        {
            get
            {
                return entity.Value;
            }
            set
            {
                // Skipped when the value is unchanged or the entity has no OriginalItem; the
                // getter keeps returning entity.Value, which this setter does not change.
                if (value != entity.Value && entity.OriginalItem != null)
                {
                    configuatorClientViewModel.SetDateRange(entity.OriginalItem, value, null);
                    RaisePropertyChanged(() => this.Value);
                }
            }
        }
        

       

        
    }
}
