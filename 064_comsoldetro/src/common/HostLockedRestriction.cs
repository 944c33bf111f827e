/*
 * Enforces a per-host license rule: each host ID is bound to one feature set, and a feature is
 * granted only if that set contains it. Two maps hold the shared state. featureSets indexes
 * registered feature sets by ID, and hostFeatureSets records which set each host holds.
 * AllocateHostSlot and TryAssignSlot fill both maps through the feature set's own slot allocation,
 * and ReleaseSlot drops a host's binding once its slot is freed. CheckLicense reads the maps to
 * accept a request or reject it with a localized message.
 */
using System;
using com.soldetro.graph;
using com.soldetro.licensing;
using com.soldetro.licensing.util;
using com.soldetro.util;
using java.lang;
using java.util;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	[SourceFile(null)]
	[Implements(new string[] { "com.soldetro.common.ILicenseChecker" })]
	public sealed class HostLockedRestriction : ILicenseChecker
	{
		// Maps a host ID to the feature set it holds; put replaces an earlier binding, so a host
		// holds at most one set.
		private Map hostFeatureSets;

		// Maps a feature-set ID to the set; ReleaseSlot looks sets up here, so a set must be
		// registered before its slots are released.
		private HashMap featureSets;

		public const string FeatureSetDeniedErrorKey = "TSHostLockedFeatureRestriction_FEATURE_SET_DENIED_ERROR";

		public const string FeatureSetDoesNotExistErrorKey = "TSHostLockedFeatureRestriction_FEATURE_SET_DOES_NOT_EXIST_ERROR";

		public const string HostLockedFeatureNotAvailableErrorKey = "TSHostLockedFeatureRestriction_FEATURE_NOT_AVAILABLE_ERROR";

		public const string HostLockedBaseFeatureNotAvailableErrorKey = "TSHostLockedFeatureRestriction_BASE_FEATURE_NOT_AVAILABLE_ERROR";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HostLockedRestriction()
		{
			HashMap hashMap = new HashMap();
			hostFeatureSets = hashMap;
			HashMap hashMap2 = new HashMap();
			featureSets = hashMap2;
		}

		// Restores slot i of a set for a host, passing l1 and l2 through to the slot allocation.
		// If another host occupies the slot, the allocation uses now plus 60000 ms and a fixed
		// second value instead of l1 and l2.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AllocateHostSlot(TSHostID tshid, TSFeatureSet tsfs, int i, long l1, long l2)
		{
			featureSets.put((object)tsfs.getID(), (object)tsfs);
			TSHostSlot tSHostSlot = (TSHostSlot)tsfs.getHostSlots().get(i);
			int num;
			if (tSHostSlot != null)
			{
				// A missing slot is treated like a free one, so only a slot occupied by another
				// host takes the first branch.
				num = (tSHostSlot.isFree() ? 1 : 0);
			}
			else
			{
				num = 1;
			}
			if (num == 0 && !tSHostSlot.getHost().Equals((object)tshid))
			{
				tsfs.allocateSlotForHost(tshid, i, java.lang.System.currentTimeMillis() + 60000L, -9223372036854775807L);
			}
			else
			{
				tsfs.allocateSlotForHost(tshid, i, l1, l2);
				long num2 = java.lang.System.currentTimeMillis();
				// The host is bound only if the current time is already past l1; with l1 a minute
				// ahead, the slot is allocated but CheckLicense cannot yet find the host.
				if (num2 > l1)
				{
					hostFeatureSets.put((object)tshid, (object)tsfs);
				}
			}
		}

		public HashMap FeatureSetMap()
		{
			return featureSets;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSFeatureSet GetFeatureSet(TSHostID tshid)
		{
			return (TSFeatureSet)hostFeatureSets.get((object)tshid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List GetHostIds()
		{
			return new LinkedList(hostFeatureSets.keySet());
		}

		// A request with no feature passes. A host bound to a set other than the requested one
		// fails with a denied message naming the host's set, or with a does-not-exist message if
		// the requested set is unregistered. Otherwise the feature must be listed in the host's
		// set or equal the set's ID. The server and flag arguments are not read.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicenseCheckResult CheckLicense(TSLicenseCheckData tslcd, TSLicenseServer tsls, bool b)
		{
			TSLicenseCheckResult tSLicenseCheckResult = new TSLicenseCheckResult();
			TSFeatureID feature = tslcd.getFeature();
			TSFeatureSetID featureSet = tslcd.getFeatureSet();
			if (feature == null)
			{
				tSLicenseCheckResult.setValid(true);
				return tSLicenseCheckResult;
			}
			TSFeatureSet tSFeatureSet = (TSFeatureSet)hostFeatureSets.get((object)tslcd.getHost());
			TSFeatureSet tSFeatureSet2 = (TSFeatureSet)featureSets.get((object)featureSet);
			if (tSFeatureSet != null && tSFeatureSet != tSFeatureSet2)
			{
				if (tSFeatureSet2 != null)
				{
					if (tSFeatureSet != tSFeatureSet2)
					{
						string systemLicensingStringSafely = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSHostLockedFeatureRestriction_FEATURE_SET_DENIED_ERROR");
						systemLicensingStringSafely = TSLicensingUtils.replace(systemLicensingStringSafely, "%TargetFeatureSetNamePlaceHolder%", tSFeatureSet.getID().getValue());
						tSLicenseCheckResult.setMessage(systemLicensingStringSafely);
						tSLicenseCheckResult.setValid(false);
						return tSLicenseCheckResult;
					}
				}
				else
				{
					string systemLicensingStringSafely2 = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSHostLockedFeatureRestriction_FEATURE_SET_DOES_NOT_EXIST_ERROR");
					systemLicensingStringSafely2 = TSLicensingUtils.replace(systemLicensingStringSafely2, "%TargetFeatureSetNamePlaceHolder%", featureSet.getValue());
					tSLicenseCheckResult.setMessage(systemLicensingStringSafely2);
					tSLicenseCheckResult.setValid(false);
					return tSLicenseCheckResult;
				}
			}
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
			string systemLicensingStringSafely3;
			// Names containing "BASE" get the base-feature message with no name substitution;
			// "CORE_BASE" gets it, while "EXPORT" gets the generic message with its name filled
			// in.
			if (text.Contains(text2))
			{
				systemLicensingStringSafely3 = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSHostLockedFeatureRestriction_BASE_FEATURE_NOT_AVAILABLE_ERROR");
			}
			else
			{
				systemLicensingStringSafely3 = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSHostLockedFeatureRestriction_FEATURE_NOT_AVAILABLE_ERROR");
				systemLicensingStringSafely3 = TSLicensingUtils.replace(systemLicensingStringSafely3, "%TargetFeatureNamePlaceHolder%", tslcd.getFeature().getValue());
			}
			tSLicenseCheckResult.setValid(false);
			tSLicenseCheckResult.setMessage(systemLicensingStringSafely3);
			return tSLicenseCheckResult;
		}

		// Largest long value, so this checker reports no expiry.
		public long GetLicenseTime()
		{
			return 9223372036854775807L;
		}

		// Asks the set for a new slot only if the host holds none, with b passed on as the
		// allocation flag. A failed allocation returns false and leaves both maps unchanged.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryAssignSlot(TSHostID tshid, TSFeatureSet tsfs, bool b)
		{
			int num = b ? 1 : 0;
			TSHostSlot slot = tsfs.getSlot(tshid);
			if (slot == null && !tsfs.allocateSlotForHost(tshid, num != 0))
			{
				return false;
			}
			hostFeatureSets.put((object)tshid, (object)tsfs);
			featureSets.put((object)tsfs.getID(), (object)tsfs);
			return true;
		}

		// Frees the slot on the registered instance found by ID, not on the argument, and unbinds
		// the host only if deallocation succeeds.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReleaseSlot(TSHostID tshid, TSFeatureSet tsfs)
		{
			TSFeatureSet tSFeatureSet = (TSFeatureSet)featureSets.get((object)tsfs.getID());
			if (tSFeatureSet.deallocateSlot(tshid))
			{
				hostFeatureSets.remove((object)tshid);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ClearAll()
		{
			hostFeatureSets.clear();
			featureSets.clear();
		}

		// Compares set IDs rather than instances, so a different object with an equal ID still
		// matches.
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
				TSHostID tSHostID = (TSHostID)enumerator.next();
				if (((TSStringID)GetFeatureSet(tSHostID).getID()).equals(tsfs.getID()))
				{
					((List)linkedList).add((object)tSHostID);
				}
			}
			return linkedList;
		}

		// Produces one "slot-set" string for each slot of each registered set; sets with a null
		// slot list add nothing.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override System.String ToString()
		{
			LinkedList linkedList = new LinkedList();
			Iterator enumerator = featureSets.keySet().iterator();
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
			return linkedList.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterFeatureSet(TSFeatureSet tsfs)
		{
			featureSets.put((object)tsfs.getID(), (object)tsfs);
		}

		public System.String GetLicenseName()
		{
			return "hostids";
		}
	}
}
