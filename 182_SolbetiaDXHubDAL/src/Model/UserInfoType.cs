/*
 * Holds a user name, password and tenant as public fields, serializable both as a data contract
 * and by runtime serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Solbetia.DXHubDAL.Model {
    [Serializable]
    [DataContract]
    public class UserInfoType {
        /// <summary>
        /// Only fields marked DataMember join the data contract; a new field without it is skipped
        /// there.
        /// </summary>
        [DataMember]
        public string UserName;
        [DataMember]
        public string Password;
        [DataMember]
        public string Tenant;

    }
}
