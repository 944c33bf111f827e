/*
 * Defines the placeholder tokens, each wrapped in percent signs, that message templates contain
 * and that are swapped for real values such as a feature name, host ID, user name or expiry date.
 * The same token text also appears literally in the error handler's feature-name substitution.
 * Changing a value here therefore means changing the matching templates and literal uses too.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;


namespace com.soldetro.licensing.util
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class TSLicensingConstants : global::java.lang.Object
	{
		public const string TARGET_FEATURE_SET_NAME_PLACE_HOLDER = "%TargetFeatureSetNamePlaceHolder%";

		/// <summary>
		/// TSDefaultLicensingErrorHandler writes this token as a literal rather than using this
		/// constant, so the two must stay identical.
		/// </summary>
		public const string TARGET_FEATURE_NAME_PLACE_HOLDER = "%TargetFeatureNamePlaceHolder%";

		public const string DEFAULT_FEATURE_SET_NAME_PLACE_HOLDER = "%DefaultFeatureSetNamePlaceHolder%";

		public const string HOST_ID_PLACE_HOLDER = "%HostIDPlaceHolder%";

		public const string USER_NAME_PLACE_HOLDER = "%UserNamePlaceHolder%";

		public const string MAXIMUM_SIMULTANEOUS_INSTANCES_PLACE_HOLDER = "%MaximumSimultaneousInstances%";

		public const string EXPIRATION_DATE_PLACE_HOLDER = "%ExpirationDatePlaceHolder%";

		public const string SERVER_VERSION_PLACE_HOLDER = "%ServerVersionPlaceHolder%";

		public const string LICENSE_NAME_PLACE_HOLDER = "%LicenseNamePlaceHolder%";

		public const string SERVER_URL_PLACE_HOLDER = "%ServerURLPlaceHolder%";

		public const string EXPECTED_TIME_PLACE_HOLDER = "%ExpectedTimePlaceHolder%";

		public const string LIBRARY_TYPE_PLACE_HOLDER = "%LibraryTypePlaceHolder%";

		public const string LICENSE_TYPE_PLACE_HOLDER = "%LicenseTypePlaceHolder%";

		public const string LICENSING_FIELD_PLACE_HOLDER = "%LicensingFieldPlaceHolder%";

		public const string PROPERTIES_FILE_PLACE_HOLDER = "%PropertiesFilePlaceHolder%";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicensingConstants()
		{
		}
	}
}
