/*
 * Contract for a device's descriptive texts, graphics, product and instance ids, location, list
 * and net prices, and quantity, all readable and writable.
 */
namespace Solbetia.WpfControls.Model
{
    public interface IBaseDevice
    {
        string Name { get; set; }
        string CatalogNum { get; set; }
        string Description { get; set; }
        int GraphicsID { get; set; }
        string Location { get; set; }
        string PartNumber { get; set; }
        double Price { get; set; }
        double NetPrice { get; set; }
        int ProductID { get; set; }
        int ProductInstanceID { get; set; }
        int Quantity { get; set; }
    }
}
