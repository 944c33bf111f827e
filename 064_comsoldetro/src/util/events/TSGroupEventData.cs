/*
 * Event data that gathers single-event data items into one flat list. The constructors and addData
 * unpack nested groups recursively, so the list holds only TSSingleEventData items. Each added
 * item's owner event is set to the group's current owner. When the group is later attached to an
 * event through SetOwnerEvent, the new owner is passed down to every item.
 */
using System;
using Iterator = java.util.Iterator;

namespace com.soldetro.util.events
{

	[Serializable]
	public class TSGroupEventData : TSEventData
	{

		private java.util.List dataList;
		private const long serialVersionUID = 994458059405082328L;

		public static void InitializeClass()
		{
		}

		// Getters:
		public virtual java.util.List getDataList()
		{
			return dataList;
		}

		// Constructors:

		protected internal TSGroupEventData()
		{
            dataList = new com.soldetro.common.ObjectLinkedList();

		}
		protected internal TSGroupEventData(TSEventData tsed) : this()
		{
            addData(tsed);
		}
		protected internal TSGroupEventData(java.util.List l) : this()
		{
            Iterator it = l.iterator();
			while (it.hasNext())
			{
				addData((TSEventData)it.next());
			}
		}

		// Setters:
		protected internal virtual void addData(TSEventData tsed)
		{
			// Any data that is not a single item must be a group, and its items are added one by
			// one. For example, a group holding two single items and a nested group of one adds
			// three items.
			if (tsed is TSSingleEventData)
			{
				dataList.add(tsed);
			}
			else
			{
				Iterator it = ((TSGroupEventData)tsed).getDataList().iterator();
				while (it.hasNext())
				{
					addData((TSEventData)it.next());
				}
			}
			// For a nested group, the group itself also gets the owner, which passes it down to
			// the items it still holds.
			tsed.SetOwnerEvent(getOwnerEvent());
		}

		// The items follow the group to the event it is attached to, so their getType and
		// getContext read from that event.
		internal override void SetOwnerEvent(TSEvent tse)
		{
			base.SetOwnerEvent(tse);
			Iterator it = dataList.iterator();
			while (it.hasNext())
			{
				((TSEventData)it.next()).SetOwnerEvent(tse);
			}
		}

		// Serialization:
		protected TSGroupEventData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		// Miscellaneous:
		public override string toString()
		{
			string dataString = "";

			// Each item follows on its own line after the base text and an end-of-line.
			Iterator it = dataList.iterator();
			while (it.hasNext())
			{
				TSEventData ed = (TSEventData) it.next();
				dataString = dataString + '\n' + ed.ToString();
			}

			return base.toString() + TSSystem.eol + dataString;
		}

		static TSGroupEventData()
		{
			TSEventData.EnsureInitialized();
		}

	}

}
