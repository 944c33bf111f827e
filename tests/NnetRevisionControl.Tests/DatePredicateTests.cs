/*
 * Checks that a DatePredicate assigned to DatePredicateControl.Value reads back with both From and
 * To unchanged.
 */
using System;
using NnetRevisionControl.CustomControls;
using NnetRevisionControl.CustomControls.Misc;
using Xunit;

// The revisions dialog's date filter, given a period to show.
public class DatePredicateTests
{
    [Fact]
    public void APeriodGivenToTheDateFilterKeepsItsEnd()
    {
        using (var control = new DatePredicateControl())
        {
            // To carries a time of day, so cutting it down to the date alone would fail the last
            // assertion.
            DateTime to = new DateTime(2020, 1, 10, 23, 59, 59);
            control.Value = new DatePredicate { From = new DateTime(2020, 1, 1), To = to };

            Assert.Equal(new DateTime(2020, 1, 1), ((DatePredicate)control.Value).From);
            Assert.Equal(to, ((DatePredicate)control.Value).To);
        }
    }
}
