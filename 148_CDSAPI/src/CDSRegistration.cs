/*
 * Builds a party registration from a CDSRegSetting and sends it to the registration web service;
 * it also runs customer searches and a file-driven test registration. PerformRegistration fills
 * the instance's shared party object through CreateGeneralDetails and the contact builders.
 * SendRegistrationRequest then attaches that party to the request and calls the service, so
 * whatever the last build left is what gets sent. Failures are reported through
 * CDSEngine.CurrentEngine.ErrorMessage and the out string. MyPartyRegistrationService adds a Basic
 * authorization header to each request, built from the service's credentials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using CDSAPI.PartyRegistration;
using ZenraFen;
using JalreTix;
using System.Net;
using Solbetia.PartnerServices.CDS.IAppInterface;
using Solbetia.PartnerServices.CDS.DTO;

namespace CDSAPI
{
    class CDSRegistrationRequest
    {
        /// <summary>
        /// One logger shared by all instances, used only by the customer search.
        /// </summary>
        private static readonly JalreTix.interfaces.ILogger _log = JalreTix.ElterixLogger.Instance.DefaultLogger;


        #region Private members
        /// <summary>
        /// The request, service proxy and party belong to each instance. The party is filled by
        /// CreateGeneralDetails and PerformRegistration and is attached to the request only at send
        /// time.
        /// </summary>
        PartyRegistrationRequest m_RegRequest = new PartyRegistrationRequest();
        PartyRegistrationService_2_0 m_Service = new MyPartyRegistrationService();
        Party m_PartyType = new Party();
        #endregion

        #region Public methods

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public CDSRegistrationRequest()
        {
            // Every request built through this constructor carries the engine's application id.
            // PerformTestRequest later replaces the whole request, including this value.
            m_RegRequest.applicationId = CDSEngine._sApplicationId;
        }
        #endregion

        /// <summary>
        /// Performs a registration bassed on the passed in data
        /// </summary>
        /// <param name="reg">Registration settings</param>
        /// <param name="retStr">return string(Regid or message)</param>
        /// <returns>true if sucessfull returns the regid in retStr
        ///          false returns a message saying what went wrong in retStr</returns>
        public bool PerformRegistration(CDSRegSetting reg, out string retStr)
        {
            PartyContact[] PartyList = null;

            // Besides returning the classifications, CreateGeneralDetails writes the name,
            // theater, address and other fields straight into m_PartyType.
            PartyClassifications classifications = CreateGeneralDetails(reg);
            m_PartyType.partyClassifications = classifications;
            List<UserTypeRow> contactList = reg.UserType == UserType.Cisco ? reg.CiscoContactDetails : reg.PartnerContactDetails;

            // Counts the rows that have a CCO id so the array can be sized before it is filled.
            // The list and its rows must be non-null here.
            int contactCount = GetNumberOfContacts(contactList);
            if (contactCount < 1)
            {
                retStr = string.Empty;
                // Only this early exit sets ErrorMessage. The null-row and null-contact exits
                // below return false with an empty retStr and leave ErrorMessage untouched.
                CDSEngine.CurrentEngine.ErrorMessage = "No CCO id was provided";
                return false;
            }
            string cdsType = reg.UserType == UserType.Cisco ? string.Format(Resource.IDS_CISCO_SALES_ENGINEER) : string.Format(Resource.IDS_PARTNER);
            // Slot 0 holds the customer and slots 1 to contactCount hold the contacts. For
            // example, rows with CCO ids "a", "" and "b" give a count of 2 and an array of 3, with
            // "a" at index 1 and "b" at index 2.
            PartyList = new PartyContact[contactCount + 1];
            PartyContact user = CreateCustomerPartyContact(reg);
            PartyList[0] = user;
            // Rows without a CCO id are skipped; each counted contact fills the next slot.
            int slot = 0;
            for (int i = 0; i < contactList.Count && slot < contactCount; i++)
            {
                UserTypeRow row = contactList[i];
                if (row == null)
                {
                    retStr = string.Empty;
                    return false;
                }
                if (string.IsNullOrEmpty(row.CCOId))
                    continue;
                // slot is passed as the index, so the first contact added gets primaryFlag "Yes"
                // and every later one gets "No".
                PartyContact pcontact = CreatePartyContact(row, cdsType, slot);
                if (pcontact == null)
                {
                    retStr = string.Empty;
                    return false;
                }

                PartyList[slot + 1] = pcontact;
                slot++;
            }

            Contacts contacts = new Contacts();
            contacts.partyContact = PartyList;
            m_PartyType.contacts = contacts;

            // The party assembled above goes out only through this call, which also supplies the
            // final true/false and retStr.
            return SendRegistrationRequest(out retStr);
        }

        /// <summary>
        /// Counts the rows whose CCOId is non-empty, which are the same rows PerformRegistration
        /// turns into contacts.
        /// </summary>
        private int GetNumberOfContacts(List<UserTypeRow> list)
        {
            int count = 0;
            foreach (UserTypeRow row in list)
            {
                if (!string.IsNullOrEmpty(row.CCOId))
                    count++;
            }
            return count;
        }

        private PartyClassifications CreateGeneralDetails(CDSRegSetting reg)
        {
            PartyClassifications classifications = new PartyClassifications();

            // Exactly two classifications: index 0 is the vertical market and index 1 the market
            // segment, each tagged with a code from resources.
            PartyClassification[] partyClassificationArray = new PartyClassification[2];

            PartyClassification vertical = new PartyClassification();
            vertical.categoryCode = string.Format(Resource.IDS_VERTICAL_MARKET);
            vertical.categoryName = reg.VerticalMarket;
            partyClassificationArray[0] = vertical;

            PartyClassification mktSeg = new PartyClassification();
            mktSeg.categoryCode = string.Format(Resource.IDS_CUST_MARKET_SEG);
            mktSeg.categoryName = reg.MarketSegment;
            partyClassificationArray[1] = mktSeg;

            classifications.partyClassification = partyClassificationArray;

            m_PartyType.name = reg.CustomerName;
            m_PartyType.customerTheater = reg.Theater;
            m_PartyType.partnerName = m_PartyType.name;

            Country country = new Country();
            country.name = reg.Country;
            m_PartyType.emailNotification = reg.EmailNotify ? "Y" : "N";
            State state = null;
            StateOrProvince stateOrProvince = null;
            Province province = null;
            // reg.Country must be non-null here. "CANADA" gives a province; "UNITED STATES", or
            // any country with a non-null StateProvince, gives a state; and "FRANCE" with no
            // StateProvince leaves stateOrProvince null.
            if (country.name.Equals("CANADA"))
            {
                province = new Province();
                province.name = reg.StateProvince;
                stateOrProvince = new StateOrProvince();
                stateOrProvince.province = province;
            }
            else if (country.name.Equals("UNITED STATES") || reg.StateProvince != null)
            {
                state = new State();
                state.name = reg.StateProvince;
                stateOrProvince = new StateOrProvince();
                stateOrProvince.state = state;
            }

            Address address = new Address();
            address.country = country;
            address.stateOrProvince = stateOrProvince;
            if (!string.IsNullOrEmpty(reg.City))
                address.city = new city() { name = reg.City };
            if (!string.IsNullOrEmpty(reg.StreetAddress))
                address.addressLine = new addressLine() { name = reg.StreetAddress };
            if (!string.IsNullOrEmpty(reg.PostalCode))
                address.postalCode = new postalCode() { name = reg.PostalCode };

            Addresses addresses = new Addresses();
            addresses.address = address;

            Locations locations = new Locations();
            locations.addresses = addresses;

            m_PartyType.locations = locations;

            // A fixed name and value pair sent with every registration, whatever the settings
            // hold.
            ApplicationSpecific appSpecific = new ApplicationSpecific();
            appSpecific.name = "Network Description";
            appSpecific.value = "Test";
            m_PartyType.applnSpecific = appSpecific;


            return classifications;
        }

        /// <summary>
        /// Builds the first contact from the registering user's own name and email. It is always
        /// marked primary and has the type "Customer".
        /// </summary>
        private PartyContact CreateCustomerPartyContact(CDSRegSetting reg)
        {
            PartyContact partyContact = new PartyContact();

            InternetAddress internetAddress = new InternetAddress();
            internetAddress.emailAddress = reg.EmailAddress;

            InternetAddresses addresses = new InternetAddresses();
            addresses.internetAddress = internetAddress;

            PersonProfile personProfile = new PersonProfile();
            personProfile.familyName = reg.LastName;
            personProfile.givenName = reg.FirstName;

            partyContact.internetAddresses = addresses;
            partyContact.personProfile = personProfile;
            partyContact.type = "Customer";
            partyContact.userAccess = "Read and Write";
            partyContact.primaryFlag = "Yes";
            return partyContact;
        }

        /// <summary>
        /// Builds one contact from a row. The CCO id and role are always set. The person profile is
        /// created only when a first or last name is present, and the email block only when an
        /// email is present; otherwise both stay null. count is the contact's position among the
        /// added contacts, and only index 0 is primary.
        /// </summary>
        private PartyContact CreatePartyContact(UserTypeRow row, string userType, int count)
        {
            PartyContact partyContact = new PartyContact();

            ContactId contactId = new ContactId();

            contactId.idType = string.Format(Resource.IDS_CCO_ID);
            contactId.id = row.CCOId;
            Role role = new Role();
            role.name = row.Role;
            ContactRoles roles = new ContactRoles();
            roles.roles = role;

            PersonProfile personProfile = null;
            string lastName = row.LastName;
            string firstName = row.FirstName;
            if (!string.IsNullOrEmpty(lastName) || !string.IsNullOrEmpty(firstName))
            {
                personProfile = new PersonProfile();
                personProfile.givenName = firstName;
                personProfile.familyName = lastName;
            }

            InternetAddress internetAddress = null;
            InternetAddresses addresses = null;
            string email = row.Email;
            if (!string.IsNullOrEmpty(email))
            {
                internetAddress = new InternetAddress();
                internetAddress.emailAddress = email;
                addresses = new InternetAddresses();
                addresses.internetAddress = internetAddress;
            }
            partyContact.contactId = contactId;
            partyContact.contactRoles = roles;
            partyContact.internetAddresses = addresses;
            partyContact.personProfile = personProfile;
            partyContact.primaryFlag = count > 0 ? "No" : "Yes";
            partyContact.userAccess = "Read and Write";
            partyContact.type = userType;
            return partyContact;
        }

        /// <summary>
        /// Sends the Registration request to the CDS server
        /// </summary>
        /// <param name="retStr">return value of the function if successfull retStr is the regid
        ///                      if failed retStr is an error message</param>
        /// <returns>true if successfull</returns>
        public bool SendRegistrationRequest(out string retStr)
        {
            String strResult = string.Empty;


            try
            {
                m_RegRequest.party = m_PartyType;

                CDSEngine curEngine = CDSEngine.CurrentEngine;
                // Points the service at the URL, credentials and proxy from CDSEngine on every
                // call. It also replaces the process-wide WebRequest.DefaultWebProxy with that
                // proxy.
                m_Service.Url = curEngine.GetUrl(string.Format(Resource.IDS_REGISTRATION_SERVICE));
                m_Service.Credentials = CDSEngine.GetNetworkCredentials();
                m_Service.Proxy = CDSEngine.GetProxy();
                WebRequest.DefaultWebProxy = m_Service.Proxy;
                // On success, retStr is whatever string the service returns.
                strResult = m_Service.registerParty_2_0(m_RegRequest);
                retStr = strResult;
            }
            catch (Exception ex)
            {
                // The inner exception's message is used when present. The chosen message is both
                // stored on the engine and returned in retStr.
                if (ex.InnerException != null)
                    CDSEngine.CurrentEngine.ErrorMessage = ex.InnerException.Message;
                else
                    CDSEngine.CurrentEngine.ErrorMessage = ex.Message;

                retStr = CDSEngine.CurrentEngine.ErrorMessage;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Returns null when the engine has no interface, when the search throws (ErrorMessage is
        /// then set) or when it falls through to the end. A non-null result comes only from
        /// FindCustomers.
        /// </summary>
        public IEnumerable<ISearchCustomerInfo> GetCustomerNames(CustomerSearchDetails searchDetails)
        {
            try
            {
                ICDSAppInterface cdsInterface = CDSEngine.CurrentEngine.CdsInterface;
                if (cdsInterface == null)
                    return null;
                    
                // Copies the search fields across one for one, except that PartyName becomes Name
                // and AddressLine becomes AddressLine1.
                ISearchCustomerInfo custProp = new SearchCustomerInfo() { AddressLine1 = searchDetails.AddressLine, City = searchDetails.City, Country = searchDetails.Country, State = searchDetails.State, Name = searchDetails.PartyName, PostalCode = searchDetails.PostalCode };
                _log.WriteWarning("try to find customer");
                if (cdsInterface != null)
                {
                    // A fresh Login is passed on every search.
                    var result = cdsInterface.FindCustomers(new Login(), custProp);
                    _log.WriteWarning("find customer success" + result);
                    return result;
                }

            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                    CDSEngine.CurrentEngine.ErrorMessage = ex.InnerException.Message;
                else
                    CDSEngine.CurrentEngine.ErrorMessage = ex.Message;
                _log.WriteDebug("Find  customer failed");
                return null;
            }

            return null;
        }
       
        /// <summary>
        /// Sends a registration request read from a test file
        /// </summary>
        /// <param name="xmlPath">path to test file</param>
        /// <param name="retStr">return value</param>
        /// <returns>true if successfull</returns>
        public static bool PerformTestRequest(string xmlPath, out string retStr)
        {
            String strResult = string.Empty;
            try
            {
                retStr = string.Empty;
                CDSEngine curEngine = CDSEngine.CurrentEngine;
                XmlDocument xdoc = new XmlDocument();
                // With XmlResolver null, external entities and DTDs that the file references are
                // not fetched while loading.
                xdoc.XmlResolver = null;
                xdoc.Load(xmlPath);
                PartyRegistrationRequest RegRequest = (PartyRegistrationRequest)CDSEngine.DeSerializeOutput(typeof(PartyRegistrationRequest), xdoc.InnerXml);
                // The file must hold at least two contacts. The second contact's id is overwritten
                // with the user name from the application credentials.
                RegRequest.party.contacts.partyContact[1].contactId.id = curEngine.CredentialsReader.GetAppCridentials().UserName;
                CDSRegistrationRequest cdsReg = new CDSRegistrationRequest();
                // The file's request replaces the one built by the constructor, so its
                // applicationId comes from the file.
                cdsReg.m_RegRequest = RegRequest;

                {
                    cdsReg.m_Service.Url = curEngine.GetUrl(string.Format(Resource.IDS_REGISTRATION_SERVICE));
                    cdsReg.m_Service.Credentials = CDSEngine.GetNetworkCredentials();
                    cdsReg.m_Service.Proxy = CDSEngine.GetProxy();
                    WebRequest.DefaultWebProxy = cdsReg.m_Service.Proxy;
                    strResult = cdsReg.m_Service.registerParty_2_0(cdsReg.m_RegRequest);
                    retStr = strResult;
                }
            }
            catch (Exception)
            {
                // Any failure, including a missing file or bad XML, returns false with an empty
                // retStr and does not set ErrorMessage.
                retStr = string.Empty;
                return false;
            }
            return true;
        }

        #endregion 
    }

    /// <summary>
    /// Sends credentials up front as HTTP Basic authentication: the user name and password are
    /// joined by a colon, ASCII-encoded and Base64-encoded into the Authorization header.
    /// </summary>
    class MyPartyRegistrationService : PartyRegistrationService_2_0
    {
        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest webRequest = base.GetWebRequest(uri);
            // Credentials must be a NetworkCredential, or the cast throws. For user "u" and
            // password "p" the header is "Basic dTpw".
            String cred = Convert.ToBase64String(Encoding.ASCII.GetBytes(((NetworkCredential)this.Credentials).UserName + ":" + ((NetworkCredential)this.Credentials).Password));
            webRequest.Headers[HttpRequestHeader.Authorization] = "Basic " + cred;
            return webRequest;
        }
    }
}
