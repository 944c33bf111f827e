/*
 * Pairs two string identifiers behind IHardwareDevice, with no validation or defaults.
 */
namespace Solbetia.PartnerServices.CDS.AppInterface
{
    public class HardwareDevice : DTO.IHardwareDevice
    {
    public string                  HWEoXId   { get; set; }
    public string                ProductId   { get; set; }
    }
}
