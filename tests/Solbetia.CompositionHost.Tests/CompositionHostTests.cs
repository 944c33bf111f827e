/*
 * Tests the composition host as a plug-in uses it. Parts from its catalog and instances registered
 * by the caller are both imported into the objects GetInstance makes.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Xunit;

namespace Solbetia.CompositionHost.Tests
{
    /// <summary>
    /// The composition host as a plug-in uses it: parts from its catalog and instances registered by the
    /// caller are composed into the objects it makes.
    /// </summary>
    public class CompositionHostTests
    {
        public class Window
        {
        }

        /// <summary>
        /// Exported, so the catalog below makes it a part the host can supply.
        /// </summary>
        [Export]
        public class PriceService
        {
            public double Total(double price, int quantity)
            {
                return price * quantity;
            }
        }

        /// <summary>
        /// Its two imports come from different sources: Owner from the registered instance and
        /// Prices from the catalog.
        /// </summary>
        public class QuoteView
        {
            [Import]
            public Window Owner { get; set; }

            [Import]
            public PriceService Prices { get; set; }
        }

        [Fact]
        public void GetInstance_ComposesCatalogPartsAndRegisteredInstances()
        {
            var window = new Window();
            var host = new CompositionHost(new TypeCatalog(typeof(PriceService)));
            host.RegisterInstance(typeof(Window), window);

            QuoteView first = host.GetInstance<QuoteView>();
            QuoteView second = host.GetInstance<QuoteView>();
            // Each GetInstance builds a new QuoteView, but both import the same PriceService
            // instance.
            Assert.NotSame(first, second);
            Assert.Same(window, first.Owner);
            Assert.Same(first.Prices, second.Prices);
            // 120.0 × 3 = 360.0.
            Assert.Equal(360.0, first.Prices.Total(120.0, 3));
            Assert.Same(first.Prices, host.GetInstance<PriceService>());

            host.Dispose();
            // After Dispose, composing throws ObjectDisposedException.
            Assert.Throws<ObjectDisposedException>(() => host.GetInstance<QuoteView>());
        }
    }
}
