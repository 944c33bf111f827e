/*
 * Picks a hyperlink template or a plain-text template for a pair of strings, looking only at the
 * start of the second string.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Converters
{

    public class BomAnalyzerModuleSelector : DataTemplateSelector
    {
        public DataTemplate RegularTextTemplate { get; set; }
        public DataTemplate HyperLinkTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {   
                //check if analzyed module and text starts with http and select hypelink template
                Tuple<string, string> results = item as Tuple<string, string>;
                // Case-insensitive, so a second string beginning "HTTP" selects HyperLinkTemplate.
                // An item that isn't a Tuple<string, string>, or whose Item2 is null, throws and
                // ends up in the catch, which falls back to the base selector.
                return (results.Item2.ToLower().StartsWith("http")) ? HyperLinkTemplate : RegularTextTemplate;
            }
            catch
            {
                return base.SelectTemplate(item, container);
            }
        }
    }
}
