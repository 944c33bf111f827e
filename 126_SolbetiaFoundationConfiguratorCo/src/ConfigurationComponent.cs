using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
	/// <summary>
	/// Represents a single component added by the configurator
	/// </summary>
	[DataContract(Namespace = "")]
	public class ConfigurationComponent
	{

		#region Public Properties

		/// <summary>
		/// The name of the instance
		/// </summary>
		[DataMember()]
		public String Name { get; internal set; }

		/// <summary>
		/// The displayed name of the instance
		/// </summary>
		[DataMember]
		public String DisplayName { get; internal set; }

		/// <summary>
		/// The description of the instance
		/// </summary>
		[DataMember()]
		public String Description { get; internal set; }

		/// <summary>
		/// The Unique ID of the instance from the catalog model
		/// </summary>
		[DataMember()]
		public ContentItemID CatalogID { get; internal set; }

		/// <summary>
		/// The catalog item of the instance.
		/// </summary>
		[DataMember]
		public Solbetia.Foundation.Catalog.Model.CatalogItem CatalogItem { get; set; }

		/// <summary>
		/// The GUID of the instance
		/// </summary>
		[DataMember()]
		public Guid InstanceID { get; internal set; }

		/// <summary>
		/// The selection and phsyical path of a component in the configuration tree. This is internal because it may 
		/// compromise the integrity of the configuration tree.
		/// </summary>
		[DataMember()]
		public ConfigurationPath Path { get; internal set; }


		/// <summary>
		/// The quantity of this instance in the tree
		/// </summary>
		[DataMember()]
		public Int32 Quantity { get; internal set; }

		/// <summary>
		/// The unit price of the instance
		/// </summary>
		[DataMember()]
		public Double Price { get; internal set; }

		/// <summary>
		/// Child components attached to this instance 
		/// </summary>
		[DataMember()]
		public IEnumerable<ConfigurationComponent> Children { get; internal set; }


		/// <summary>
		/// The instance that created this instance
		/// </summary>
		[DataMember()]
		public ConfigurationComponent Parent { get; internal set; }

		/// <summary>
		/// Indicates how this component was added to the tree
		/// </summary>
		[DataMember()]
		public ComponentSource Origination { get; internal set; }

		/// <summary>
		/// Indicates if the component should be delete when it's parents are deleted.
		/// </summary>
		[DataMember()]
		public Boolean IsFixed { get; set; }

		/// <summary>
		/// Application independant custom information from the customer.
		/// </summary>
		[DataMember()]
		public ICustomData CustomData { get; internal set; }

		/// <summary>
		/// The list of slot ID's that this component plugs into
		/// </summary>
		[DataMember()]
		public IEnumerable<ContentSlotID> ParentSlotIDs { get; internal set; }

		/// <summary>
		/// Tags that are associated with the component
		/// </summary>
		[DataMember()]
		public HashSet<String> Tags { get; set; }

		/// <summary>
		/// The list of slots exposed by this instance
		/// </summary>
		public IEnumerable<ComponentSlot> Slots { get; internal set; }

		/// <summary>
		/// Not a data member, so it is lost on serialization like Slots; only the copy constructor
		/// and Resolve(ContentItemInfo) set it from catalog data.
		/// </summary>
		public float SlotSize { get; internal set; }
		/// <summary>
		/// If the instance is unknown (catalog information not resolved)
		/// </summary>
		public Boolean IsUnknown { get; set; }

		/// <summary>
		/// True only after catalog data has been applied by Resolve(ContentItemInfo) or the copy
		/// constructor; Resolve(name, description, displayName) sets it back to false.
		/// </summary>
		public Boolean IsResolved { get; private set; }

		/// <summary>
		/// If this component is a bundle or if it is a normal component
		/// </summary>
		public Boolean IsBundle { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a configuration component initializing all of it's properties to their defaults.
		/// </summary>
		public ConfigurationComponent()
		{
			// Slots, Children and ParentSlotIDs start as List instances because AddSlot, AddChild,
			// RemoveChild and ContainsChild cast them to List; assigning another collection type
			// makes those casts yield null.
			SetCatalogInfo(null, null, null, 0, null, 0);
			SetInstanceInfo();
			SetTreeInfo();
			Tags = new HashSet<string>();
			IsResolved = false;
			
		}


		/// <summary>
		/// Creates the instance informating using the given ID from the catalog. If item is set it will resolve the item 
		/// otherwise it will build a default instance.
		/// </summary>
		/// <param name="catalogID">The identity of the item in the catalog</param>
		/// <param name="item">Optional catalog information to fill out the rest of the instances properties.</param>
		public ConfigurationComponent(ContentItemID catalogID, ContentItemInfo item = null)
		{
			// Only the catalog ID is kept here; name, price and slots stay at defaults until
			// Resolve runs with item data.
			SetCatalogInfo(contentItemID: catalogID);
			SetInstanceInfo();
			SetTreeInfo();
			Tags = new HashSet<string>();
			IsResolved = false;
			if (item != null)
				Resolve(item);
			
		}
		/// <summary>
		/// Builds the ConfigurationComponent using the given SelectionOption to resolve catalog related items
		/// </summary>
		/// <param name="option">The SelectionOption that created this instance</param>
		/// <param name="quantity">How many of this component</param>
		/// <param name="slotIDs">The ID of the slot which this instance will be connected to</param>
		/// <param name="origination">Indicates how this component was added to the configuration</param>
		public ConfigurationComponent(SelectionOption option, int quantity, IEnumerable<ContentSlotID> slotIDs,
			ComponentSource origination)
		{
			//Copy the information from the option onto the instance
			SetCatalogInfo(option.Name, option.Description, option.CatalogID, option.Price);
			SetInstanceInfo(slotIDs, quantity, origination);

			// The option's path is cloned so later changes to this component's path do not alter
			// the option it came from.
			ConfigurationPath path = option.Path.Clone();
			SetTreeInfo(path: path);
			// When the option has no tags, Tags stays null here, unlike every other constructor;
			// AddInstanceTags handles that case.
			if (option.Tags != null && option.Tags.Count() > 0 )
				Tags = new HashSet<string>(option.Tags);
			IsResolved = false;
		}

		/// <summary>
		/// Creates a instance based upon a component in the provided option. This is used for bundle and component instances
		/// </summary>
		/// <param name="option">The selection option</param>
		/// <param name="quantity">The instance quantity</param>
		/// <param name="slotIDs">The parent slot ids</param>
		/// <param name="origination">The component origination</param>
		/// <param name="parentPath">The path of the parent</param>
		public ConfigurationComponent(SelectionOption option, int quantity, IEnumerable<ContentSlotID> slotIDs,
			ComponentSource origination, PhysicalTreePath parentPath)
		{
			//Copy the information from the option onto the instance
			SetCatalogInfo(option.Name, price: option.Price , contentItemID: option.CatalogID  );
			// InstanceID must be set before the physical node below is built, since that node
			// carries it as its ID.
			SetInstanceInfo(slotIDs, quantity, origination);
			Tags = new HashSet<string>();
			// Without an option path, Path and Children are set to their defaults.
			if (option.Path != null)
			{
				var configPath = option.Path.Clone();
				// The physical path is taken from the parent rather than the option, then extended
				// with a node for this instance, so it ends at this component.
				configPath.PhysicalPath = parentPath.Clone();
				configPath.PhysicalPath.AddChild(new PhysicalNodeDescription(Name, parentSlotIDs: null, quantity: quantity, id: InstanceID));
				SetTreeInfo(path: configPath);
			}
			else
				SetTreeInfo();

			IsResolved = false;
		}

		/// <summary>
		/// Creates a copy of the instance
		/// </summary>
		/// <param name="component"></param>
		public ConfigurationComponent(ConfigurationComponent component)
		{
			// Slots are copied into a new list but each ComponentSlot object is shared with the
			// source component; the new instance also gets a fresh InstanceID.
			SetCatalogInfo(component.Name, component.Description, component.CatalogID, component.Price, component.Slots
				, component.SlotSize);
			SetInstanceInfo(component.ParentSlotIDs, quantity: component.Quantity, origination:  component.Origination);
			Tags = new HashSet<string>();
			// Children are not copied and Parent is the source's parent, so the copy is not listed
			// among that parent's children; tags are also not copied.
			SetTreeInfo(path: component.Path.Clone(), parent: component.Parent);
			IsResolved = true;
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Removes the child component from the children.
		/// </summary>
		/// <param name="component"></param>
		public void RemoveChild(ConfigurationComponent component)
		{
			if (component == null)
				throw new ArgumentNullException("component");
			(this.Children as List<ConfigurationComponent>).Remove(component);
		}

		/// <summary>
		/// Adds a new child to the child list
		/// </summary>
		/// <param name="component"></param>
		public void AddChild(ConfigurationComponent component)
		{
			if (component == null)
				throw new ArgumentNullException("component");
			(this.Children as List<ConfigurationComponent>).Add(component);
		}

		/// <summary>
		/// Adds a new slot to the list of available slots.
		/// </summary>
		/// <param name="slot"></param>
		public void AddSlot(ComponentSlot slot)
		{
			if (slot == null)
				throw new ArgumentNullException("slot");
			(this.Slots as List<ComponentSlot>).Add(slot);
		}

		/// <summary>
		/// Adds a parent slot ID
		/// </summary>
		/// <param name="slotID"></param>
		public void AddParentSlotID(ContentSlotID slotID)
		{
			if (slotID == null)
				throw new ArgumentNullException("slotID");
			if (ParentSlotIDs == null)
				ParentSlotIDs = new List<ContentSlotID>();
			(this.ParentSlotIDs as List<ContentSlotID>).Add(slotID);
		}

		/// <summary>
		/// Checks for the provided child in the list of children
		/// </summary>
		/// <param name="component"></param>
		/// <returns></returns>
		public Boolean ContainsChild(ConfigurationComponent component)
		{
			if (component == null)
				throw new ArgumentNullException("component");
			// Equality is whatever ConfigurationComponent defines, which here is reference
			// equality since Equals is not overridden.
			return (this.Children as List<ConfigurationComponent>).Contains(component);
		}
		/// <summary>
		/// Builds a component based upon an existing catalog item. The InnerConfigurator uses this to resolve component
		/// instances into full ConfigurationComponents.
		/// </summary>
		/// <param name="Info"></param>
		public void Resolve(ContentItemInfo Info)
		{
			if (Info == null)
				throw new ArgumentNullException("Info");

			Name = Info.Name;
			Price = Info.Price;
			Description = Info.Description;

			// Slots from the catalog are appended, so resolving twice adds the same slot
			// definitions twice.
			if (Info.Slots != null)
			{
				foreach (var definition in Info.Slots)
					AddSlot(new ComponentSlot(definition));
			}

			SlotSize = Info.SlotSize;

			CatalogItem = Info.CatalogItem;

			if (Info.Tags != null && Info.Tags.Count() > 0)
				AddInstanceTags(Info.Tags);
			IsResolved = true;
			
		}

		/// <summary>
		/// Returns the slot associated with the given contentSlotID 
		/// </summary>
		/// <param name="contentSlotID"></param>
		/// <returns></returns>
		public ComponentSlot GetSlotByID(ContentSlotID contentSlotID)
		{
			if (contentSlotID == null)
				throw new ArgumentNullException("contentSlotID");

			// Matches on the original slot number only, returning the first slot whose SlotIndex
			// equals it, or null when none does.
			foreach (var slot in this.Slots)
			{
				if (slot.SlotIndex == contentSlotID.OriginalSlotID.SlotNumber)
					return slot;
			}

			return null;
		}

		/// <summary>
		/// Adds the provided tags as instance tags
		/// </summary>
		/// <param name="tags"></param>
		public void AddInstanceTags(IEnumerable<String> tags)
		{
			if (tags == null)
				throw new ArgumentNullException("tags");
			// Tags can be null after the option constructor or a client setting it; a new set is
			// created so tags are never lost.
			if (this.Tags == null)
				this.Tags = new HashSet<string>(tags);
			else
			{
				this.Tags.UnionWith(tags);
			}
		}

		/// <summary>
		/// Sets only display text and marks the component unresolved, so catalog data must still be
		/// applied later.
		/// </summary>
		public void Resolve(string name, string description, string displayName)
		{
			Name = name;
			Description = description;
			DisplayName = displayName;
			IsResolved = false;
		}

		#endregion

		#region Private Helper Methods

		/// <summary>
		/// Set catalog info
		/// </summary>
		/// <param name="name"></param>
		/// <param name="description"></param>
		/// <param name="contentItemID"></param>
		/// <param name="price"></param>
		/// <param name="slots"></param>
		/// <param name="slotSize"></param>
		private void SetCatalogInfo(String name = null, String description = null, ContentItemID contentItemID = null,
			Double price = 0, IEnumerable<ComponentSlot> slots = null, float slotSize = 0 )
		{
			this.Name = name;
			this.Description = description;
			this.CatalogID = contentItemID;
			this.Price = price;
			this.SlotSize = slotSize;
			this.Slots = slots == null ? new List<ComponentSlot>() : new List<ComponentSlot>(slots);
		}

		/// <summary>
		/// Set instance info
		/// </summary>
		/// <param name="parentSlots"></param>
		/// <param name="quantity"></param>
		/// <param name="origination"></param>
		private void SetInstanceInfo(IEnumerable<ContentSlotID> parentSlots = null, Int32 quantity = 1, ComponentSource origination = ComponentSource.User)
		{
			// Each call makes a new GUID, so every constructor, including the copy constructor,
			// gives a distinct instance identity.
			this.InstanceID = Guid.NewGuid();
			this.ParentSlotIDs = parentSlots == null ? new List<ContentSlotID>() : new List<ContentSlotID>(parentSlots);
			this.Quantity = quantity;
			this.Origination = origination;
		}

		/// <summary>
		/// Sets the tree info
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="children"></param>
		/// <param name="path"></param>
		private void SetTreeInfo(IEnumerable<ConfigurationComponent> children = null, ConfigurationPath path = null
			, ConfigurationComponent parent = null)
		{
			this.Children = children == null ? new List<ConfigurationComponent>() : new List<ConfigurationComponent>(children);
			// The given path is kept by reference, so callers pass a clone when the source path
			// must stay unchanged.
			this.Path = path == null ? new ConfigurationPath() : path;
			this.Parent = parent;
		}

		/// <summary>
		/// Restores the slot list, which is not serialized
		/// </summary>
		/// <param name="context"></param>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			if (this.Slots == null)
				this.Slots = new List<ComponentSlot>();
		}

		#endregion
	}
}
