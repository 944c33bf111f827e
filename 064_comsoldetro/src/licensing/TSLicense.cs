/*
 * Holds one license's metadata together with its restriction checkers, restriction definitions,
 * feature sets, invalidated license IDs and optional-feature map. Many accessors lock the
 * instance, while several scalar getters and setters do not. Query methods walk the restriction
 * list and test each checker's runtime type to produce flags or display strings. Copying runs
 * through XML: the copy constructor writes the source with LicenseXmlWriter and reloads that text
 * into the new instance through LicenseDocument. Licenses are ordered by license name.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.licensing
{
	public sealed class TSLicense : java.lang.Object, java.lang.Comparable
	{
		/// <summary>
		/// Copied into minimumServerVersion by both constructors, so its value at construction time
		/// becomes each new license's default.
		/// </summary>
		public static string DEFAULT_MINIMUM_SERVER_VERSION;
		private string minimumServerVersion;
		/// <summary>
		/// Epoch milliseconds that needsUpdate compares against the current time; it defaults to
		/// zero, so a fresh license reports that it needs an update.
		/// </summary>
		private long nextUpdate;
		private long updatePeriod;
		private string licenseName;
		private java.util.List restrictions;
		private java.util.List featureSets;
		private java.util.List definitions;
		/// <summary>
		/// addInvalidatedLicense keeps this list free of duplicates, but setInvalidatedLicenseIDs
		/// replaces the whole list without that check.
		/// </summary>
		private java.util.LinkedList invalidatedLicenseIDs;
		private string signature;
		private string id;
		private string productName;
		/// <summary>
		/// Starts true in both constructors and changes only through setValidity.
		/// </summary>
		private bool valid;
		private bool serverCopy;
		private string licenseServerInstanceID;
		private bool invalidated;
		private long creationTime;
		private long perishPeriod;
		/// <summary>
		/// Maps a name to a feature ID through registerOptionalFeature; setOptionalFeatureMap
		/// replaces the whole map.
		/// </summary>
		private java.util.Map optionalFeatureMap;
		private bool autoRegistrationAllowed;
		private long offlineGracePeriod;
		/// <summary>
		/// Only ever moves forward; see setLastSavedTime.
		/// </summary>
		private long lastSavedTime;
		public static long DEFAULT_UPDATE_PERIOD;
		public static long DEFAULT_PERISH_PERIOD;
		public static long DEFAULT_OFF_LINE_GRACE_PERIOD;
		public const string UNRESTRICTED_LICENSE_SERVER_ID = "0@0";
		public const string LICENSE_FILE_NAME_SUFFIX = ".license.xml";
		protected internal const string LOCAL_LICENSE_FILE_NAME_SUFFIX = ".license.local";
		public const string ProductVisualization = "SoldeTro Visualization";
		public const string ProductAnalysis = "SoldeTro Analysis";
		public const string ProductLayout = "SoldeTro Layout";
		public const string ProductPerspectives = "SoldeTro Perspectives";
		public const string JavaEdition = "Java Edition";
		public const string DotNetEdition = ".Net Edition";
		public const string JspEdition = "JSP Edition";
		public const string dev = "Development Distribution";
		public const string DeploymentDistribution = "Deployment Distribution";
		public const string first = "First Tier";
		public const string second = "Second Tier";
		public const string third = "Third Tier";
		public const string batch = "Batch Track";
		public const string interactive = "Interactive Track";

		/// <summary>
		/// Duplicate feature-set IDs are not rejected; getFeatureSet returns the earliest one
		/// added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public void addFeatureSet(TSFeatureSet featureSet)
		{
			featureSets.add(featureSet);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public void addInvalidatedLicense(string str)
		{
			// A linear scan keeps each ID at most once while preserving insertion order.
			if (!invalidatedLicenseIDs.contains(str))
			{
				invalidatedLicenseIDs.add(str);
			}
		}

		public long getLastSavedTime()
		{
			return lastSavedTime;
		}

		/// <summary>
		/// Returns the live list itself, so changes a caller makes alter this license without
		/// taking its lock.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public java.util.List getRestrictions()
		{
			return restrictions;
		}

		public bool isAutoRegistrationAllowed()
		{
			return autoRegistrationAllowed;
		}

		public bool isInvalidated()
		{
			return invalidated;
		}

		public void setAutoRegistrationAllowed(bool value)
		{
			int flag = value ? 1 : 0;
			autoRegistrationAllowed = flag != 0;
		}

		public void setCreationTime(long time)
		{
			creationTime = time;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void setID(string str)
		{
			// Null is stored as the empty string, so getID never returns null.
			if (str == null)
			{
				id = "";
			}
			else
			{
				id = str;
			}
		}

		public void setInvalidated(bool value)
		{
			int flag = value ? 1 : 0;
			invalidated = flag != 0;
		}

		public void setLastSavedTime(long time)
		{
			// Keeps the largest value ever passed: after setLastSavedTime(500), a later call with
			// 300 leaves 500.
			if (lastSavedTime < time)
			{
				lastSavedTime = time;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void setLicenseName(string str)
		{
			licenseName = str;
		}

		public void setLicenseServerInstanceID(string str)
		{
			licenseServerInstanceID = str;
		}

		public void setMinimumServerVersion(string str)
		{
			minimumServerVersion = str;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void setNextUpdate(long time)
		{
			nextUpdate = time;
		}

		public void setOfflineGracePeriod(long period)
		{
			offlineGracePeriod = period;
		}

		public void setPerishPeriod(long period)
		{
			perishPeriod = period;
		}

		public void setProductName(string str)
		{
			productName = str;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void setSignature(string str)
		{
			signature = str;
		}

		public void setUpdatePeriod(long period)
		{
			updatePeriod = period;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public void addRestriction(com.soldetro.common.ILicenseChecker restriction)
		{
			restrictions.add(restriction);
		}

		/// <summary>
		/// Linear search for the first set whose ID value equals str; when nothing matches,
		/// including on an empty list, it throws TSLicenseRuntimeException instead of returning
		/// null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public TSFeatureSet getFeatureSet(string str)
		{
			java.util.Iterator iterator = featureSets.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSFeatureSet tSFeatureSet = (TSFeatureSet)iterator.next();
				if (java.lang.String.instancehelper_equals(tSFeatureSet.getID().getValue(), str))
				{
					return tSFeatureSet;
				}
			}
			throw new TSLicenseRuntimeException(new java.lang.StringBuilder().append("Unspecified featureSet: ").append(str).toString());
		}

		public long getCreationTime()
		{
			return creationTime;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public java.util.List getDefinitions()
		{
			return definitions;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public java.util.List getFeatureSets()
		{
			return featureSets;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public string getID()
		{
			return id;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public java.util.LinkedList getInvalidatedLicenseIDs()
		{
			return invalidatedLicenseIDs;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public string getLicenseName()
		{
			return licenseName;
		}

		public string getLicenseServerInstanceID()
		{
			return licenseServerInstanceID;
		}

		public string getMinimumServerVersion()
		{
			return minimumServerVersion;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public long getNextUpdate()
		{
			return nextUpdate;
		}

		public long getOfflineGracePeriod()
		{
			return offlineGracePeriod;
		}

		public long getPerishPeriod()
		{
			return perishPeriod;
		}

		public string getProductName()
		{
			return productName;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public string getSignature()
		{
			return signature;
		}

		public long getUpdatePeriod()
		{
			return updatePeriod;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public void addRestrictionDefinition(com.soldetro.common.ITextProvider definition)
		{
			definitions.add(definition);
		}

		/// <summary>
		/// Starts with empty collections, "None" as both the name and the signature, empty ID and
		/// product name, the license marked valid, and auto-registration allowed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicense()
		{
			minimumServerVersion = DEFAULT_MINIMUM_SERVER_VERSION;
			licenseName = "None";
			restrictions = new java.util.LinkedList();
			featureSets = new java.util.LinkedList();
			definitions = new java.util.LinkedList();
			invalidatedLicenseIDs = new java.util.LinkedList();
			signature = "None";
			id = "";
			productName = "";
			valid = true;
			optionalFeatureMap = new java.util.HashMap();
			autoRegistrationAllowed = true;
			lastSavedTime = 0L;
			setMinimumServerVersion(DEFAULT_MINIMUM_SERVER_VERSION);
		}

		public void setServerCopy(bool value)
		{
			int flag = value ? 1 : 0;
			serverCopy = flag != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public void copyViaXML(TSLicense source)
		{
			try
			{
				java.io.StringWriter stringWriter = new java.io.StringWriter();
				com.soldetro.common.LicenseXmlWriter writer = new com.soldetro.common.LicenseXmlWriter(stringWriter);
				writer.SetLicense(source);
				writer.WriteXml();
				// The source's server-copy flag is captured before the load and applied after it,
				// so the copy ends with the source's value whatever Load sets.
				int serverCopyFlag = source.isServerCopy() ? 1 : 0;
				com.soldetro.common.LicenseDocument document = new com.soldetro.common.LicenseDocument(new java.io.StringReader(stringWriter.toString()));
				document.SetLicense(this);
				document.Load();
				setServerCopy(serverCopyFlag != 0);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception mappedException = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedException == null)
				{
					throw;
				}
				java.lang.Throwable.instancehelper_printStackTrace(mappedException);
			}
		}

		public bool isServerCopy()
		{
			return serverCopy;
		}

		/// <summary>
		/// Sets the same field defaults as the no-argument constructor, then overwrites them with
		/// the source's state through copyViaXML.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicense(TSLicense source)
		{
			minimumServerVersion = DEFAULT_MINIMUM_SERVER_VERSION;
			licenseName = "None";
			restrictions = new java.util.LinkedList();
			featureSets = new java.util.LinkedList();
			definitions = new java.util.LinkedList();
			invalidatedLicenseIDs = new java.util.LinkedList();
			signature = "None";
			id = "";
			productName = "";
			valid = true;
			optionalFeatureMap = new java.util.HashMap();
			autoRegistrationAllowed = true;
			lastSavedTime = 0L;
			copyViaXML(source);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public void addRestriction(int index, com.soldetro.common.ILicenseChecker restriction)
		{
			restrictions.add(index, restriction);
		}

		/// <summary>
		/// Returns the same list as getDefinitions.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public java.util.List getRestrictionDefinitions()
		{
			return definitions;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void setInvalidatedLicenseIDs(java.util.LinkedList ids)
		{
			invalidatedLicenseIDs = ids;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void setValidity(bool value)
		{
			int flag = value ? 1 : 0;
			valid = flag != 0;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public bool isValid()
		{
			return valid;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public bool needsUpdate()
		{
			return java.lang.System.currentTimeMillis() >= nextUpdate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getIsAutoRegistrationAllowedString()
		{
			string result = "";
			if (isAutoRegistrationAllowed())
			{
				result = "checked=\"checked\"";
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getExpirationDate()
		{
			string result = "Never";
			java.util.Iterator iterator = restrictions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				com.soldetro.common.ILicenseChecker restriction = (com.soldetro.common.ILicenseChecker)iterator.next();
				if (restriction is com.soldetro.common.ExpirationRestriction)
				{
					com.soldetro.common.ITimestamped expiration = ((com.soldetro.common.ExpirationRestriction)restriction).GetExpiration();
					result = expiration.GetTimestamp().toString();
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getSimulataneousInstancePerUserText()
		{
			string result = "Unlimited";
			java.util.Iterator iterator = restrictions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				com.soldetro.common.ILicenseChecker restriction = (com.soldetro.common.ILicenseChecker)iterator.next();
				if (restriction is com.soldetro.common.SimultaneousInstancesRestriction)
				{
					result = new java.lang.StringBuilder().append("Limited To ").append(((com.soldetro.common.SimultaneousInstancesRestriction)restriction).GetMaxInstances()).toString();
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool hasInvalidCentralServerRestriction()
		{
			int found = 0;
			java.util.Iterator iterator = restrictions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				com.soldetro.common.ILicenseChecker restriction = (com.soldetro.common.ILicenseChecker)iterator.next();
				if (restriction is com.soldetro.common.InvalidCentralRestriction)
				{
					found = 1;
				}
			}
			return found != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool hasConcurrentUsageRestriction()
		{
			int found = 0;
			java.util.Iterator iterator = restrictions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				com.soldetro.common.ILicenseChecker restriction = (com.soldetro.common.ILicenseChecker)iterator.next();
				if (restriction is com.soldetro.common.ConcurrentUsageLicense)
				{
					found = 1;
				}
			}
			return found != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getConcurentUsageText()
		{
			string result = "Unlimited";
			java.util.Iterator iterator = restrictions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				com.soldetro.common.ILicenseChecker restriction = (com.soldetro.common.ILicenseChecker)iterator.next();
				if (restriction is com.soldetro.common.ConcurrentUsageLicense)
				{
					int maxUsers = ((com.soldetro.common.ConcurrentUsageLicense)restriction).GetMaxUsers();
					result = new java.lang.StringBuilder().append("Limited to ").append(maxUsers).append(" concurrent users").toString();
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string isUserNameLoginName()
		{
			string result = "No";
			java.util.Iterator iterator = restrictions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				com.soldetro.common.ILicenseChecker restriction = (com.soldetro.common.ILicenseChecker)iterator.next();
				if (restriction is com.soldetro.common.LoginNameLicenseCheck)
				{
					result = "Yes";
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isUserNameRestricted()
		{
			int found = 0;
			java.util.Iterator iterator = restrictions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				com.soldetro.common.ILicenseChecker restriction = (com.soldetro.common.ILicenseChecker)iterator.next();
				if (restriction is com.soldetro.common.NamedUserFeatureRestriction)
				{
					found = 1;
				}
			}
			return found != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isUnrestrictedUserNameRestricted()
		{
			int found = 0;
			java.util.Iterator iterator = restrictions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				com.soldetro.common.ILicenseChecker restriction = (com.soldetro.common.ILicenseChecker)iterator.next();
				if (restriction is com.soldetro.common.ConcurrentNamedUserLicense)
				{
					found = 1;
				}
			}
			return found != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isHostLocked()
		{
			int found = 0;
			java.util.Iterator iterator = restrictions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				com.soldetro.common.ILicenseChecker restriction = (com.soldetro.common.ILicenseChecker)iterator.next();
				if (restriction is com.soldetro.common.HostLockedRestriction)
				{
					found = 1;
				}
			}
			return found != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isUnrestrictedHostLocked()
		{
			int found = 0;
			java.util.Iterator iterator = restrictions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				com.soldetro.common.ILicenseChecker restriction = (com.soldetro.common.ILicenseChecker)iterator.next();
				if (restriction is com.soldetro.common.UnrestrictedHostRestriction)
				{
					found = 1;
				}
			}
			return found != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			string text = getID();
			text = new java.lang.StringBuilder().append(text).append(" creationTime: ").append(getCreationTime()).toString();
			text = new java.lang.StringBuilder().append(text).append(" isInvalidated: ").append(isInvalidated()).toString();
			text = new java.lang.StringBuilder().append(text).append(" name: ").append(getLicenseName()).toString();
			text = new java.lang.StringBuilder().append(text).append(" nextUpdate: ").append(getNextUpdate()).toString();
			text = new java.lang.StringBuilder().append(text).append(" isAutoRegistrationAllowed ").append(isAutoRegistrationAllowed()).toString();
			text = new java.lang.StringBuilder().append(text).append(" offlineGracePeriod ").append(getOfflineGracePeriod()).toString();
			text = new java.lang.StringBuilder().append(text).append(" perishPeriod ").append(getPerishPeriod()).toString();
			text = new java.lang.StringBuilder().append(text).append(" minimumServerVersion ").append(getMinimumServerVersion()).toString();
			// Last-saved time, update period and product name are added only when the minimum
			// server version is not exactly "1.0"; a null version also includes them, because
			// equals against null is false.
			if (!java.lang.String.instancehelper_equals("1.0", getMinimumServerVersion()))
			{
				text = new java.lang.StringBuilder().append(text).append(" lastSaved: ").append(getLastSavedTime()).toString();
				text = new java.lang.StringBuilder().append(text).append(" updatePeriod: ").append(getUpdatePeriod()).toString();
				text = new java.lang.StringBuilder().append(text).append(" productName: ").append(getProductName()).toString();
			}
			java.util.Iterator iterator = getRestrictions().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				com.soldetro.common.ILicenseChecker restriction = (com.soldetro.common.ILicenseChecker)iterator.next();
				text = new java.lang.StringBuilder().append(text).append(" ").append(restriction).toString();
			}
			iterator = getDefinitions().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				com.soldetro.common.ITextProvider definition = (com.soldetro.common.ITextProvider)iterator.next();
				text = new java.lang.StringBuilder().append(text).append(" ").append(definition).toString();
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compareTo(object obj)
		{
			int result = 0;
			if (obj is TSLicense)
			{
				TSLicense other = (TSLicense)obj;
				result = java.lang.String.instancehelper_compareTo(getLicenseName(), other.getLicenseName());
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string invalidate()
		{
			string str = new java.lang.StringBuilder().append(getID()).append("|").append(getLicenseServerInstanceID()).toString();
			string mac = TSLicenseMACGenerator.getMAC(str, "YOUR_MAC_KEY");
			setInvalidated(true);
			return new java.lang.StringBuilder().append(str).append("|").append(mac).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isExpired()
		{
			int expired = 0;
			java.util.Iterator iterator = restrictions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				com.soldetro.common.ILicenseChecker restriction = (com.soldetro.common.ILicenseChecker)iterator.next();
				if (restriction is com.soldetro.common.ExpirationRestriction)
				{
					com.soldetro.common.ExpirationRestriction expirationRestriction = (com.soldetro.common.ExpirationRestriction)restriction;
					expired = (expirationRestriction.GetExpiration().IsExpired() ? 1 : 0);
				}
			}
			return expired != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void registerOptionalFeature(string str, TSFeatureID featureId)
		{
			optionalFeatureMap.put(str, featureId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void addOptionalFeature(TSFeatureID featureId, string str)
		{
			getFeatureSet(str).addFeature(featureId);
		}

		public void setOptionalFeatureMap(java.util.Map map)
		{
			optionalFeatureMap = map;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getFormattedProductName()
		{
			return new java.lang.StringBuilder().append("<div style=\"text-align:center\">").append(productName).append("</div>").toString();
		}

		[HideFromJava]
		int System.IComparable.CompareTo(object other)
		{
			return this.compareTo(other);
		}
	}
}
