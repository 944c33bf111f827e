/*
 * Stores one on/off setting in the current user's registry (32-bit view) through RegistryHelper.
 * Save writes "1" or "0" for IsEnabledPromXOnCanvas, and Load reads it back. Both return false
 * only after logging an exception.
 */
using JalreTix;
using System;
using Microsoft.Win32;
using Solbetia.Common.Utils;

namespace Solbetia.Configuration.Models
{
    public class PromotionXpertModel
    {
        /// <summary>
        /// Ends with a backslash, so appending the subkey name forms the full key path.
        /// </summary>
        private const string REG_KEY = @"SOFTWARE\Solbetia\Solbetia DesignXpert\";
        private const string REG_SUB_KEY_PROMOTION_XPERT = "Promotion Xpert";
        private const string REG_ENABLE_PROMOTION_XPERT = "Enable PromotionXpert";

        public bool IsEnabledPromXOnCanvas { get; set; }

        public PromotionXpertModel()
        {

        }

        public bool Save()
        {
            try
            {
                var regHelper = new RegistryHelper();
                using (RegistryKey hkmRegHive = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32))
                {
                    // Stored as the text "1" or "0", which Load compares against.
                    regHelper.SetValue(hkmRegHive, REG_KEY + REG_SUB_KEY_PROMOTION_XPERT, REG_ENABLE_PROMOTION_XPERT, IsEnabledPromXOnCanvas ? "1" : "0");
                }

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException);
                return false;
            }
            return true;
        }

        public bool Load()
        {
            var regHelper = new RegistryHelper();
            RegistryKey hkmRegHive = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
            try
            {
                var readValue = regHelper.GetValue(hkmRegHive, REG_KEY + REG_SUB_KEY_PROMOTION_XPERT,
                    REG_ENABLE_PROMOTION_XPERT);
                // An empty read counts as enabled, just like "1". Any other text, such as "0",
                // leaves the property as it was instead of setting it to false.
                if (readValue == "1" || readValue == string.Empty)
                {
                    IsEnabledPromXOnCanvas = true;
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException);
                return false;
            }
            return true;
        }
    }
}
