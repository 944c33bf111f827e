/*
 * Read-only end-user profile that combines scalar settings with a sequence of IEndUserContact and
 * one IEndUserClassification. EndUserInfo is its settable implementation, and
 * IRegistrationInfo.UserInfo exposes it.
 */
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.Entities
{
	public interface IEndUserInfo
	{
		string Name
		{
			get;
		}

		bool EnableEmailNotification
		{
			get;
		}

        string CustomerTheater
        {
            get;
        }

        IEnumerable<IEndUserContact> Contacts
        {
            get;
        }

        IEndUserClassification Classification
        {
            get;
        }
	}
}
