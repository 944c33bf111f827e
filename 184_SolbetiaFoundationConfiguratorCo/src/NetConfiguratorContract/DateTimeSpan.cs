using System;

namespace Solbetia.Foundation.Configurator.NetConfiguratorContract
{
    /// <summary>
    /// The calendar distance between two dates in whole years, months and days, as
    /// EnvelopExtensions.CalculateDuration reads it.
    /// </summary>
    public struct DateTimeSpan
    {
        public int Years { get; private set; }
        public int Months { get; private set; }
        public int Days { get; private set; }

        /// <summary>
        /// Counts whole calendar months from the earlier date (each step taken from the start, so a
        /// month end is not clipped twice), then the days left over. The order of the dates does not matter.
        /// </summary>
        public static DateTimeSpan CompareDates(DateTime date1, DateTime date2)
        {
            if (date2 < date1)
            {
                var tmp = date1;
                date1 = date2;
                date2 = tmp;
            }
            int months = 0;
            while (date1.AddMonths(months + 1) <= date2)
            {
                months++;
            }
            int days = (date2 - date1.AddMonths(months)).Days;
            return new DateTimeSpan { Years = months / 12, Months = months % 12, Days = days };
        }
    }
}
