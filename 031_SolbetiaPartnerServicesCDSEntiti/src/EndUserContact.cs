/*
 * Plain data holder for one end-user contact: its kind, identifier and identifier type, role,
 * name, email, and whether it is primary. No property is checked.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    /// <summary>
    /// Settable implementation of IEndUserContact.
    /// </summary>
    public class EndUserContact : IEndUserContact
    {
        public bool IsPrimary { get; set; }
        public PartnerType ContactType { get; set; }
        public string Id { get; set; }
        public string IdType { get; set; }
        public string RoleName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }
}
