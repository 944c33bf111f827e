/*
 * Decides whether two NLocation values describe the same place by comparing address fields, type
 * name and description instead of identity, and treats an address name of "Default" as matching a
 * missing one. The hash uses only the country code, which the field comparison requires to match,
 * so locations that compare equal by their fields land together in hashed collections.
 */
using System.Collections.Generic;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions
{
    public class NLocationComparer : IEqualityComparer<NLocation>
    {

        //Locations are equal if their attributes + type name + address name are equal
        public bool Equals(NLocation x, NLocation y)
        {
            if (x == null && y == null)
                return true;

            if (x == null || y == null)
                return false;

            // Without an address or a type the fields cannot be compared, so such pairs count as
            // equal only when x == y holds.
            if (x.Address == null || y.Address == null)
            {
                if (x == y)
                    return true;
                return false;
            }

            if (x.Type == null || y.Type == null)
            {
                if (x == y)
                    return true;
                return false;
            }

            // && binds tighter than ||, so this passes for equal names or for one "Default" with
            // one null: "Default" against null passes, "Default" against "Main" fails.
            if (x.Address.Name == y.Address.Name ||
                (x.Address.Name == "Default" && y.Address.Name == null || x.Address.Name == null && y.Address.Name == "Default"))
            {
                if (x.Address.Street1 == y.Address.Street1 &&
        x.Address.Street2 == y.Address.Street2 &&
        x.Address.Street3 == y.Address.Street3 &&
        x.Address.City == y.Address.City &&
        x.Address.AddressNotes == y.Address.AddressNotes &&
        x.Address.StateOrProvince == y.Address.StateOrProvince &&
        x.Address.ZipCode == y.Address.ZipCode &&
        x.Address.CountryCode == y.Address.CountryCode &&
        x.Address.Floor == y.Address.Floor &&
        x.Address.Room == y.Address.Room &&
        x.Address.Building == y.Address.Building &&
        x.Type.Name == y.Type.Name &&
        x.Description == y.Description)
                {
                    return true;
                }
            }

            return false;
        }


        public int GetHashCode(NLocation obj)
        {
            if (obj == null)
                return "".GetHashCode();

            if (obj.Address == null || obj.Address.CountryCode == null)
                return "".GetHashCode();

            return obj.Address.CountryCode.GetHashCode();
        }
    }
}
