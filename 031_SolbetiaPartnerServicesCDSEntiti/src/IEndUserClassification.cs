/*
 * Read-only code-and-name pair that EndUserClassification implements and IEndUserInfo exposes.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IEndUserClassification
    {
        string Code
        {
            get;
        }

        string Name
        {
            get;
        }

    }
}
