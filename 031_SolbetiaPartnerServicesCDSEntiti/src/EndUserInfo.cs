/*
 * Settable implementation of IEndUserInfo, so an end user's name, notification flag, theater,
 * contacts and classification can be filled in one at a time.
 */
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.Entities
{
	public class EndUserInfo : IEndUserInfo
	{
		public string Name
		{
			get;
			set;
		}

		public bool EnableEmailNotification
		{
			get;
			set;
		}

        public string CustomerTheater
        {
            get;
            set;
        }

        /// <summary>
        /// Stays null until assigned, so readers must check it before enumerating.
        /// </summary>
        public IEnumerable<IEndUserContact> Contacts
        {
            get;
            set;
        }

        public IEndUserClassification Classification
        {
            get;
            set;
        }
    }
}
