/*
 * Data-contract pair of account flags; the constructor sets SystemAccount true and leaves
 * UserAccount false, and nothing keeps the two flags mutually exclusive.
 */
using System.Runtime.Serialization;

namespace UpdaterServiceSetting
{
    [DataContract]
    public class OSInfo
    {
        [DataMember]
        public bool SystemAccount { get; set; }

        [DataMember]
        public bool UserAccount { get; set; }

        public OSInfo()
        {
            SystemAccount = true;
        }

        public override string ToString()
        {
            return string.Format("<SystemAccount = {0}> <UserAccount = {1}>", SystemAccount, UserAccount);
        }
    }
}
