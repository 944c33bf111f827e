/*
 * Contract each vendor adapter fulfils: a numeric ID, a name and a login URL, then interactive and
 * startup authentication and the vendor's price lists.
 */
using System.Collections.Generic;

namespace ELTERIX.GARNOVEX.Foundation.PriceListAuthentication
{
    internal interface IVendorPriceListAdapter
    {
        int VendorID { get; }
        string VendorName { get; }
        string Url { get; }
        AuthenticationResult AuthenticationUser(string userName, string password);
        AuthenticationResult AuthenticationUserOnStartUp(string userName, string password);
        IList<PriceList> GetPriceLists();
    }
}
