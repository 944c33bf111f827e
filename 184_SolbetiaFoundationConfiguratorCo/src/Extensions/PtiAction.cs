/*
 * Plain data classes describing single edits to a product tree: adding an item, and adding,
 * deleting or updating an attribute or a location.
 */
using System;
using System.Collections.Generic;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions
{
    public class PtiActionAdd : PtiAction
    {
        public int Order { get; set; }
        /// <summary>
        /// Nullable, unlike the Guid.Empty used as the parent of a top-level delete.
        /// </summary>
        public Guid? ParentPtiId { get; set; }
        public ProductTreeItem PtiToAdd { get; set; }
    }

    public class PtiActionAddAttribute : PtiActionAttribute
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class PtiActionDeleteAttribute : PtiActionAttribute
    {
    }

    public class PtiActionUpdateAttribute : PtiActionAttribute
    {
        public Dictionary<string, object> Changes { get; set; }
    }

    public class PtiActionAddLocation : PtiActionLocation
    {
        public NLocation LocationToAdd { get; set; }
    }

    public class PtiActionDeleteLocation : PtiActionLocation
    {
        /// <summary>
        /// Deleting a location needs only its id, while an update carries the id plus a Changes
        /// map.
        /// </summary>
        public Guid LoactionId { get; set; }
    }

    public class PtiActionUpdateLocation : PtiActionLocation
    {
        public Guid LoactionId { get; set; }
        public Dictionary<string, object> Changes { get; set; }
    }
}
