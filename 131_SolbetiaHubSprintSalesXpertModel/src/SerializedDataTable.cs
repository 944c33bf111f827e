/*
 * Two string properties carry a table between the request and response models that hold one.
 */
namespace Solbetia.Hub.Sprint.SalesXpert.Models
{
    public class SerializedDataTable
    {
        public string SchemaB64 { get; set; }
        public string DiffB64 { get; set; }
    }
}
