/*
 * Holds the serial number, user name and password used to register a client, with a copy
 * constructor, a completeness check, a field-by-field comparison and a log-friendly string that
 * hides the password.
 */
using System;

namespace Contract
{
    [Serializable]
    public class RegistrationInfo
    {
        public string SerialNumber { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public RegistrationInfo()
        {
        }

        /// <summary>
        /// Copies the three strings; a null source leaves them null.
        /// </summary>
        public RegistrationInfo(RegistrationInfo other)
        {
            if (other != null)
            {
                SerialNumber = other.SerialNumber;
                UserName = other.UserName;
                Password = other.Password;
            }
        }

        public RegistrationInfo(string license, string userName, string password)
        {
            SerialNumber = license;
            UserName = userName;
            Password = password;
        }

        public bool ContainAllFields()
        {
            // Empty strings count as missing, so all three must be non-null and non-empty.
            return (!String.IsNullOrEmpty(SerialNumber) && !String.IsNullOrEmpty(UserName) &&
                    !String.IsNullOrEmpty(Password));
        }

        public bool IsEquals(Object other)
        {
            var otherLicenceInfo = other as RegistrationInfo;
            if (otherLicenceInfo == null)
            {
                return false;
            }

            // Uses string ==, which is ordinal and case-sensitive, unlike the case-insensitive
            // checks in PluginsInfo and CrInfo.
            return (SerialNumber == otherLicenceInfo.SerialNumber && UserName == otherLicenceInfo.UserName &&
                    Password == otherLicenceInfo.Password);
        }

        public override string ToString()
        {
            return String.Format("License = {0}, UserName = {1}, Password = ******", SerialNumber, UserName);
        }
    }
}
