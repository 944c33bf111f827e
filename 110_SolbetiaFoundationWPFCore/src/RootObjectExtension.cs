/*
 * Markup extension that returns the root object of the XAML being loaded, as reported by
 * IRootObjectProvider, or null when the service provider or that service is missing.
 */
using System;
using System.Windows.Markup;
using System.Xaml;

namespace Solbetia.Foundation.WPF.Core {
    public class RootObjectExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            object rootObject = null;
            if (serviceProvider != null) {
                IRootObjectProvider provider = serviceProvider.GetService(typeof(IRootObjectProvider)) as IRootObjectProvider;
                if (provider != null) {
                    rootObject = provider.RootObject;
                }
            }
            return rootObject;
        }
    }
}
