namespace Solbetia.PartnerServices.CDS.DTO
{
    /// <summary>
    /// One contact of a customer registration. ContactType is the text "Partner" or "Customer";
    /// any other value is registered as an indirect reseller.
    /// </summary>
    public class UserContact
    {
        public bool IsPrimary { get; set; }

        public string ContactType { get; set; }

        public string Id { get; set; }

        public string IdType { get; set; }

        public string RoleName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }
    }
}
