/*
 * SNMP credential settings for v1, v2c and v3, with display text and a connection string. For v3
 * it keeps passwords in plaintext and encrypted fields: PrepareForSave moves plaintext into the
 * encrypted fields before persisting. The getters prefer the decrypted value and fall back to
 * plaintext.
 */
using Newtonsoft.Json;
using NDEngine.General;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using NDEngine.Utils.EncryptDecrypt;

namespace NDEngine.Models
{
    [DebuggerDisplay("V{Version} CommunityRead {CommunityRead} Username {Username} SnmpV3AuthType {SnmpV3AuthType}")]
    public class SnmpCredentialModel : ICloneable
    {
        public const string SNMP_VER = "snmpVer";
        public const string BULK_SIZE = "bulkSize";
        public const string SNMP_VER_V1 = "v1";
        public const string SNMP_VER_V2 = "v2c";
        public const string SNMP_VER_V3 = "v3";
        public static int SchemaVersion { get; set; } = 1;
        public const string SNMP_SINGLE_COMMUNITY_DELIEMETER = ";";
        public const string READ_ONLY = " (Read-only)";
        public const string READ_WRITE = " (Read-write)";

        /// <summary>
        /// Not serialized; -1 until something assigns an id.
        /// </summary>
        [JsonIgnore]
        public int Id { get; set; } = -1;
        public int Retries { get; set; } = 2;
        public int Timeout { get; set; } = 5000;
        public int Port { get; set; } = 161;


        /// <summary>
        /// Used by JSON deserialization. The global bulk settings are not read here, so BulkSize is
        /// 0 and UseGetBulk false unless set afterwards.
        /// </summary>
        public SnmpCredentialModel()
        {

        }

        /// <summary>
        /// Reads the bulk settings from global settings, defaulting to false and 50 when absent.
        /// </summary>
        public SnmpCredentialModel(int version, string communityRead) : this()
        {
            Version = version;
            CommunityRead = communityRead;
            UseGetBulk = GlobalSettings.Instance.GetGlobalSetting<bool>("SnmpUseBulk", false);
            BulkSize = GlobalSettings.Instance.GetGlobalSetting<int>("SnmpBulkSize", 50);
        }

        public int Version { get; set; }
        public string CommunityRead { get; set; }
        public SnmpV3AuthType SnmpV3AuthType { get; set; }
        public SnmpV3EncType SnmpV3EncType { get; set; }
        public string Username { get; set; }
        public string AuthenticationPassword { get; set; }
        public string EncryptedAuthenticationPassword { get; set; }
        public string PrivacyPassword { get; set; }
        public string EncryptedPrivacyPassword { get; set; }
        [JsonIgnore]
        public int BulkSize { get; set; }
        [JsonIgnore]
        public bool UseGetBulk { get; set; } = false;

        public object Clone()
        {
            // The constructor reads global settings first, but the initializer then overwrites
            // every copied value with this instance's.
            return new SnmpCredentialModel(this.Version, this.CommunityRead)
            {
                SnmpV3AuthType = this.SnmpV3AuthType,
                SnmpV3EncType = this.SnmpV3EncType,
                Username = this.Username,
                AuthenticationPassword = this.AuthenticationPassword,
                EncryptedAuthenticationPassword = this.EncryptedAuthenticationPassword,
                PrivacyPassword = this.PrivacyPassword,
                EncryptedPrivacyPassword = this.EncryptedPrivacyPassword,
                BulkSize = this.BulkSize,
                Retries = this.Retries,
                Timeout = this.Timeout,
                Port = this.Port,
                UseGetBulk = this.UseGetBulk,
                Version = this.Version,
                CommunityRead = this.CommunityRead
            };
        }

        public virtual string TextToDisplay
        {
            get
            {
                // Versions 1 and 2 show the community, for example "V2 public". Version 3 shows
                // the user and auth type. Any other version gives "Invalid SNMP Version".
                switch(Version)
                {
                    case 1:
                    case 2:
                        return string.Format("V{0} {1}",Version, CommunityRead);
                    case 3:
                        return string.Format("V{0} {1} {2}",Version, Username, SnmpV3AuthType);
                }

                return "Invalid SNMP Version";
            }
        }

        /// <summary>
        /// Encrypts a plaintext password only if no encrypted value exists yet, then blanks the
        /// plaintext either way. An older encrypted value therefore wins over a newly typed one
        /// unless it is cleared first.
        /// </summary>
        public void PrepareForSave()
        {
            if(!string.IsNullOrEmpty(AuthenticationPassword))
            {
                if(string.IsNullOrEmpty(EncryptedAuthenticationPassword))
                {
                    EncryptedAuthenticationPassword = AuthenticationPassword.EncryptString("");
                }
                AuthenticationPassword = "";
            }

            if (!string.IsNullOrEmpty(PrivacyPassword))
            {
                if (string.IsNullOrEmpty(EncryptedPrivacyPassword))
                {
                    EncryptedPrivacyPassword = PrivacyPassword.EncryptString("");
                }
                PrivacyPassword = "";
            }
        }

        /// <summary>
        /// When both fields are set, the encrypted value takes precedence.
        /// </summary>
        public string GetAuthenticationPassword()
        {
            if(!string.IsNullOrEmpty(EncryptedAuthenticationPassword))
            {
                return EncryptedAuthenticationPassword.DecryptString("");
            }
            return AuthenticationPassword;
        }

        public string GetPrivacyPassword()
        {
            if (!string.IsNullOrEmpty(EncryptedPrivacyPassword))
            {
                return EncryptedPrivacyPassword.DecryptString("");
            }
            return PrivacyPassword;
        }

        /// <summary>
        /// Writes only the encrypted field and leaves any plaintext as is; null clears the
        /// encrypted value.
        /// </summary>
        public void SetAuthenticationPassword(string password)
        {
            EncryptedAuthenticationPassword = password == null ? null : password.EncryptString("");
        }

        public void SetPrivacyPassword(string password)
        {
            EncryptedPrivacyPassword = password == null ? null : password.EncryptString("");
        }

        /// <summary>
        /// Builds, for example, "community=public;snmpVer=v2c; (Read-only)".
        /// </summary>
        public string GetString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("community=" + Escape(CommunityRead) + ";");
            builder.Append("snmpVer=" + GetSNMPVersionStr() + ";");
            builder.Append(READ_ONLY);

            return builder.ToString();
        }

        /// <summary>
        /// Unknown versions give "", so GetString then writes "snmpVer=;".
        /// </summary>
        public string GetSNMPVersionStr()
        {
            switch (Version)
            {
                case 1:
                    return SNMP_VER_V1;

                case 2:
                    return SNMP_VER_V2;

                case 3:
                    return SNMP_VER_V3;

                default:
                    return String.Empty;
            }
        }

        public string Escape(string str)
        {
            return str; 
        }
    }
}
