/*
 * Settable implementation of IEndUserClassification holding a Code and a Name, both null until
 * assigned.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public class EndUserClassification : IEndUserClassification
    {
        public string Code
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }
    }
}
