/*
 * A data holder implementing IProductFamily; name and number are both plain strings with no
 * parsing.
 */
namespace Solbetia.PartnerServices.CDS.ServiceAgent
{
    using Entities;
    using DTO;

    public class ProductFamily : IProductFamily
    {
        #region IProductFamily Members

        public string Name
        {
            get;
            set;
        }

        public string Number
        {
            get;
            set;
        }

        #endregion
    }
}
