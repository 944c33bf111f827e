/*
 * Holds a REST API key with retry, timeout and organization-limit settings, keeping the key
 * encrypted. GetAPIKey prefers APIKeyEncrypted and falls back to the plain APIKey. PrepareForSave
 * encrypts a plain key only when no encrypted one exists, then blanks the plain one.
 */
using NDEngine.Utils.EncryptDecrypt;
using System;
using System.Collections.Generic;

namespace NDEngine.Models
{
    public class RestAPIKeyModel
    {
        #region get/set api key

        public string GetAPIKey()
        {
            if (!String.IsNullOrEmpty(APIKeyEncrypted))
            {
                return APIKeyEncrypted.DecryptString();
            }
            return APIKey;
        }

        public void SetAPIKey(string key)
        {
            APIKeyEncrypted = key.EncryptString();
        }
        #endregion
        #region Properties

        public string APIKey { get; set; }
        public string APIKeyEncrypted { get; set; }
        public int Retries { get; set; } = 2;
        public int Timeout { get; set; } = 5000;
        public bool LimitForOrganizations { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public List<string> LimitOrganizationsList { get; set; }
        #endregion

        internal void PrepareForSave()
        {
            if (!String.IsNullOrEmpty(APIKey))
            {
                if (String.IsNullOrEmpty(APIKeyEncrypted))
                {
                    APIKeyEncrypted = APIKey.EncryptString();
                }
                APIKey = "";
            }
        }
    }
}
