/*
 * Read-only contact of an end user, whose ContactType reuses the PartnerType enum. IsPrimary flags
 * a contact, and nothing here limits how many contacts are flagged.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
	public interface IEndUserContact
	{
        bool IsPrimary
        {
            get;
        }

        PartnerType ContactType
        {
            get;
        }

        string Id
		{
			get;
		}

		string IdType
		{
			get;
		}
		
		string RoleName
		{
			get;
		}

		string FirstName
		{
			get;
		}

		string LastName
		{
			get;
		}

		string Email
		{
			get;
		}
	}
}
