/*
 * Keeps two ordered maps: one from user ID to the feature set that user holds, and one from
 * feature-set ID to feature set. The allocate methods reserve a user slot in a feature set and
 * then record the set in those maps. deallocateFeatureAndUser frees the slot and drops the user
 * entry. CheckLicense looks only at the feature set stored under the shared static
 * unrestrictedUser key. It accepts a request whose feature is in that set or equals the set's own
 * ID, and otherwise returns a result carrying a localized message.
 */
using java.util;
using com.soldetro.licensing;
using com.soldetro.licensing.util;

namespace com.soldetro.common
{
	public sealed class ConcurrentNamedUserLicense : java.lang.Object, ILicenseChecker
	{
		/// <summary>
		/// Created once in the static constructor and shared by every instance; it is the only key
		/// CheckLicense reads from userFeatureSets.
		/// </summary>
		public static TSUnrestrictedUserID unrestrictedUser;

		/// <summary>
		/// User ID to feature set; an entry is added only after a slot has been allocated, or once
		/// its start time has passed.
		/// </summary>
		private TSOrderedHashtable userFeatureSets;

		private TSOrderedHashtable featureSets;

		public const string MSG_FEATURE_NOT_AVAILABLE_ERROR = "TSUnrestrictedUserFeatureRestriction_FEATURE_NOT_AVAILABLE_ERROR";

		public const string MSG_BASE_FEATURE_NOT_AVAILABLE_ERROR = "TSUnrestrictedUserFeatureRestriction_BASE_FEATURE_NOT_AVAILABLE_ERROR";

		public TSFeatureSet getFeatureSet(TSUnrestrictedUserID tsuuid)
		{
			return (TSFeatureSet)userFeatureSets.get(tsuuid);
		}

		public List getUserIDList()
		{
			return new LinkedList(userFeatureSets.keySet());
		}

		public ConcurrentNamedUserLicense()
		{
			userFeatureSets = new TSOrderedHashtable();
			featureSets = new TSOrderedHashtable();
		}

		public TSLicenseCheckResult CheckLicense(TSLicenseCheckData tslcd, TSLicenseServer tsls, bool b)
		{
			TSLicenseCheckResult result = new TSLicenseCheckResult();
			TSFeatureID feature = tslcd.getFeature();
			// A request that names no feature passes without any map lookup.
			if (feature == null)
			{
				result.setValid(true);
				return result;
			}
			// The requesting user plays no part here; only the unrestricted user's set is
			// consulted.
			TSFeatureSet tSFeatureSet = (TSFeatureSet)userFeatureSets.get(unrestrictedUser);
			Iterator iterator = tSFeatureSet.getFeatures().iterator();
			while (iterator.hasNext())
			{
				TSFeatureID tSFeatureID = (TSFeatureID)iterator.next();
				// A match on either a member feature or the set's own ID is enough.
				if (((TSStringID)tSFeatureID).equals(tslcd.getFeature()) || ((TSStringID)tSFeatureSet.getID()).equals(feature))
				{
					result.setValid(true);
					return result;
				}
			}
			string featureValue = tslcd.getFeature().getValue();
			string text;
			// Values containing BASE get the base message as is; all other values get their own
			// name put in place of %TargetFeatureNamePlaceHolder%.
			if (featureValue.Contains("BASE"))
			{
				text = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSUnrestrictedUserFeatureRestriction_BASE_FEATURE_NOT_AVAILABLE_ERROR");
			}
			else
			{
				text = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSUnrestrictedUserFeatureRestriction_FEATURE_NOT_AVAILABLE_ERROR");
				text = TSLicensingUtils.replace(text, "%TargetFeatureNamePlaceHolder%", tslcd.getFeature().getValue());
			}
			// setValid is never called on this path; only the message is set.
			result.setMessage(text);
			return result;
		}

		public long GetLicenseTime()
		{
			return long.MaxValue;
		}

