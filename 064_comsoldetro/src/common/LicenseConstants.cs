/*
 * Public string constants naming the keys for license data, from features and restrictions to
 * users, hosts and time settings; there is no behavior here. Because these are C# const fields,
 * every assembly that reads them has their values compiled in, so changing a value means
 * rebuilding those assemblies.
 */
namespace com.soldetro.common
{
	public class LicenseConstants : java.lang.Object
	{
		public const string License = "license";

		public const string Features = "features";

		public const string FeatureSet = "featureSet";

		public const string Options = "options";

		public const string Feature = "feature";

		public const string Definitions = "definitions";

		public const string Value = "value";

		public const string Ref = "ref";

		/// <summary>
		/// UpperId and Id differ only in letter case, so they are different strings wherever names
		/// are compared case-sensitively.
		/// </summary>
		public const string UpperId = "ID";

		public const string LastSaved = "lastSaved";

		public const string ProductName = "productName";

		public const string Type = "type";

		public const string TypeName = "typeName";

		public const string Name = "name";

		public const string Id = "id";

		public const string Parameter = "parameter";

		public const string Class = "class";

		public const string Property = "property";

		public const string Default = "default";

		public const string DefaultParameters = "defaultParameters";

		public const string Xml = "xml";

		public const string ListElement = "listElement";

		public const string ListElements = "listElements";

		/// <summary>
		/// HostIdsList and HostIdList hold the same string, so code using either one refers to the
		/// same name; edit both together or they drift apart.
		/// </summary>
		public const string HostIdsList = "hostids";

		public const string Users = "users";

		public const string User = "user";

		public const string Max = "max";

		public const string Hosts = "hosts";

		public const string Restrictions = "restrictions";

		public const string SimultaneousInstancesPerUser = "simultaneousInstancesPerUser";

		public const string MaxNumberOfSimultaneousInstances = "maxNumberOfSimultaneousInstances";

		public const string ConcurrentUsage = "concurrentUsage";

		public const string MaxNumberOfConcurrentUsers = "maxNumberOfConcurrentUsers";

		public const string HostIdList = "hostids";

		public const string InvalidCentralRestriction = "invalidCentralRestriction";

		/// <summary>
		/// NamedUserEntries further down holds this same value, so both constants name one key.
		/// </summary>
		public const string NamedUsers = "namedUsers";

		public const string UnrestrictedNamedUsers = "unrestrictedNamedUsers";

		/// <summary>
		/// The capitalized "IDs" here, like "slotID" in SlotId, is part of the string itself and is
		/// not normalized.
		/// </summary>
		public const string UnrestrictedHostIds = "unrestrictedHostIDs";

		public const string ExpirationDate = "expirationDate";

		public const string UserNameIsLoginName = "userNameIsLoginName";

		public const string SlotId = "slotID";

		public const string ValidAfter = "validAfter";

		public const string LastAccessed = "lastAccessed";

		public const string Host = "host";

		public const string Date = "date";

		public const string Invalidates = "invalidates";

		public const string InvalidLicense = "invalidLicense";

		public const string NamedUserEntries = "namedUsers";

		public const string Message = "message";

		public const string TimeWindow = "timeWindow";

		public const string LicenseName = "licenseName";

		/// <summary>
		/// These last two keys only name period settings; nothing here fixes their unit or format.
		/// </summary>
		public const string SlotTimeOutPeriod = "slotTimeOutPeriod";

		public const string EvictProtectionPeriod = "evictProtectionPeriod";

		public LicenseConstants()
			: base()
		{
		}
	}
}
