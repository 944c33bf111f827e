/*
 * Data-contract pair of serial number and user name, without a password, for serialized settings.
 */
using System.Runtime.Serialization;

namespace UpdaterServiceSetting
{
    [DataContract]
    public class LicenseInfo
    {
        [DataMember]
        public string SerialNumber { get; set; }

        [DataMember]
        public string UserName { get; set; }
    }
}
