using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
	/// <summary>
	/// The representation of anything that selectable. It could be a root configuration node, a branch or an end result option. 
	/// Everything extends this item.
	/// </summary>
	[DataContract()]
	public class SelectionOption : SelectionItem
	{
		#region Properties
		/// <summary>
		/// The ID of the catalog item that this is associated with.
		/// </summary>
		[DataMember()]
		public ContentItemID CatalogID { get; set; }

		/// <summary>
		/// Catalog data carried with the option so components built from it need not look it up
		/// again.
		/// </summary>
		[DataMember()]
		public Solbetia.Foundation.Catalog.Model.CatalogItem CatalogItem { get; set; } 

		/// <summary>
		/// THE minimum number of this instance required
		/// </summary>
		[DataMember()]
		public Int32 MinQuantity { get; set; }

		/// <summary>
		/// The maximum number of this instance required
		/// </summary>
		[DataMember()]
		public Int32 MaxQuantity { get; set; }

		/// <summary>
		/// The list of exact quantities that this option can be selected at.
		/// </summary>
		[DataMember()]
		public List<Int32> ExactQuantityList { get; set; }
		/// <summary>
		/// Status, flags and messages describe how this option may be chosen in the current
		/// configuration.
		/// </summary>
		[DataMember()]
		public SelectionOptionStatus Status { get; set; }

		[DataMember()]
		public HashSet<SelectionOptionFlag> Flags { get; set; }

		[DataMember()]
		public String ErrorMessage { get; set; }

		[DataMember()]
		public String InformationMessage { get; set; }

		/// <summary>
		/// The price of this instance
		/// </summary>
		[DataMember()]
		public Int32 Price { get; set; }

		/// <summary>
		/// Copied onto a component as its tags when the option is turned into a component with a
		/// non-empty set.
		/// </summary>
		[DataMember()]
		public HashSet<String> Tags { get; set; }

		/// <summary>
		/// If the quantity is non zero, then we know that we need to add this item to the tree even
		/// if it's not explicitly chosen at the current level.
		/// </summary>
		[DataMember()]
		public Int32 AutomaticQuantity { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Leaves ExactQuantityList, Tags and Flags null and quantities at zero, unlike the named
		/// constructor.
		/// </summary>
		public SelectionOption() : base() { }

		public SelectionOption(String name, String description, ContentItemID catalogID,
			IEnumerable<SelectionItem> children = null, SelectionItem parent = null)
		{
			this.Name = name;
			this.Description = description;
			this.CatalogID = catalogID;
			this.Children = children;
			this.Parent = parent;
			// -1 marks the minimum and maximum as not set.
			this.MinQuantity = -1;
			this.MaxQuantity = -1;
			ExactQuantityList = new List<Int32>();
			Tags = new HashSet<string>();
			Flags = new HashSet<SelectionOptionFlag>();
		}
		#endregion

		public override string ToString()
		{
			return "Name: " + this.Name + " , Description: " + this.Description;
		}
		public override SelectionNodeType GetNodeType()
		{
			return SelectionNodeType.SelectionOption;
		}


	}

}
