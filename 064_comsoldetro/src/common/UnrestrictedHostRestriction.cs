/*
 * Applies the host-slot license rule to one shared unrestricted host ID. Like the host-locked
 * checker, it keeps two ordered tables, feature sets by ID and the set bound to each host, filled
 * through slot allocation. CheckLicense ignores the requesting host and checks the feature only
 * against the set bound to the shared ID.
 */
using System;
using com.soldetro.licensing;
using com.soldetro.licensing.util;
using java.lang;
using java.util;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	[SourceFile(null)]
	[Implements(new string[] { "com.soldetro.common.ILicenseChecker" })]
	public sealed class UnrestrictedHostRestriction : ILicenseChecker
	{
		// Shared key that CheckLicense looks up, so a set must be bound to this ID, or to one
		// equal to it, before any feature check can pass.
		public static TSUnrestrictedHostID UnrestrictedHostId = new TSUnrestrictedHostID();

		private TSOrderedHashtable hostFeatureSets;

		private TSOrderedHashtable featureSets;

		public const string FeatureNotAvailableErrorKey = "TSUnrestrictedHostFeatureRestriction_FEATURE_NOT_AVAILABLE_ERROR";

		public const string BaseFeatureNotAvailableErrorKey = "TSUnrestrictedHostFeatureRestriction_BASE_FEATURE_NOT_AVAILABLE_ERROR";

		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UnrestrictedHostRestriction()
		{
			TSOrderedHashtable tSOrderedHashtable = new TSOrderedHashtable();
			hostFeatureSets = tSOrderedHashtable;
			TSOrderedHashtable tSOrderedHashtable2 = new TSOrderedHashtable();
			featureSets = tSOrderedHashtable2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AllocateHostSlot(TSUnrestrictedHostID tsuhid, TSFeatureSet tsfs, int i, long l1, long l2)
		{
			featureSets.put(tsfs.getID(), tsfs);
			// Re-initializes the set's host slot array to one entry before slot i is read.
			tsfs.initHostSlotArray(1);
			TSHostSlot tSHostSlot = (TSHostSlot)tsfs.getHostSlots().get(i);
			if (tSHostSlot != null && (!tSHostSlot.isFree() && !tSHostSlot.getHost().Equals((object)tsuhid)))
			{
				// The hold time for a slot taken by another host comes from
				// TSHostSlot.getTimeOutPeriod, not a fixed minute.
				tsfs.allocateSlotForHost(tsuhid, i, java.lang.System.currentTimeMillis() + TSHostSlot.getTimeOutPeriod(), -9223372036854775807L);
			}
			else
			{
				tsfs.allocateSlotForHost(tsuhid, i, l1, l2);
				long num = java.lang.System.currentTimeMillis();
				// Binds the host only once the current time is past l1, so a future l1 allocates
				// the slot without making it visible to CheckLicense.
				if (num > l1)
				{
					hostFeatureSets.put(tsuhid, tsfs);
				}
			}
		}

		public Map FeatureSetMap()
		{
			return featureSets;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSFeatureSet GetFeatureSet(TSUnrestrictedHostID tsuhid)
		{
			return (TSFeatureSet)hostFeatureSets.get(tsuhid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List GetHostIds()
		{
			return new LinkedList(hostFeatureSets.keySet());
		}

		// A null feature passes. Otherwise the feature must be listed in the set bound to the
		// shared ID or equal that set's ID. The requested feature set, server and flag are not
		// read.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicenseCheckResult CheckLicense(TSLicenseCheckData tslcd, TSLicenseServer tsls, bool b)
		{
			TSLicenseCheckResult tSLicenseCheckResult = new TSLicenseCheckResult();
			TSFeatureID feature = tslcd.getFeature();
			if (feature == null)
			{
				tSLicenseCheckResult.setValid(true);
				return tSLicenseCheckResult;
			}
			TSFeatureSet tSFeatureSet = (TSFeatureSet)hostFeatureSets.get(UnrestrictedHostId);
			Iterator enumerator = tSFeatureSet.getFeatures().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSFeatureID tSFeatureID = (TSFeatureID)enumerator.next();
				if (((TSStringID)tSFeatureID).equals(tslcd.getFeature()) || ((TSStringID)tSFeatureSet.getID()).equals(feature))
				{
					tSLicenseCheckResult.setValid(true);
					return tSLicenseCheckResult;
				}
			}
			System.String text = tslcd.getFeature().getValue();
			System.String text2 = "BASE";
			string text3;
			// Feature names containing "BASE" get the base-feature message without name
			// substitution; other names are inserted into the generic message.
			if (text.Contains(text2))
			{
				text3 = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSUnrestrictedHostFeatureRestriction_BASE_FEATURE_NOT_AVAILABLE_ERROR");
			}
			else
			{
				text3 = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSUnrestrictedHostFeatureRestriction_FEATURE_NOT_AVAILABLE_ERROR");
				text3 = TSLicensingUtils.replace(text3, "%TargetFeatureNamePlaceHolder%", tslcd.getFeature().getValue());
			}
			tSLicenseCheckResult.setValid(false);
			tSLicenseCheckResult.setMessage(text3);
			return tSLicenseCheckResult;
		}

		// Largest long value, so no expiry is reported.
		public long GetLicenseTime()
		{
			return 9223372036854775807L;
		}

		// Requests a new slot only if the host has none; a failed allocation returns false and
		// leaves both tables unchanged.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryAssignSlot(TSUnrestrictedHostID tsuhid, TSFeatureSet tsfs, bool b)
		{
			int num = b ? 1 : 0;
			TSHostSlot slot = tsfs.getSlot(tsuhid);
			if (slot == null && !tsfs.allocateSlotForHost(tsuhid, num != 0))
			{
				return false;
			}
			hostFeatureSets.put(tsuhid, tsfs);
			featureSets.put(tsfs.getID(), tsfs);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReleaseSlot(TSUnrestrictedHostID tsuhid, TSFeatureSet tsfs)
		{
			TSFeatureSet tSFeatureSet = (TSFeatureSet)featureSets.get(tsfs.getID());
			if (tSFeatureSet.deallocateSlot(tsuhid))
			{
				hostFeatureSets.remove(tsuhid);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ClearAll()
		{
			hostFeatureSets.clear();
			featureSets.clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List GetHostsForFeatureSet(TSFeatureSet tsfs)
		{
			List list = GetHostIds();
			LinkedList linkedList = new LinkedList();
			Iterator enumerator = list.iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSUnrestrictedHostID tSUnrestrictedHostID = (TSUnrestrictedHostID)enumerator.next();
				// Matches by set ID, not by instance.
				if (((TSStringID)GetFeatureSet(tSUnrestrictedHostID).getID()).equals(tsfs.getID()))
				{
					((List)linkedList).add((object)tSUnrestrictedHostID);
				}
			}
			return linkedList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override System.String ToString()
		{
			LinkedList linkedList = new LinkedList();
			Iterator enumerator = featureSets.keyIterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}
				TSFeatureSet tSFeatureSet = (TSFeatureSet)featureSets.get(enumerator.next());
				List hostSlots = tSFeatureSet.getHostSlots();
				if (hostSlots != null)
				{
					Iterator enumerator2 = hostSlots.iterator();
					while (true)
					{
						if (!enumerator2.hasNext())
						{
							break;
						}
						TSHostSlot tSHostSlot = (TSHostSlot)enumerator2.next();
						((List)linkedList).add((object)new StringBuilder().append((object)tSHostSlot).append("-").append((object)tSFeatureSet).toString());
					}
				}
			}
			// The prefix tells this checker's slot listing apart from the host-locked one.
			return new StringBuilder().append("unrestricted->").append(linkedList.ToString()).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterFeatureSet(TSFeatureSet tsfs)
		{
			featureSets.put(tsfs.getID(), tsfs);
		}

		public System.String GetLicenseName()
		{
			return "unrestrictedHostIDs";
		}

		static UnrestrictedHostRestriction()
		{
		}
	}
}
