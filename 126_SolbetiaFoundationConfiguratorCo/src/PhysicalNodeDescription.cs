/*
 * Holds one node of a physical tree path as a serializable record: a component's name, instance
 * ID, quantity and the slot IDs it plugs into.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
	[DataContract()]
	public class PhysicalNodeDescription
	{

		#region Properties
		[DataMember()]
		public String Name { get; set; }
		[DataMember()]
		public Guid ID { get; set; }
			
		[DataMember()]
		public IEnumerable<ContentSlotID> ParentSlotIDs { get; set; }

		[DataMember()]
		public Int32 Quantity { get; set; }

		#endregion

		#region Constructors
		public PhysicalNodeDescription(String name, IEnumerable<ContentSlotID> parentSlotIDs, int quantity, Guid id)
		{
			this.Name = name;
			// The slot IDs go into a new list, so adding to or removing from the caller's
			// collection later doesn't change this node; null gives an empty list, not null.
			if (parentSlotIDs != null)
				this.ParentSlotIDs = new List<ContentSlotID>(parentSlotIDs);
			else
				this.ParentSlotIDs = new List<ContentSlotID>();
			this.Quantity = quantity;
			this.ID = id;
		
		}

		#endregion
	}
}
