/*
 * Plain address record holding name, address, mask, static flag and connected subnet, without
 * change notifications.
 */
namespace Solbetia.WpfControls.ViewModels.Addresses
{
    public class AddressVM : ViewModelBase
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public string Mask { get; set; }

        public bool IsStatic { get; set; }
        public string ConnectedSubnet { get; set; }

    }
}
