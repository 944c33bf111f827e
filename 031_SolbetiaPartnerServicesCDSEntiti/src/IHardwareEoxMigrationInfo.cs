/*
 * Read-only migration entry that appears in IHardwareEoxInfo.MigrationPId. Every member is a plain
 * string, including the four URL members, so this type checks no format and any value may be null.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IHardwareEoxMigrationInfo
    {
        string PAICode
        {
            get;
        }

        string PAIDesc
        {
            get;
        }

        string PAIText
        {
            get;
        }

        string PID
        {
            get;
        }

        string ProductDataUrl
        {
            get;
        }

        string ProductModel
        {
            get;
        }

        string ProductPageUrl
        {
            get;
        }

        string ProductPaperUrl
        {
            get;
        }

        string ProductSeries
        {
            get;
        }

        string PromotionText
        {
            get;
        }

        string PromotionUrl
        {
            get;
        }
    }
}
