/*
 * Groups a list of feature IDs with two fixed-size tables of slots, one for named users and one
 * for hosts. A slot counts as vacant while its ID holds the EMPTY_USER_SLOT or EMPTY_HOST_SLOT
 * marker. Allocation takes a free slot first, then a vacant one, then, in auto mode, evicts one.
 * Deallocation stamps a timeout and restores the marker. initUserSlotArray and initHostSlotArray
 * must run before any slot method, since the slot lists stay null until then.
 */
using com.soldetro.licensing.util;
namespace com.soldetro.licensing
{
	public sealed class TSFeatureSet : java.lang.Object
	{
		private TSFeatureSetID featureSetID;
		
		private java.util.List features;
		
		/// <summary>
		/// Position j in each slot list holds the slot the init methods numbered j.
		/// </summary>
		private java.util.ArrayList activeUsers;
		
		private java.util.ArrayList activeHosts;
		
		public void addFeature(TSFeatureID tsfid)
		{
			features.add(tsfid);
		}
		
		public TSFeatureSet()
		{
			features = new java.util.LinkedList();
		}
		
		public void setID(TSFeatureSetID @object)
		{
			featureSetID = @object;
		}
		
		public java.util.List getFeatures()
		{
			return features;
		}
		
		public TSFeatureSetID getID()
		{
			return featureSetID;
		}
		
		/// <summary>
		/// Restores a slot at a fixed index with the given validity and last-access times, reusing
		/// the existing slot object when there is one. The index must fall inside the list built by
		/// initUserSlotArray; the method returns true.
		/// </summary>
		public bool allocateSlotForUser(TSNamedUserID tsnuid, int i, long l1, long l2)
		{
			TSUserSlot tsus = (TSUserSlot) activeUsers.get(i);
			
			if (tsus != null)
			{
				tsus.setUser(tsnuid);
				tsus.setValidAfter(l1);
				tsus.setLastAccessed(l2);
			}
			else
			{
				tsus = new TSUserSlot(i, tsnuid, l1, l2);
				activeUsers.set(i, tsus);
			}
			return true;
		}
		
		public bool allocateSlotForUser(TSNamedUserID tsnuid, bool auto)
		{
			int i = auto?1:0;
			
			bool flag = false;
			
			// k lives outside the loops so that after a break it still indexes the chosen slot; if
			// no pass breaks, flag stays false and k is not used.
			int k;
			for (k = 0; k < activeUsers.size(); k++)
			{
				TSUserSlot tsus = (TSUserSlot) activeUsers.get(k);
				
				if (tsus.isFree())
				{
					flag = true;
					break;
				}
			}
			
			// Second pass: no slot reports isFree, so take the first one still carrying the
			// empty-user marker.
			if (!flag)
			{
				for (k = 0; k < activeUsers.size(); k++)
				{
					TSUserSlot tsus = (TSUserSlot) activeUsers.get(k);
					
					if (java.lang.String.instancehelper_equals(((TSNamedUserID) tsus.getUser()).getValue(), "EMPTY_USER_SLOT"))
					{
						flag = true;
						break;
					}
				}
				
				if (!flag)
				{
					for (k = 0; k < activeUsers.size(); k++)
					{
						TSUserSlot tsus = (TSUserSlot) activeUsers.get(k);
						
						// Third pass, only when auto is set: evict the first evictable slot, then
						// reset its validAfter so the timeout that deallocateSlot just stamped
						// does not apply.
						if (tsus.isEvictable() && i != 0)
						{
							deallocateSlot(k, true);
							tsus.setValidAfter(TSUserSlot.ACTIVE_SLOT_VALID_TIME);
							flag = true;
							break;
						}
					}
				}
			}
			if (flag)
			{
				TSUserSlot tsus = (TSUserSlot) activeUsers.get(k);
				
				// A slot still in timeout gets validAfter pushed to now plus the timeout period
				// before the new user takes it.
				if (tsus.isInTimeOut())
				{
					tsus.setValidAfter(java.lang.System.currentTimeMillis() + TSUserSlot.getTimeOutPeriod());
				}
				
				tsus.setUser(tsnuid);
				
				// Only auto allocation records the access time.
				if (i != 0)
				{
					tsus.setLastAccessed(java.lang.System.currentTimeMillis());
				}
			}
			
			return flag;
		}
		
		/// <summary>
		/// Matches the first slot whose user equals tsnuid by object equality. That slot gets
		/// validAfter of now plus the timeout period, the sentinel last-access value and the
		/// empty-user marker.
		/// </summary>
		public bool deallocateSlot(TSNamedUserID tsnuid)
		{
			bool flag = false;
			for (int i = 0; i < activeUsers.size(); i++)
			{
				TSUserSlot tsus = (TSUserSlot) activeUsers.get(i);
				
				if (!java.lang.Object.instancehelper_equals(tsus.getUser(), tsnuid))
					continue;
				
				long l = TSUserSlot.getTimeOutPeriod() + java.lang.System.currentTimeMillis();
				
				tsus.setValidAfter(l);
				
				tsus.setLastAccessed(-9223372036854775807L);
				
				tsus.setUser(new TSNamedUserID("EMPTY_USER_SLOT"));
				
				flag = true;
				break;
			}
			
			return flag;
		}
		
