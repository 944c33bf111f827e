/*
 * Holds one set of CLI login credentials: user, password, privileged enable password, connection
 * type, port, retries and timeout. The secrets are kept encrypted. The plain Password and
 * EnablePassword properties only carry older data. PrepareForSave moves them into the encrypted
 * properties and blanks them. GetPassword and GetEnablePassword prefer the encrypted value and
 * fall back to the plain one, and the constructor and both Set methods write only the encrypted
 * properties.
 */
using NDEngine.General;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using NDEngine.Utils.EncryptDecrypt;

namespace NDEngine.Models
{
    [DebuggerDisplay("CliConnectionType {CliConnectionType} User {User} Password {Password}")]
    public class CliCredentialModel : ICloneable
    {
        /// <summary>
        /// Static, so one value is shared by every instance and is not tied to any single
        /// credential.
        /// </summary>
        public static int SchemaVersion { get; set; } = 1;

        /// <summary>
        /// Excluded from JSON, so an instance read from JSON keeps the default -1 until code sets
        /// it.
        /// </summary>
        [JsonIgnore]
        public int Id { get; set; } = -1;

        public int Retries { get; set; } = 2;

        public int Timeout { get; set; } = 5000;

        public CliCredentialModel() { }
        public CliCredentialModel(String user, string password, string enablePassword = "")
        {
            User = user;

            // The plain properties start as empty strings rather than null, and only the encrypted
            // properties carry the secrets.
            Password = "";
            EnablePassword = "";
            EncryptedPassword = password.EncryptString();
            EncryptedEnablePassword = enablePassword.EncryptString();
        }

        /**
         * if user inputed password encrypt it and remove unencrypted version immediatelly
         */
        public void PrepareForSave()
        {
            if (!String.IsNullOrEmpty(Password))
            {
                // An existing encrypted value wins. If both forms are set, the plain one is
                // discarded without replacing it; for example, Password "x" with EncryptedPassword
                // already filled leaves EncryptedPassword unchanged and Password "".
                if (String.IsNullOrEmpty(EncryptedPassword))
                {
                    EncryptedPassword = Password.EncryptString();
                }
                Password = "";
            }

            if (!String.IsNullOrEmpty(EnablePassword))
            {
                if (String.IsNullOrEmpty(EncryptedEnablePassword))
                {
                    EncryptedEnablePassword = EnablePassword.EncryptString();
                }
                EnablePassword = "";
            }
        }

        [JsonIgnore]
        public string TextToDisplay
        {
            get
            {
                // Any type other than SSH is shown as "Telnet". For example, User "admin" over SSH
                // with an enable password gives "admin - SSH (Privileged)".
                var conType = CliConnectionType == CliConnectionTypeEnum.SSH ? "SSH" : "Telnet";
                string result = User + " - " + conType;
                // Decrypts the enable password on every read of this property.
                if (!string.IsNullOrEmpty(GetEnablePassword()))
                {
                    result += " (Privileged)";
                }
                return result;
            }
        }

        #region Properties

        public CliConnectionTypeEnum CliConnectionType { get; set; }
        public string User { get; set; }
        //OBSOLATE
        //keeping it for backwards compatibility
        public string Password { get; set; }
        public string EncryptedPassword { get; set; }
        public string EnablePassword { get; set; }
        public string EncryptedEnablePassword { get; set; }
        public int? Port { get; set; }

        #endregion
        #region Clone/GetPassword

        /// <summary>
        /// Goes through the constructor, so the values are decrypted and encrypted again. Id is
        /// not copied, so the clone has Id -1.
        /// </summary>
        public object Clone()
        {
            return new CliCredentialModel(User, GetPassword(), GetEnablePassword())
            {
                CliConnectionType = this.CliConnectionType,
                Port = this.Port,
                Retries = this.Retries,
                Timeout = this.Timeout
            };
        }

        /// <summary>
        /// An empty or null EncryptedPassword falls back to the plain Password, which may itself be
        /// empty or null.
        /// </summary>
        public string GetPassword()
        {
            if (!String.IsNullOrEmpty(EncryptedPassword))
            {
                return EncryptedPassword.DecryptString();
            }
            return Password;
        }

        /// <summary>
        /// Same order as GetPassword: the encrypted enable password first, then the plain one.
        /// </summary>
        public string GetEnablePassword()
        {
            if (!String.IsNullOrEmpty(EncryptedEnablePassword))
            {
                return EncryptedEnablePassword.DecryptString();
            }
            return EnablePassword;
        }
        #endregion
        #region Set Password

        /**
          * Save Data into EncriptedPassword property without storing it on the Password column.
          * This it will not be exported or visible as part of the credentials
          */
        public void SetPassword(string password)
        {
            EncryptedPassword = password.EncryptString();
        }

        public void SetEnablePassword(string password)
        {
            EncryptedEnablePassword = password.EncryptString();
        }

        #endregion
    }
}
