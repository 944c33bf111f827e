using ElterixAPI;
using System;
using System.Collections;
using System.Collections.Generic;

namespace NreAPI
{
	public partial class Device
	{
		/// <summary>
		/// The device of the open project with this index; the wrapper is empty when there is none.
		/// </summary>
		public unsafe Device(uint index) : this(NativeDevices.GetDeviceByIndex((int)index))
		{
		}

		/// <summary>
		/// The device of the open project with this index, or null when there is none.
		/// </summary>
		public static unsafe Device GetDevice(int index)
		{
			NreDevice* device = NativeDevices.GetDeviceByIndex(index);
			return (device != null) ? new Device((NXIBase*)device) : null;
		}

		/// <summary>
		/// The library's device of a product named by id, catalog number or name; null when the
		/// library has no such product.
		/// </summary>
		internal static unsafe NreLibraryDeviceBase* GetLibraryDeviceByName(string name)
		{
			return NativeDevices.GetLibraryDeviceByName(name);
		}

		/// <summary>
		/// The library price of a product.
		/// </summary>
		public static double GetPrice(int productID)
		{
			return NativeDevices.GetLibraryPrice(productID);
		}

		protected override IObjectCreator GetPropertyCreator()
		{
			return new PropertyCreator();
		}

		/// <summary>
		/// The device's attribute of that name, or null when it has none.
		/// </summary>
		public unsafe Attribute GetAttribute(string attrName)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			NXIBaseObject* attribute = NativeDevices.GetAttribute(nreDevice, attrName);
			GC.KeepAlive(this);
			return (attribute != null) ? new Attribute(attribute) : null;
		}

		/// <summary>
		/// Sets the attribute of a group, adding it when missing. False when this is no device.
		/// </summary>
		public unsafe bool SetAttributeValue(string groupName, string attrName, string value)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeDevices.SetAttributeValue(nreDevice, groupName, attrName, value);
			GC.KeepAlive(this);
			return result;
		}

		public unsafe Collection AttachEx(object productIDOrName, int numOfCopies, string itemPath, bool bConsolidateQty, AttachParams attachParams)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			// The parameters, when given, decide the consolidation.
			bool consolidate = (attachParams != null) ? attachParams.bConsolidateQty : bConsolidateQty;
			NXICollection* attached = NativeDevices.Attach(nreDevice, productIDOrName, numOfCopies, itemPath, consolidate);
			GC.KeepAlive(this);
			return (attached != null) ? new Collection(attached, new DeviceCreator(), true) : null;
		}

		public unsafe Collection AttachByCatalogAndVendorEx(string catalogNum, string vendorName, int numOfCopies, bool bConsolidateQty)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			NXICollection* attached = NativeDevices.AttachByCatalogAndVendor(nreDevice, catalogNum, vendorName, numOfCopies, bConsolidateQty);
			GC.KeepAlive(this);
			return (attached != null) ? new Collection(attached, new DeviceCreator(), true) : null;
		}

		public unsafe Device ForcedAttachEx(string productIDOrName, string itemPath, int slotIndex, AttachParams attachParams)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			NreDevice* attached = NativeDevices.ForcedAttach(nreDevice, productIDOrName, itemPath, slotIndex);
			GC.KeepAlive(this);
			return (attached != null) ? new Device((NXIBase*)attached) : null;
		}

		/// <summary>
		/// The son with that name (or made from an item of that catalog number or name), or null.
		/// </summary>
		public unsafe Device Find(string formOrFieldName)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			NreDevice* son = NativeDevices.FindSon(nreDevice, formOrFieldName);
			GC.KeepAlive(this);
			return (son != null) ? new Device((NXIBase*)son) : null;
		}

		/// <summary>
		/// The number of sons the expression holds for; every son when it is null.
		/// </summary>
		public int Count(Expression expression)
		{
			int count = 0;
			foreach (Device son in this.GetDirectSons())
			{
				if (expression == null || expression.Evaluate(son))
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// The sum of a numeric property over the sons the expression holds for; sons without the
		/// property, or with a value that is no number, add nothing.
		/// </summary>
		public double Sum(object PropNameOrID, Expression expression)
		{
			double sum = 0.0;
			foreach (Device son in this.GetDirectSons())
			{
				if (expression != null && !expression.Evaluate(son))
				{
					continue;
				}
				object value = (PropNameOrID is int) ? son.GetPropertyValue((int)PropNameOrID) : son.GetPropertyValue(Convert.ToString(PropNameOrID));
				double number;
				if (value != null && double.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
				{
					sum += number;
				}
			}
			return sum;
		}

		private unsafe IEnumerable GetDirectSons()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return new Device[0];
			}
			return new Collection(NativeDevices.GetSons(nreDevice), new DeviceCreator(), true);
		}

		/// <summary>
		/// Direction 1: the devices this one relates to by that name; 2: those relating to it.
		/// </summary>
		public unsafe Collection RelatedDevices(int direction, string relationName)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			NXICollection* related = NativeDevices.RelatedDevices(nreDevice, direction, relationName);
			GC.KeepAlive(this);
			return (related != null) ? new Collection(related, new DeviceCreator(), true) : null;
		}

		/// <summary>
		/// The first related device, or null.
		/// </summary>
		public Device RelatedDevice(int direction, string relationName)
		{
			Collection collection = this.RelatedDevices(direction, relationName);
			if (collection == null || collection.GetCount() == 0)
			{
				return null;
			}
			IEnumerator enumerator = collection.GetEnumerator();
			return enumerator.MoveNext() ? (Device)enumerator.Current : null;
		}

		/// <summary>
		/// Makes the field named dx_Name of this device go to the source device.
		/// </summary>
		public unsafe bool SetGoto(Device srcDevice, string dx_Name, bool bForce)
		{
			if (srcDevice == null)
			{
				return false;
			}
			NreDevice* nreDevice = this.GetNreDevice();
			NreDevice* source = srcDevice.GetNreDevice();
			if (nreDevice == null || source == null)
			{
				return false;
			}
			bool result = NativeDevices.SetGoto(nreDevice, source, dx_Name);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// The same, with the source device named by its unique id (its index).
		/// </summary>
		public unsafe bool SetGoto(string uniqueID, string dx_Name, bool bForce)
		{
			NreDevice* source = NativeDevices.GetDeviceByUniqueId(uniqueID);
			return source != null && this.SetGoto(new Device((NXIBase*)source), dx_Name, bForce);
		}

		/// <summary>
		/// Adds a managed rule (class and assembly) to the device's rules. With bCheckIfExists a rule
		/// already there is not added again and false is returned.
		/// </summary>
		public unsafe bool AddRuleDefenitionInfo(string className, string assemblyName, RuleOrderMode mode, RuleFailureActionCode code, bool bCheckIfExists)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeDevices.AddRuleDefinition(nreDevice, className, assemblyName, (int)mode, this.ConvertFailureActionCode(code), bCheckIfExists);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// The device's price, with what is attached inside it when bIncludeSons is set.
		/// </summary>
		public unsafe double CalculateTotalPriceEx(bool bIncludeSons)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return 0.0;
			}
			double result = bIncludeSons ? NativeMethods.GetBOMPrice(nreDevice) : NativeMethods.GetPriceByPlid(nreDevice, 0);
			GC.KeepAlive(this);
			return result;
		}
	}

	public partial class SelfManagedDevice
	{
		protected unsafe SelfManagedDevice(void* obj) : base(obj)
		{
			m_pObj = (NXIBaseObject*)obj;
		}

		private unsafe void ReleaseNative()
		{
			m_pObj = null;
		}
	}
}
