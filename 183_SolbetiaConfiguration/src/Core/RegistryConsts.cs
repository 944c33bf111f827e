/*
 * Names of the registry keys and values for the application's settings: one base key path, subkey
 * names and value names. The base path ends in a backslash, so a subkey name can be appended to it
 * by plain concatenation.
 */
using System;

namespace Solbetia.Configuration.Core
{
   public class RegistryConsts
   {
      #region Registry keys
      /// <summary>
      /// Registry key names are case-insensitive, so VendorSpecificRiverbedModel's key falls under
      /// this same branch even though its second segment is written in different letter case.
      /// </summary>
      public const String REG_KEY = @"SOFTWARE\Solbetia\Solbetia DesignXpert\";
      public const String REG_SUB_KEY_REPLACE_DEVICE = "Replace Device";
      public const String REG_SUB_KEY_VALIDATE_ALL = "Validate All";
      #endregion
      #region Registry values
      public const String REG_CONNECTIVITY = "Connectivity";
      public const String REG_BOM = "BOM";
      public const String REG_WORK_ORDER = "Work Order";
      public const String REG_FORCE_VALIDATION = "Force Validate";
      public const String REG_INTERACTIVE_MODE = "Interactive Mode";
      public const String REG_SET_DISCOUNT_MODE = "Set Discount Mode";

      public const String REG_SUB_KEY_REPORTS = "Reports";
      public const String REG_REPORT_ORDER = "Report Order";
      public const String REG_REPORT_NA_ITEMS = "Report NA Items";
      public const String REG_REPORT_EOL_ITEMS = "Report EOL Items";
      public const String REG_REPORT_INCLUDE_ITEMS = "Report Include Items";
      public const String REG_REPORT_ZERO_ITEMS = "Report Zero Items";
      public const String DISC_REPORT_UNRECOGNIZED_ITEMS = "Discovery Report Unrecognized Items";
      
      public const String REGVAL_REPORT_EXPIRATION_DAYS = "Report Expiration Date";

      public const String REG_SUB_KEY_REPORT_PROTECTION = "Report Protection";
      public const String REG_REPORT_LOCK = "RepLoc";

      #endregion
   }
}
