/*
 * Two wizard view models are created and the later one is disposed; a step view model made
 * afterwards must get the same event aggregator that the still-open wizard exposes. The nested
 * subclasses exist only to expose the protected EventAggregator.
 */
using System;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace ELTERIX.Advisors.Foundation.ViewModel.Tests
{
    public class FoundationAdvisorViewModelTests
    {
        private class Wizard : FoundationAdvisorViewModel
        {
            public IEventAggregator Aggregator { get { return EventAggregator; } }
        }

        private class Step : FoundationViewModel
        {
            public IEventAggregator Aggregator { get { return EventAggregator; } }
        }

        [Fact]
        public void AStepMadeAfterALaterWizardIsDisposedGetsTheOpenWizardsAggregator()
        {
            var open = new Wizard();
            var closed = new Wizard();
            try
            {
                (closed as IDisposable)?.Dispose();
                Assert.Same(open.Aggregator, new Step().Aggregator);
            }
            finally
            {
                (open as IDisposable)?.Dispose();
            }
        }
    }
}
