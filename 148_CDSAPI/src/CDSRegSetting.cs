/*
 * Holds the values entered for one registration, which CDSRegistrationRequest turns into the
 * party, address and contact data it sends. Every member is an auto-property, and the class is
 * marked serializable.
 */
using System;
using System.Collections.Generic;

namespace CDSAPI
{
    [Serializable]
    public class CDSRegSetting
    {
        /// <summary>
        /// Leaves every string and list null and every flag false.
        /// </summary>
        public CDSRegSetting()
        {
        }

        /// <summary>
        /// Sets only the ten passed values: psrit fills PSIRT and snmp fills SNMPtoCisco.
        /// EmailAddress, UserType, the address fields and both contact lists keep their defaults
        /// and must be set separately.
        /// </summary>
        public CDSRegSetting(bool fn, bool psrit, bool ktn, bool ipv6, bool thirdParty, bool snmp, bool mailNotify, string firstName, string lastName, string customerName)
        {
            FN = fn;
            PSIRT = psrit;
            KTN = ktn;
            IPV6 = ipv6;
            SNMPtoCisco = snmp;
            EmailNotify = mailNotify;
            CustomerName = customerName;
            FirstName = firstName;
            LastName = lastName;
            ThirdParty = thirdParty;
        }

        #region Public Properties

        public bool FN
        {
            get;
            set;
        }

        public bool PSIRT
        {
            get;
            set;
        }

        public bool KTN
        {
            get;
            set;
        }

        public bool IPV6
        {
            get;
            set;
        }

        public bool ThirdParty
        {
            get;
            set;
        }

        public bool SNMPtoCisco
        {
            get;
            set;
        }

        public bool EmailNotify
        {
            get;
            set;
        }

        public string FirstName
        {
            get;
            set;
        }

        public string LastName
        {
            get;
            set;
        }

        public string EmailAddress
        {
            get;
            set;
        }

        public string CustomerName
        {
            get;
            set;
        }

        /// <summary>
        /// Chooses which contact list PerformRegistration reads: CiscoContactDetails for
        /// UserType.Cisco, PartnerContactDetails otherwise.
        /// </summary>
        public UserType UserType
        {
            get;
            set;
        }

        public string ServiceRange
        {
            get;
            set;
        }

        public string TransactionName
        {
            get;
            set;
        }

        /// <summary>
        /// Compared case-sensitively with "CANADA" and "UNITED STATES" when the address is built,
        /// and must not be null at that point.
        /// </summary>
        public string Country
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a province when the country is "CANADA". Otherwise it is stored as a state
        /// when the country is "UNITED STATES" or this value is non-null.
        /// </summary>
        public string StateProvince
        {
            get;
            set;
        }

        /// <summary>
        /// City, StreetAddress and PostalCode are each left out of the address when null or empty.
        /// </summary>
        public string City
        {
            get;
            set;
        }

        public string StreetAddress
        {
            get;
            set;
        }

        public string PostalCode
        {
            get;
            set;
        }

        public string VerticalMarket
        {
            get;
            set;
        }

        public string MarketSegment
        {
            get;
            set;
        }

        public string Theater
        {
            get;
            set;
        }

        public bool ShowAlert
        {
            get;
            set;
        }

        /// <summary>
        /// Only rows with a non-empty CCOId become contacts. Whichever list is read must not be
        /// null.
        /// </summary>
        public List<UserTypeRow> CiscoContactDetails
        {
            get;
            set;
        }

        public List<UserTypeRow> PartnerContactDetails
        {
            get;
            set;
        }
        #endregion
    }
}
