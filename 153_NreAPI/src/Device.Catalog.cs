using ElterixAPI;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace NreAPI
{
	/// <summary>
	/// The device's product data (names, platform type, catalogue properties), its place in the
	/// device tree (parent, sons, slot, item path) and the options its product offers.
	/// </summary>
	public partial class Device
	{
		private string GetTextPropertyValue(string strPropName)
		{
			object value = this.GetPropertyValue(strPropName);
			return (value == null) ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public string ShortDescription
		{
			get { return this.GetTextPropertyValue("Description"); }
		}

		public string VendorName
		{
			get { return this.GetTextPropertyValue("Vendor"); }
		}

		public string CatalogNum
		{
			get { return this.GetTextPropertyValue("CatalogNumber"); }
		}

		/// <summary>
		/// The product's platform type: CHASSIS, STANDALONE, OPTION CLASS, REQUIREMENT, ...; empty
		/// when the product has none.
		/// </summary>
		public string PlatformType
		{
			get { return this.GetTextPropertyValue("PlatformType"); }
		}

		public int ProductID
		{
			get { return this.ID; }
		}

		public bool IsRequiermentPlatformType()
		{
			return this.PlatformType == "REQUIREMENT";
		}

		/// <summary>
		/// A device of the project (not a drawing's own object or a library item).
		/// </summary>
		public unsafe bool IsPhysical()
		{
			return this.GetNreDevice() != null;
		}

		/// <summary>
		/// An end-of-life product, no longer offered.
		/// </summary>
		public unsafe bool IsEOL()
		{
			bool result = NativeCatalog.IsEOL(base.GetActualObject());
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// A device the user may not remove: its ElterixIsFixed property is 1.
		/// </summary>
		public bool IsFixed()
		{
			object value = this.GetPropertyValue("ElterixIsFixed");
			return value != null && Convert.ToDouble(value, CultureInfo.InvariantCulture) == 1.0;
		}

		/// <summary>
		/// True when this device's product excludes the component (its AutoExclude property lists
		/// the component's product id), wherever in it the component would go.
		/// </summary>
		public bool IsAutoExcludedViolated(int componentID, IEnumerable<int> itemPath)
		{
			string excluded = this.GetTextPropertyValue("AutoExclude");
			foreach (string id in excluded.Split(','))
			{
				if (id.Trim() == componentID.ToString(CultureInfo.InvariantCulture))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The item type of a field device: a requirement's row is ROW_FIELD.
		/// </summary>
		public ItemType GetItemType()
		{
			return (this.GetTextPropertyValue("ItemType") == "ROW_FIELD") ? ItemType.ITEMTYPE_REQELEMENT_ROW : ItemType.ITEMTYPE_UNKNOWN;
		}

		/// <summary>
		/// The quantity as a whole number, a fraction cut off; 0 without a quantity.
		/// </summary>
		public int Int32Quantity
		{
			get
			{
				object quantity = this.Quantity;
				return (quantity == null) ? 0 : (int)Convert.ToDouble(quantity, CultureInfo.InvariantCulture);
			}
		}

		public string ElterixUnitOfMeasure
		{
			get { return this.GetTextPropertyValue("ElterixUnitOfMeasure"); }
		}

		/// <summary>
		/// The unit of measure of this device and the one its library product has; null for none.
		/// </summary>
		public void GetElterixUnitOfMeasure(ref string UOM, ref string LIBUOM)
		{
			object value = this.GetPropertyValue("ElterixUnitOfMeasure");
			UOM = (value == null) ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
			Dictionary<string, string> library = Device.GetPropertiesForProductID(new string[] { "ElterixUnitOfMeasure" }, this.ProductID);
			string libraryUOM;
			LIBUOM = (library != null && library.TryGetValue("ElterixUnitOfMeasure", out libraryUOM)) ? libraryUOM : null;
		}

		/// <summary>
		/// Properties of a library product, as text; "Prefix:X" asks for every property whose name
		/// starts with X. Properties the product lacks are left out; null for an unknown product.
		/// </summary>
		public static Dictionary<string, string> GetPropertiesForProductID(IEnumerable<string> propertyNames, int productID)
		{
			return NativeCatalog.GetProductProperties(propertyNames, productID);
		}

		/// <summary>
		/// The device this one is configured in; null for one placed in a drawing.
		/// </summary>
		public Device PhysicalParent
		{
			get { return this.GetRack(); }
		}

		/// <summary>
		/// The host keeps no logical parent apart from the physical one.
		/// </summary>
		public Device Parent
		{
			get { return this.PhysicalParent; }
		}

		/// <summary>
		/// The devices configured directly in this one; with bVisibleOnly, those not hidden.
		/// </summary>
		public unsafe Collection GetPhysicalSons(bool bVisibleOnly = true)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			NXICollection* sons = NativeCatalog.GetPhysicalSons(nreDevice, bVisibleOnly);
			GC.KeepAlive(this);
			return (sons != null) ? new Collection(sons, new DeviceCreator(), true) : null;
		}

		/// <summary>
		/// The son of that name on this level only, or null.
		/// </summary>
		public unsafe Device OneLevelFind(string name)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			NreDevice* son = NativeCatalog.OneLevelFind(nreDevice, name);
			GC.KeepAlive(this);
			return (son != null) ? new Device((NXIBase*)son) : null;
		}

		/// <summary>
		/// The device's place among its parent's sons, from 1; 0 for one placed in a drawing.
		/// </summary>
		public unsafe int InSlot
		{
			get
			{
				NreDevice* nreDevice = this.GetNreDevice();
				if (nreDevice == null)
				{
					return 0;
				}
				int slot = NativeCatalog.GetSlot(nreDevice);
				GC.KeepAlive(this);
				return slot;
			}
		}

		/// <summary>
		/// The ids, joined by ':', from the root device's product down to the option class this
		/// device was configured from; empty for a device placed in a drawing.
		/// </summary>
		public unsafe string ItemPath
		{
			get
			{
				NreDevice* nreDevice = this.GetNreDevice();
				if (nreDevice == null)
				{
					return null;
				}
				string path = NativeCatalog.GetItemPath(nreDevice);
				GC.KeepAlive(this);
				return path;
			}
		}

		/// <summary>
		/// The library items this device's product offers: its option classes, or with
		/// bComponents the products they offer (an option class offers its products). The filter
		/// EXCLUDE_REQUIREMENTS leaves requirement items out.
		/// </summary>
		public unsafe Collection GetOptionalDevices(string filter, bool bComponents = false)
		{
			void* actualObject = base.GetActualObject();
			if (actualObject == null)
			{
				return null;
			}
			NXICollection* items = NativeCatalog.GetOptionalDevices(actualObject, filter, bComponents);
			GC.KeepAlive(this);
			return (items != null) ? new Collection(items, new DeviceCreator(), true) : null;
		}

		public unsafe void AddRelation(string relationName, Device relatedDevice)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			NreDevice* related = (relatedDevice != null) ? relatedDevice.GetNreDevice() : null;
			if (nreDevice != null && related != null)
			{
				NativeCatalog.AddRelation(nreDevice, relationName, related);
			}
			GC.KeepAlive(this);
		}

		public unsafe void RemoveRelation(string relationName)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null)
			{
				NativeCatalog.RemoveRelation(nreDevice, relationName);
			}
			GC.KeepAlive(this);
		}
	}
}
