/*
 * Tracks which named user holds a slot in which feature set, and answers license checks from that
 * state. One ordered table maps user ID to assigned feature set and is filled by
 * TryAssignFeatureSet and AllocateSlot. Another maps feature-set ID to feature set and is filled
 * by registration and both allocation methods. CheckLicense first rejects recently released users
 * on a central server, then compares the user's set with the requested one, and finally searches
 * the user's set for the feature. TSOrderedHashtable, the table type used, pairs a Hashtable with
 * a list of keys in first-insertion order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.runtime;

namespace com.soldetro.common
{
	
	public sealed class NamedUserFeatureRestriction : java.lang.Object, ILicenseChecker
	{
		
		/// <summary>
		/// Maps user ID to the feature set the user was placed in; only users found here can pass
		/// the feature search in CheckLicense.
		/// </summary>
		private com.soldetro.licensing.util.TSOrderedHashtable userFeatureSets;
		
		/// <summary>
		/// Maps feature-set ID to feature set; ReleaseSlot and CheckLicense look sets up here by
		/// ID, so a set must be registered before it can be released or requested.
		/// </summary>
		private com.soldetro.licensing.util.TSOrderedHashtable featureSets;
		
		/// <summary>
		/// Static, so shared by every instance; ReleaseSlot keeps at most the ten most recently
		/// released users here, and Clear leaves it untouched.
		/// </summary>
		private static java.util.LinkedList deletedUsers;
		
		public const string FeatureSetDeniedErrorKey = "TSNamedUserFeatureRestriction_FEATURE_SET_DENIED_ERROR";
		
		public const string FeatureSetNotFoundErrorKey = "TSNamedUserFeatureRestriction_FEATURE_SET_DOES_NOT_EXIST_ERROR";
		
		public const string FeatureNotAvailableErrorKey = "TSNamedUserFeatureRestriction_FEATURE_NOT_AVAILABLE_ERROR";
		
		public const string BaseFeatureNotAvailableErrorKey = "TSNamedUserFeatureRestriction_BASE_FEATURE_NOT_AVAILABLE_ERROR";
		
		public const string UserDeletedErrorKey = "TSNamedUserFeatureRestriction_USER_HAS_BEEN_DELETED_ERROR";
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public com.soldetro.licensing.TSFeatureSet GetFeatureSet(com.soldetro.licensing.TSNamedUserID tsnuid)
		{
			return (com.soldetro.licensing.TSFeatureSet) userFeatureSets.get(tsnuid);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.List GetUsers()
		{
			// Copies the keys into a new list, so changing it does not affect the table; the order
			// is that of the inner Hashtable's key set, not assignment order.
			return new java.util.LinkedList(userFeatureSets.keySet());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NamedUserFeatureRestriction()
		{
			userFeatureSets = new com.soldetro.licensing.util.TSOrderedHashtable();
			featureSets = new com.soldetro.licensing.util.TSOrderedHashtable();
		}
		
		/// <summary>
		/// Checks run in this order, each returning at once: released user, no feature, feature-set
		/// mismatch, feature found in the user's set, otherwise not available. The method is
		/// synchronized on this instance, as is ReleaseSlot.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public com.soldetro.licensing.TSLicenseCheckResult CheckLicense(com.soldetro.licensing.TSLicenseCheckData tslcd, com.soldetro.licensing.TSLicenseServer tsls, bool isUserProfileBasedAllocation)
		{
			com.soldetro.licensing.TSLicenseCheckResult tsLicenseCheckResult = new com.soldetro.licensing.TSLicenseCheckResult();
			com.soldetro.licensing.TSFeatureID feature = tslcd.getFeature();
			com.soldetro.licensing.TSFeatureSetID featureSet = tslcd.getFeatureSet();
			if (tsls.isCentralServer())
			{
				com.soldetro.licensing.TSNamedUserID user = tslcd.getUser();
				// Only on a central server: a user in the released list who has not been assigned
				// again is refused, while a user reassigned after release passes this check.
				if (deletedUsers.contains(user) && !userFeatureSets.containsKey(user))
				{
					string text = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSNamedUserFeatureRestriction_USER_HAS_BEEN_DELETED_ERROR");
					text = com.soldetro.licensing.util.TSLicensingUtils.replace(text, "%UserNamePlaceHolder%", new java.lang.StringBuilder().append("").append(user.getValue()).toString());
					tsLicenseCheckResult.setValid(false);
					tsLicenseCheckResult.setMessage(text);
					return tsLicenseCheckResult;
				}
			}
			// A check that names no feature succeeds without consulting any feature set.
			if (ReferenceEquals(feature, null))
			{
				tsLicenseCheckResult.setValid(true);
				return tsLicenseCheckResult;
			}
			com.soldetro.licensing.TSFeatureSet tSFeatureSet = (com.soldetro.licensing.TSFeatureSet) userFeatureSets.get(tslcd.getUser());
			com.soldetro.licensing.TSFeatureSet tSFeatureSet2 = (com.soldetro.licensing.TSFeatureSet) featureSets.get(featureSet);
			string text2;
			// Applies only when the user has a set and it is not the very object registered under
			// the requested ID; a user with no set skips ahead to the not-available message.
			// Example: the user holds set A and the request names registered set B, so the denial
			// names A.
			if (tSFeatureSet != null && !ReferenceEquals(tSFeatureSet, tSFeatureSet2))
			{
				if (tSFeatureSet2 != null)
				{
					if (!ReferenceEquals(tSFeatureSet, tSFeatureSet2))
					{
						text2 = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSNamedUserFeatureRestriction_FEATURE_SET_DENIED_ERROR");
						text2 = com.soldetro.licensing.util.TSLicensingUtils.replace(text2, "%TargetFeatureSetNamePlaceHolder%", tSFeatureSet.getID().getValue());
						tsLicenseCheckResult.setMessage(text2);
						tsLicenseCheckResult.setValid(false);
						return tsLicenseCheckResult;
					}
				}
				else
				{
					// The requested ID is not registered at all, so the message names that ID
					// rather than the user's set.
					text2 = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSNamedUserFeatureRestriction_FEATURE_SET_DOES_NOT_EXIST_ERROR");
					text2 = com.soldetro.licensing.util.TSLicensingUtils.replace(text2, "%TargetFeatureSetNamePlaceHolder%", featureSet.getValue());
					tsLicenseCheckResult.setMessage(text2);
					tsLicenseCheckResult.setValid(false);
					return tsLicenseCheckResult;
				}
			}
			// The scan returns valid at the first match; an empty feature list falls through to
			// the refusal below.
			if (tSFeatureSet != null)
			{
				java.util.Iterator iterator = tSFeatureSet.getFeatures().iterator();
				while (iterator.hasNext())
				{
					com.soldetro.licensing.TSFeatureID tSFeatureID = (com.soldetro.licensing.TSFeatureID) iterator.next();
					if (tSFeatureID.equals(tslcd.getFeature()) || tSFeatureSet.getID().equals(feature))
					{
						tsLicenseCheckResult.setValid(true);
						return tsLicenseCheckResult;
					}
				}
			}
			string value = tslcd.getFeature().getValue();
			string text3 = "BASE";
			// Feature names containing BASE get a message with no feature-name placeholder filled
			// in; other names are substituted into their message.
			if (value.Contains(text3))
			{
				text2 = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSNamedUserFeatureRestriction_BASE_FEATURE_NOT_AVAILABLE_ERROR");
			}
			else
			{
				text2 = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSNamedUserFeatureRestriction_FEATURE_NOT_AVAILABLE_ERROR");
				text2 = com.soldetro.licensing.util.TSLicensingUtils.replace(text2, "%TargetFeatureNamePlaceHolder%", tslcd.getFeature().getValue());
			}
			tsLicenseCheckResult.setValid(false);
			tsLicenseCheckResult.setMessage(text2);
			return tsLicenseCheckResult;
		}
		
		public long GetLicenseTime()
		{
			return long.MaxValue;
		}
		
		/// <summary>
		/// If the user already has a slot in the set, no new slot is requested; otherwise
		/// allocateSlotForUser must succeed. The user and set are recorded only on success, so a
		/// false result leaves both tables unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryAssignFeatureSet(com.soldetro.licensing.TSNamedUserID tsnuid, com.soldetro.licensing.TSFeatureSet tsfs, bool isUserProfileBasedAllocation)
		{
			int num = isUserProfileBasedAllocation ? 1 : 0;
			com.soldetro.licensing.util.TSUserSlot slot = tsfs.getSlot(tsnuid);
			if (slot == null && !tsfs.allocateSlotForUser(tsnuid, num != 0))
			{
				return false;
			}
			userFeatureSets.put(tsnuid, tsfs);
			featureSets.put(tsfs.getID(), tsfs);
			return true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AllocateSlot(com.soldetro.licensing.TSNamedUserID tsnuid, com.soldetro.licensing.TSFeatureSet tsfs, int index, long initialAllocationTime, long expirationTime)
		{
			// Registers the set unconditionally, then works on the slot at index in the set's slot
			// list.
			featureSets.put(tsfs.getID(), tsfs);
			com.soldetro.licensing.util.TSUserSlot tSUserSlot = (com.soldetro.licensing.util.TSUserSlot) tsfs.getUserSlots().get(index);
			// When the slot is held by a different user, it is allocated to tsnuid with a time of
			// now plus the slot timeout and a fixed expiration value, and the method returns
			// without mapping the user.
			if (tSUserSlot != null && !tSUserSlot.isFree() && !java.lang.Object.instancehelper_equals(tSUserSlot.getUser(), tsnuid))
			{
				tsfs.allocateSlotForUser(tsnuid, index, java.lang.System.currentTimeMillis() + com.soldetro.licensing.util.TSUserSlot.getTimeOutPeriod(), -9223372036854775807L);
				return;
			}
			tsfs.allocateSlotForUser(tsnuid, index, initialAllocationTime, expirationTime);
			long now = java.lang.System.currentTimeMillis();
			// The user is mapped only once the initial allocation time has passed; if
			// initialAllocationTime is one minute ahead, the slot is filled but GetFeatureSet
			// still returns null for that user.
			if (now > initialAllocationTime)
			{
				userFeatureSets.put(tsnuid, tsfs);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public void ReleaseSlot(com.soldetro.licensing.TSNamedUserID tsnuid, com.soldetro.licensing.TSFeatureSet tsfs)
		{
			// The set is found by ID in the registered table rather than taken from tsfs, so the
			// registered instance is the one whose slot is freed.
			com.soldetro.licensing.TSFeatureSet tSFeatureSet = (com.soldetro.licensing.TSFeatureSet) featureSets.get(tsfs.getID());
			if (tSFeatureSet.deallocateSlot(tsnuid))
			{
				userFeatureSets.remove(tsnuid);
				deletedUsers.addLast(tsnuid);
				// Keeps a sliding window: adding an eleventh user drops the oldest, leaving ten.
				if (deletedUsers.size() > 10)
				{
					deletedUsers.removeFirst();
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Clear()
		{
			// Only the two tables are emptied; the shared released-user list keeps its entries, so
			// CheckLicense can still refuse those users afterwards.
			userFeatureSets.clear();
			featureSets.clear();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.List GetUsersForFeatureSet(com.soldetro.licensing.TSFeatureSet tsfs)
		{
			java.util.List list = GetUsers();
			java.util.LinkedList entryList = new java.util.LinkedList();
			java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.licensing.TSNamedUserID user = (com.soldetro.licensing.TSNamedUserID) iterator.next();
				// Compares by feature-set ID, not by object, so users mapped to another instance
				// with the same ID are included.
				if (GetFeatureSet(user).getID().equals(tsfs.getID()))
				{
					entryList.add(user);
				}
			}
			return entryList;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Builds one list with each registered set followed by its user slots, in the order
			// keyIterator yields the set IDs.
			java.util.LinkedList list = new java.util.LinkedList();
			java.util.Iterator iterator = featureSets.keyIterator();
			while (iterator.hasNext())
			{
				com.soldetro.licensing.TSFeatureSet tSFeatureSet = (com.soldetro.licensing.TSFeatureSet) featureSets.get(iterator.next());
				java.util.List userSlots = tSFeatureSet.getUserSlots();
				list.add(tSFeatureSet);
				if (userSlots != null)
				{
					java.util.Iterator slotIterator = userSlots.iterator();
					while (slotIterator.hasNext())
					{
						com.soldetro.licensing.util.TSUserSlot slot = (com.soldetro.licensing.util.TSUserSlot) slotIterator.next();
						list.add(slot);
					}
				}
			}
			return list.toString();
		}
		
		/// <summary>
		/// Returns the internal table itself, so changes made through it affect later checks.
		/// </summary>
		public java.util.Map GetFeatureSetMap()
		{
			return featureSets;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterFeatureSet(com.soldetro.licensing.TSFeatureSet tsfs)
		{
			featureSets.put(tsfs.getID(), tsfs);
		}
		
		public string GetLicenseName()
		{
			return "namedUsers";
		}
		
		static NamedUserFeatureRestriction()
		{
			deletedUsers = new java.util.LinkedList();
		}
	}
}

namespace com.soldetro.licensing.util
{
	
	/// <summary>
	/// Map that remembers the order in which keys were first put: hashtable holds the entries and
	/// orderedKeys holds the keys, and put, remove and clear update both together.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable", "java.util.Map" })]
	[Serializable]
	public class TSOrderedHashtable : java.lang.Object, java.util.Map, java.io.Serializable.__Interface, ISerializable
	{
		
		internal java.util.Hashtable hashtable;
		
		internal java.util.List orderedKeys;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSOrderedHashtable()
		{
			hashtable = new java.util.Hashtable();
			orderedKeys = new java.util.LinkedList();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void clear()
		{
			hashtable.clear();
			orderedKeys.clear();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsKey(object obj)
		{
			return hashtable.containsKey(obj);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object get(object obj)
		{
			return hashtable.get(obj);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.Iterator keyIterator()
		{
			return new TSOrderedHashtableKeyIterator(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.Set keySet()
		{
			return hashtable.keySet();
		}
		
		// A key already present keeps its original position and only its value is replaced;
		// putting a, then b, then a again leaves the order a, b.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object put(object obj1, object obj2)
		{
			if (!hashtable.containsKey(obj1))
			{
				orderedKeys.add(obj1);
			}
			return hashtable.put(obj1, obj2);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object remove(object obj)
		{
			if (hashtable.containsKey(obj))
			{
				orderedKeys.remove(obj);
				return hashtable.remove(obj);
			}
			return null;
		}
		
		// Copies the other table's key order and re-inserts each key with its value, giving a new
		// table that holds the same value objects.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSOrderedHashtable(TSOrderedHashtable tsoh)
		{
			orderedKeys = new java.util.LinkedList(tsoh.orderedKeys);
			hashtable = new java.util.Hashtable();
			java.util.Iterator iterator = orderedKeys.iterator();
			while (iterator.hasNext())
			{
				object value = iterator.next();
				hashtable.put(value, tsoh.hashtable.get(value));
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isEmpty()
		{
			return orderedKeys.isEmpty();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsValue(object obj)
		{
			return hashtable.contains(obj);
		}
		
		// Removes by position in insertion order: with keys a, b, c, index 1 removes b and returns
		// its value.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object remove(int index)
		{
			return hashtable.remove(orderedKeys.remove(index));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int size()
		{
			return hashtable.size();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.Collection values()
		{
			return hashtable.values();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.Set entrySet()
		{
			return hashtable.entrySet();
		}
		
		// Goes through put for each key, so new keys are appended to the order list.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void putAll(java.util.Map m)
		{
			java.util.Iterator iterator = m.keySet().iterator();
			while (iterator.hasNext())
			{
				object key = iterator.next();
				put(key, m.get(key));
			}
		}
		
		// Uses java.lang.Object equality, so two tables are equal only when they are the same
		// instance.
		[HideFromJava]
		bool java.util.Map.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
		
		[HideFromJava]
		int java.util.Map.hashCode()
		{
			return java.lang.Object.instancehelper_hashCode(this);
		}
		
		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}
		
		void ISerializable.GetObjectData(SerializationInfo P_0, StreamingContext P_1)
		{
			GetObjectData(P_0, P_1);
		}
		
		[HideFromJava]
		protected TSOrderedHashtable(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
