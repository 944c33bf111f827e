/*
 * Holds one static IResourcesManager shared by every derived markup extension; LocExtension
 * requires it to be set outside the designer.
 */
using System.Windows.Markup;
using System.Xaml;
using System.Windows;
using System.Resources;
using Solbetia.Foundation.Localization.Contracts;

namespace Solbetia.Foundation.WPF.Localization
{
    public abstract class ResourceManagerExtension : MarkupExtension
    {  
        public static IResourcesManager ResourceManager { get; set; }
    }
}