		public bool allocateFeatureAndUser(TSUnrestrictedUserID tsuuid, TSFeatureSet tsfs, bool b)
		{
			int num = (b ? 1 : 0);
			// A slot the user already holds is reused; if a new slot cannot be allocated, both
			// maps stay unchanged.
			if (tsfs.getSlot(tsuuid) == null && !tsfs.allocateSlotForUser(tsuuid, num != 0))
			{
				return false;
			}
			userFeatureSets.put(tsuuid, tsfs);
			featureSets.put(tsfs.getID(), tsfs);
			return true;
		}

		public void allocateFeatureAndUser(TSUnrestrictedUserID tsuuid, TSFeatureSet tsfs, int i, long startTime, long endTime)
		{
			featureSets.put(tsfs.getID(), tsfs);
			tsfs.initUserSlotArray(1);
			TSUserSlot tSUserSlot = (TSUserSlot)tsfs.getUserSlots().get(i);
			// When slot i belongs to another user, this user gets a slot starting at now plus the
			// timeout period, and is not recorded in userFeatureSets.
			if (tSUserSlot != null && !tSUserSlot.isFree() && !java.lang.Object.instancehelper_equals(tSUserSlot.getUser(), tsuuid))
			{
				tsfs.allocateSlotForUser(tsuuid, i, java.lang.System.currentTimeMillis() + TSUserSlot.getTimeOutPeriod(), -9223372036854775807L);
				return;
			}
			tsfs.allocateSlotForUser(tsuuid, i, startTime, endTime);
			long num = java.lang.System.currentTimeMillis();
			// A start time still in the future registers only the feature set, not the user.
			if (num <= startTime)
			{
				return;
			}
			userFeatureSets.put(tsuuid, tsfs);
		}

		public void deallocateFeatureAndUser(TSUnrestrictedUserID tsuuid, TSFeatureSet tsfs)
		{
			TSFeatureSet tSFeatureSet = (TSFeatureSet)featureSets.get(tsfs.getID());
			// The user entry is removed only when the slot was actually freed.
			if (tSFeatureSet.deallocateSlot(tsuuid))
			{
				userFeatureSets.remove(tsuuid);
			}
		}

		public void clear()
		{
			userFeatureSets.clear();
			featureSets.clear();
		}

		public List getAllUsersFor(TSFeatureSet tsfs)
		{
			List userIDList = getUserIDList();
			LinkedList linkedList = new LinkedList();
			Iterator iterator = userIDList.iterator();
			while (iterator.hasNext())
			{
				TSUnrestrictedUserID tSUnrestrictedUserID = (TSUnrestrictedUserID)iterator.next();
				// The users are matched by feature-set ID, not by object identity.
				if (((TSStringID)getFeatureSet(tSUnrestrictedUserID).getID()).equals(tsfs.getID()))
				{
					((List)linkedList).add(tSUnrestrictedUserID);
				}
			}
			return linkedList;
		}

		public override string toString()
		{
			LinkedList linkedList = new LinkedList();
			Iterator iterator = featureSets.keyIterator();
			while (iterator.hasNext())
			{
				TSFeatureSet tSFeatureSet = (TSFeatureSet)featureSets.get(iterator.next());
				List userSlots = tSFeatureSet.getUserSlots();
				if (userSlots != null)
				{
					Iterator iterator2 = userSlots.iterator();
					while (iterator2.hasNext())
					{
						TSUserSlot tSUserSlot = (TSUserSlot)iterator2.next();
						((List)linkedList).add(new java.lang.StringBuilder().append((object)tSUserSlot).append("-").append((object)tSFeatureSet).toString());
					}
				}
			}
			// Produces "unrestricted->[slot-set, ...]" with one entry for each slot in each known
			// set.
			return new java.lang.StringBuilder().append("unrestricted->").append(linkedList.toString()).toString();
		}

		public Map getAllocatedFeatureset()
		{
			// Returns the live map, so changes made by callers change this license's state.
			return featureSets;
		}

		public void addFeatureSet(TSFeatureSet tsfs)
		{
			featureSets.put(tsfs.getID(), tsfs);
		}

		public string GetLicenseName()
		{
			return "unrestrictedNamedUsers";
		}

		static ConcurrentNamedUserLicense()
		{
			unrestrictedUser = new TSUnrestrictedUserID();
		}
	}
}
