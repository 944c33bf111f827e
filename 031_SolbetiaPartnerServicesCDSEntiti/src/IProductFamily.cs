/*
 * Read-only family name and number, used by ITransactionDeviceData.ProductFamily.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IProductFamily
    {
        string Name
        {
            get;
        }

        string Number
        {
            get;
        }
    }
}
