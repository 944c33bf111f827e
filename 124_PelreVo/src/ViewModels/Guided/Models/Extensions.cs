/*
 * Reports whether any product selector row in a list shows its delete button; a null list counts
 * as showing none.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using PelreVo.ViewModels.Guided.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PelreVo.ViewModels.Guided.Models
{
    internal static class Extensions
    {
        public static bool ShowActionButton(this IEnumerable<IProductSelector> contentList)
        {
            return contentList?.Any(cur => cur.ShowDelete || cur.ShowDelete) ?? false;
        }
    }//End
}
