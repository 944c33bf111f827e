/*
 * Supplies a FlowDirection that follows the shared resource manager's current culture. At design
 * time it is a fixed left-to-right value; otherwise it is a one-way binding to CurrentCulture,
 * passed through FlowDirectionConverter.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Solbetia.Foundation.WPF.Core;

namespace Solbetia.Foundation.WPF.Localization
{
    public class FlowDirectionExtension : ResourceManagerExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (UIHelper.IsInDesignMode())
                return FlowDirection.LeftToRight;

            return new Binding("CurrentCulture")
            {
                Mode = BindingMode.OneWay,
                Source = ResourceManagerExtension.ResourceManager,
                Converter = new FlowDirectionConverter()
            }
                .ProvideValue(serviceProvider);
        }
    }
}