		/// <summary>
		/// Compares ID values ignoring case and never breaks, so with duplicates the last matching
		/// slot wins; returns null when none match.
		/// </summary>
		public TSUserSlot getSlot(TSNamedUserID tsnuid)
		{
			TSUserSlot tsus = null;
			for (int i = 0; i < activeUsers.size(); i++)
			{
				TSUserSlot tsus1 = (TSUserSlot) activeUsers.get(i);
				
				if (java.lang.String.instancehelper_equalsIgnoreCase(((TSNamedUserID) tsus1.getUser()).getValue(), tsnuid.getValue()))
				{
					tsus = tsus1;
				}
			}
			
			return tsus;
		}
		
		public java.util.List getUserSlots()
		{
			return activeUsers;
		}
		
		/// <summary>
		/// A count of zero or less leaves the list unchanged, and it may still be null.
		/// </summary>
		public void initUserSlotArray(int i)
		{
			if (i > 0)
			{
				activeUsers = new java.util.ArrayList(i);
				
				for (int j = 0; j < i; j++)
				{
					activeUsers.add(j, new TSUserSlot(j, new TSNamedUserID("EMPTY_USER_SLOT"), TSUserSlot.ACTIVE_SLOT_VALID_TIME, -9223372036854775807L));
				}
			}
		}
		
		public void initHostSlotArray(int i)
		{
			if (i > 0)
			{
				activeHosts = new java.util.ArrayList(i);
				
				for (int j = 0; j < i; j++)
				{
					activeHosts.add(j, new TSHostSlot(j, new TSHostID("EMPTY_HOST_SLOT"), TSHostSlot.ACTIVE_SLOT_VALID_TIME, -9223372036854775807L));
				}
			}
		}
		
		public java.util.List getHostSlots()
		{
			return activeHosts;
		}
		
		/// <summary>
		/// Host counterpart of the indexed user restore, with the same reuse and index rules.
		/// </summary>
		public bool allocateSlotForHost(TSHostID tshid, int i, long l1, long l2)
		{
			TSHostSlot tshs = (TSHostSlot) activeHosts.get(i);
			
			if (tshs != null)
			{
				tshs.setHost(tshid);
				tshs.setValidAfter(l1);
				tshs.setLastAccessed(l2);
			}
			else
			{
				tshs = new TSHostSlot(i, tshid, l1, l2);
				activeHosts.set(i, tshs);
			}
			
			return true;
		}
		
		/// <summary>
		/// Same three passes as the user version, but the timeout extension uses TSUserSlot's
		/// period and the last-access time is never set.
		/// </summary>
		public bool allocateSlotForHost(TSHostID tshid, bool auto)
		{
			int i = auto?1:0;
			
			bool flag = false;
			
			int k;
			for (k = 0; k < activeHosts.size(); k++)
			{
				TSHostSlot tshs = (TSHostSlot) activeHosts.get(k);
				
				if (tshs.isFree())
				{
					flag = true;
					break;
				}
			}
			
			if (!flag)
			{
				for (k = 0; k < activeHosts.size(); k++)
				{
					TSHostSlot tshs = (TSHostSlot) activeHosts.get(k);
					
					if (java.lang.String.instancehelper_equals(((TSHostID) tshs.getHost()).getValue(), "EMPTY_HOST_SLOT"))
					{
						flag = true;
						break;
					}
				}
				
				if (!flag)
				{
					for (k = 0; k < activeHosts.size(); k++)
					{
						TSHostSlot tshs = (TSHostSlot) activeHosts.get(k);
						
						if (tshs.isEvictable() && i != 0)
						{
							deallocateSlot(k, false);
							tshs.setValidAfter(TSHostSlot.ACTIVE_SLOT_VALID_TIME);
							flag = true;
							break;
						}
					}
				}
			}
			if (flag)
			{
				TSHostSlot tshs = (TSHostSlot) activeHosts.get(k);
				
				if (tshs.isInTimeOut())
				{
					tshs.setValidAfter(java.lang.System.currentTimeMillis() + TSUserSlot.getTimeOutPeriod());
				}
				tshs.setHost(tshid);
			}
			
			return flag;
		}
		
		public bool deallocateSlot(TSHostID tshid)
		{
			bool flag = false;
			for (int i = 0; i < activeHosts.size(); i++)
			{
				TSHostSlot tshs = (TSHostSlot) activeHosts.get(i);
				
				if (!java.lang.Object.instancehelper_equals(tshs.getHost(), tshid))
					continue;
				
				long l = TSHostSlot.getTimeOutPeriod() + java.lang.System.currentTimeMillis();
				
				tshs.setValidAfter(l);
				
				tshs.setLastAccessed(-9223372036854775807L);
				
				tshs.setHost(new TSHostID("EMPTY_HOST_SLOT"));
				
				flag = true;
				break;
			}
			
			return flag;
		}
		
