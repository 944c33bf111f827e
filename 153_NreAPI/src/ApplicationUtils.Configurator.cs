/*
 * Every getter reads its value straight from NativeConfiguratorSettings at call time, with nothing
 * cached here, so each call sees the host's current setting.
 */
namespace NreAPI
{
	/// <summary>The host's CCW configurator settings the configuration service (078, 081) reads.</summary>
	public partial class ApplicationUtils
	{
		public static bool GetIsCCWAutoAttachServicesChecked()
		{
			return NativeConfiguratorSettings.AutoAttachServicesChecked;
		}

		public static int GetCCWErrorLevel()
		{
			return NativeConfiguratorSettings.CCWErrorLevel;
		}

		public static bool GetServiceFilesSupported()
		{
			return NativeConfiguratorSettings.ServiceFilesSupported;
		}

		/// <summary>False, leaving the arguments as they are, when the host has no services database.</summary>
		public static bool GetServicesDBParams(ref string dbFactory, ref string dbConnetionString)
		{
			// Only the connection string decides the result: an empty factory alongside a
			// non-empty connection string still returns true.
			if (string.IsNullOrEmpty(NativeConfiguratorSettings.ServicesDbConnectionString))
			{
				return false;
			}
			// Both refs are written only past the check, so on false the caller keeps whatever
			// defaults it passed in.
			dbFactory = NativeConfiguratorSettings.ServicesDbFactory;
			dbConnetionString = NativeConfiguratorSettings.ServicesDbConnectionString;
			return true;
		}

		public static bool AvoidEOL()
		{
			return NativeConfiguratorSettings.AvoidEOL;
		}

		public static bool DisableSparesInCCWConfigWindow()
		{
			return NativeConfiguratorSettings.DisableSparesInCCWConfigWindow;
		}

		public static bool DisbableCCWPricingStorage()
		{
			return NativeConfiguratorSettings.DisableCCWPricingStorage;
		}

		public static bool GetBomNoUnderBomNoForCCWSync()
		{
			return NativeConfiguratorSettings.BomNoUnderBomNoForCCWSync;
		}
	}
}
