using System.Runtime.Serialization;

namespace Solbetia.Foundation.Catalog.Model
{
    /// <summary>
    /// The catalog model's item that a configured component or content item refers to.
    /// </summary>
    [DataContract]
    public class CatalogItem
    {
    }
}