		/// <summary>
		/// Uses object equality instead of a case-insensitive value match, and also returns the
		/// last match.
		/// </summary>
		public TSHostSlot getSlot(TSHostID tshid)
		{
			TSHostSlot tshs = null;
			for (int i = 0; i < activeHosts.size(); i++)
			{
				TSHostSlot tshs1 = (TSHostSlot) activeHosts.get(i);
				
				if (java.lang.Object.instancehelper_equals(tshs1.getHost(), tshid))
				{
					tshs = tshs1;
				}
			}
			return tshs;
		}
		
		/// <summary>
		/// flag picks the table: true for user slots, false for host slots. The slot at index i
		/// gets the empty marker, validAfter of now plus that table's timeout period, and the
		/// sentinel last-access value.
		/// </summary>
		public bool deallocateSlot(int i, bool flag)
		{
			bool flag1 = false;
			TSSlot tsslot;
			
			long l;
			if (flag)
			{
				TSUserSlot tsslot1 = (TSUserSlot) activeUsers.get(i);
				
				tsslot = tsslot1;
				tsslot1.setUser(new TSNamedUserID("EMPTY_USER_SLOT"));
				
				l = TSUserSlot.getTimeOutPeriod();
			}
			else
			{
				TSHostSlot tsslot2 = (TSHostSlot) activeHosts.get(i);
				
				tsslot = tsslot2;
				tsslot2.setHost(new TSHostID("EMPTY_HOST_SLOT"));
				
				l = TSHostSlot.getTimeOutPeriod();
			}
			
			if (tsslot != null)
			{
				long l1 = java.lang.System.currentTimeMillis() + l;
				tsslot.setValidAfter(l1);
				tsslot.setLastAccessed(-9223372036854775807L);
				flag1 = true;
			}
			return flag1;
		}
		
		public void addFeatures(java.util.List arraylist)
		{
			features.addAll(arraylist);
		}
		
		/// <summary>
		/// The clone is shallow, so sorting the copy leaves the stored slot order unchanged, which
		/// the index-based methods rely on; the slot objects themselves are shared.
		/// </summary>
		public java.util.List getSortedUserSlotsCopy()
		{
			java.util.ArrayList arraylist = (java.util.ArrayList) activeUsers.clone();
			
			TSSort.sort(arraylist);
			
			return arraylist;
		}
		
		public java.util.List getSortedHostSlotsCopy()
		{
			java.util.ArrayList arraylist = (java.util.ArrayList) activeHosts.clone();
			
			TSSort.sort(arraylist);
			
			return arraylist;
		}
		
		/// <summary>
		/// Counts slots holding the empty marker, whether or not they are in timeout.
		/// </summary>
		public int getNumberOfEmptyUserSlots()
		{
			int i = 0;
			for (int j = 0; j < activeUsers.size(); j++)
			{
				TSUserSlot tsus = (TSUserSlot) activeUsers.get(j);
				
				if (java.lang.String.instancehelper_equals(((TSNamedUserID) tsus.getUser()).getValue(), "EMPTY_USER_SLOT"))
				{
					i++;
				}
			}
			
			return i;
		}
		
		public int getNumberOfInTimeOutUserSlots()
		{
			int i = 0;
			for (int j = 0; j < activeUsers.size(); j++)
			{
				TSSlot tsslot = (TSSlot) activeUsers.get(j);
				
				if (tsslot.isInTimeOut())
				{
					i++;
				}
			}
			
			return i;
		}
		
		public int getNumberOfEmptyHostSlots()
		{
			int i = 0;
			for (int j = 0; j < activeHosts.size(); j++)
			{
				TSHostSlot tshs = (TSHostSlot) activeHosts.get(j);
				
				if (java.lang.String.instancehelper_equals(((TSHostID) tshs.getHost()).getValue(), "EMPTY_HOST_SLOT"))
				{
					i++;
				}
			}
			
			return i;
		}
		
		public int getNumberOfInTimeOutHostSlots()
		{
			int i = 0;
			for (int j = 0; j < activeHosts.size(); j++)
			{
				TSSlot tsslot = (TSSlot) activeHosts.get(j);
				
				if (tsslot.isInTimeOut())
				{
					i++;
				}
			}
			return i;
		}
		
		/// <summary>
		/// Builds "{" + set ID + ":" + sorted feature strings + "}". Features added as B then A
		/// give {id:[A, B]}.
		/// </summary>
		public override string toString()
		{
			java.util.LinkedList list = new java.util.LinkedList();
			
			java.util.Iterator iterator = features.iterator();
			
			while (iterator.hasNext())
			{
				object b = iterator.next();
				
				TSFeatureID tsfid = (TSFeatureID) b;
				
				TSStringID stringId = tsfid;
				
				list.add(stringId.toString());
			}
			
			TSSort.sort(list);
			
			return "{" + java.lang.String.valueOf((object) featureSetID) + ":" + java.lang.String.valueOf((object) list) + "}";
		}
	}
}
