/*
 * Device data that adds a discount, built from a library connection string.
 */
namespace Solbetia.WpfControls.Model.BomAnalyzer
{
    public class BADeviceData : DeviceData
    {
        public BADeviceData(string libConnectionString) : base(libConnectionString) {}
        public double Discount { get; set; }
    }
}
