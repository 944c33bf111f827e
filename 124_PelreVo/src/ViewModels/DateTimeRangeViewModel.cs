/*
 * Pairs the start and end date view models for one DateTimeRangeEntity. Either side exists only
 * when the entity has that date, and both children get this object as their container so they can
 * read Source and their sibling when sending a change. Invalidate passes the refresh on to
 * whichever sides exist.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;

namespace PelreVo.ViewModels
{
    public class DateTimeRangeViewModel : ViewModelBase
    {

        StartDateTimeEntityViewModel startDateTime;
        EndDateTimeEntityViewModel endDateTime;
        DateTimeRangeEntity entity;
        ConfiguratorClientViewModel configuatorClientViewModel;
        private ExtendedOptionsGroupViewModel group;

        public DateTimeRangeViewModel(DateTimeRangeEntity entity, ConfiguratorClientViewModel configuatorClientViewModel, ExtendedOptionsGroupViewModel group = null)
        {
            this.entity = entity;
            this.configuatorClientViewModel = configuatorClientViewModel;
            this.group = group;

            // StartDateTime and EndDateTime return null for a side the entity lacks, so callers
            // must check before use.
            if (entity.StartDate != null)
                startDateTime = new StartDateTimeEntityViewModel(entity.StartDate, this, configuatorClientViewModel, group);
            if (entity.EndtDate != null)
                endDateTime = new EndDateTimeEntityViewModel(entity.EndtDate, this, configuatorClientViewModel, group);

        }

        public StartDateTimeEntityViewModel StartDateTime
        {
            get
            {
                return startDateTime;
            }
        }

        public EndDateTimeEntityViewModel EndDateTime
        {
            get
            {
                return endDateTime;
            }
        }

        public DateTimeRangeEntity Source
        {
            get
            {
                return entity;
            }
        }


        /// <summary>
        /// Refreshes both sides after the model has changed, e.g. after a SetDateRange or SetQty
        /// call has been processed.
        /// </summary>
        public void Invalidate()
        {
            if (startDateTime != null)
                startDateTime.Invalidate();
            if (endDateTime != null)
                endDateTime.Invalidate();
        }


    }
}
