/*
 * Wraps a native device object from the rule engine in a managed Device and exposes its queries,
 * properties, attach and remove operations, links, prices and per-device storage. Nearly every
 * instance member first resolves the raw native pointer through GetNreDevice or GetActualObject,
 * checks its runtime class with NativeMethods.IsKindOf, makes one native call and then calls
 * GC.KeepAlive(this). Absent or wrong-kind objects give null, false, 0 or -1, while a deleted
 * wrapper makes most members throw. Static members work on the global rule engine from
 * NativeMethods.GetRuleEngine and do nothing useful when it is absent. Many overloads only fill in
 * default arguments and forward to a fuller overload.
 */
using ElterixAPI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace NreAPI
{
	public partial class Device : IDevice
	{
		/// <summary>
		/// Attribute table for this wrapper; both constructors start it as null.
		/// </summary>
		protected Hashtable m_Attributes;

		/// <summary>
		/// Delegate shape for callbacks that take a target Device and report success;
		/// PostCopyContentMethod below has the same signature.
		/// </summary>
		public delegate bool BoolDeviceMethod(Device destDevice);

		/// <summary>
		/// Wraps an untyped native pointer. If the body throws before constructed is set, the
		/// finally block disposes the base part before the exception leaves the constructor.
		/// </summary>
		public unsafe Device(void* pSorceObj) : base(pSorceObj)
		{
			bool constructed = false;
			try
			{
				this.m_Attributes = null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Same as the untyped constructor, for a pointer already typed as NXIBase*. The property
		/// getters below use this overload to wrap related devices they return.
		/// </summary>
		public unsafe Device(NXIBase* pSorceObj) : base(pSorceObj)
		{
			bool constructed = false;
			try
			{
				this.m_Attributes = null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		public override IObjectCreator GetObjectCreator()
		{
			return new DeviceCreator();
		}

		/// <summary>
		/// Returns null when the wrapper is deleted or the object belongs to the excluded device
		/// class. Otherwise the native child vector is wrapped in a Collection whose DeviceCreator
		/// turns each element into a Device.
		/// </summary>
		public unsafe Collection GetSons(bool bRecursive)
		{
			ElterixDevice* actualObject = (ElterixDevice*)base.GetActualObject();
			if (actualObject != null)
			{
				if (NativeMethods.IsKindOf((CObject*)actualObject, NativeMethods.GetExcludedDeviceClass()) == 0)
				{
					NXICollection* ptr = NativeMethods.GetSonsAsVector((NreDevice*)actualObject, bRecursive);
					// GC.KeepAlive(this) keeps this wrapper reachable until the native call that
					// uses its raw pointer has returned, so it cannot be collected mid-call. The
					// same call follows native calls throughout the class.
					System.GC.KeepAlive(this);
					return new Collection(ptr, new DeviceCreator(), true);
				}
				System.GC.KeepAlive(this);
			}
			return null;
		}

		public Property GetProperty(int nPropID)
		{
			return (Property)base.GetPropertyInternalInt(nPropID);
		}

		public Property GetProperty(string strPropName)
		{
			return (Property)base.GetPropertyInternalString(strPropName);
		}

		/// <summary>
		/// Fills prices with one entry per id, using the single-id GetPrice overload. A repeated id
		/// is priced again and overwrites its own entry; entries already in the dictionary for
		/// other ids are kept.
		/// </summary>
		public static void GetPrice(List<int> prodIds, Dictionary<int, double> prices)
		{
			foreach (int current in prodIds)
			{
				prices[current] = Device.GetPrice(current);
			}
		}

		public override States State
		{
			get
			{
				// The State property holds a string. A missing property and any text other than
				// the three known values both throw, and the message includes the unexpected text.
				Property property = this.GetProperty("State");
				if (property == null)
				{
					throw new Exception("Property 'State' not available");
				}
				if ((string)property.Value == "Enabled")
				{
					return States.ELTERIX_STATE_ENABLED;
				}
				if ((string)property.Value == "Disabled")
				{
					return States.ELTERIX_STATE_DISABLED;
				}
				if ((string)property.Value == "Hidden")
				{
					return States.ELTERIX_STATE_HIDDEN;
				}
				throw new Exception("Unknown 'State' Property value: " + (string)property.Value);
			}
			// Writes the matching string into the State property. An enum value outside the three
			// cases is ignored. The setter does not check whether the State property exists.
			set
			{
				switch (value)
				{
				case States.ELTERIX_STATE_ENABLED:
					this.GetProperty("State").Value = "Enabled";
					return;
				case States.ELTERIX_STATE_DISABLED:
					this.GetProperty("State").Value = "Disabled";
					return;
				case States.ELTERIX_STATE_HIDDEN:
					this.GetProperty("State").Value = "Hidden";
					return;
				default:
					return;
				}
			}
		}

		public unsafe void ClearOptionalValues()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null)
			{
				NativeMethods.ClearOptionalValues(nreDevice);
				System.GC.KeepAlive(this);
			}
		}

		public object Value
		{
			get
			{
				// Value, Quantity, Source and Status share one pattern: the getter returns null
				// when the named property is missing, while the setter dereferences the property
				// directly.
				Property property = this.GetProperty("Value");
				if (property != null)
				{
					return property.Value;
				}
				return null;
			}
			set
			{
				this.GetProperty("Value").Value = value;
			}
		}

		public object Quantity
		{
			get
			{
				Property property = this.GetProperty("Quantity");
				if (property != null)
				{
					return property.Value;
				}
				return null;
			}
			set
			{
				this.GetProperty("Quantity").Value = value;
			}
		}

		public object Source
		{
			get
			{
				Property property = this.GetProperty("Source");
				if (property != null)
				{
					return property.Value;
				}
				return null;
			}
			set
			{
				this.GetProperty("Source").Value = value;
			}
		}

		public object Status
		{
			get
			{
				Property property = this.GetProperty("Status");
				if (property != null)
				{
					return property.Value;
				}
				return null;
			}
			set
			{
				this.GetProperty("Status").Value = value;
			}
		}

		/// <summary>
		/// Throws when the wrapper is deleted. Objects of the excluded device class give false
		/// without asking the native side.
		/// </summary>
		public unsafe bool IsOptionClass()
		{
			ElterixDevice* actualObject = (ElterixDevice*)base.GetActualObject();
			if (actualObject == null)
			{
				throw new Exception("'this' Device object deleted");
			}
			bool result;
			if (NativeMethods.IsKindOf((CObject*)actualObject, NativeMethods.GetExcludedDeviceClass()) != 0)
			{
				GC.KeepAlive(this);
				result = false;
			}
			else
			{
				bool isOptionClass = NativeMethods.IsOptionClass((NreDevice*)actualObject) != 0;
				GC.KeepAlive(this);
				result = isOptionClass;
			}
			return result;
		}

		/// <summary>
		/// After the excluded-class check, the answer depends only on Type and not on this device.
		/// </summary>
		public unsafe bool IsFieldType(int Type)
		{
			ElterixDevice* actualObject = (ElterixDevice*)base.GetActualObject();
			if (actualObject == null)
			{
				throw new Exception("'this' Device object deleted");
			}
			bool result;
			if (NativeMethods.IsKindOf((CObject*)actualObject, NativeMethods.GetExcludedDeviceClass()) != 0)
			{
				GC.KeepAlive(this);
				result = false;
			}
			else
			{
				bool isFieldType = NativeMethods.IsFieldType(Type) != 0;
				GC.KeepAlive(this);
				result = isFieldType;
			}
			return result;
		}

		/// <summary>
		/// Like IsFieldType, the answer after the excluded-class check depends only on propID.
		/// </summary>
		public unsafe bool IsPersistentProperty(int propID)
		{
			ElterixDevice* actualObject = (ElterixDevice*)base.GetActualObject();
			if (actualObject == null)
			{
				throw new Exception("'this' Device object deleted");
			}
			bool result;
			if (NativeMethods.IsKindOf((CObject*)actualObject, NativeMethods.GetExcludedDeviceClass()) != 0)
			{
				GC.KeepAlive(this);
				result = false;
			}
			else
			{
				bool isPersistent = NativeMethods.IsPersistentProperty(propID) != 0;
				GC.KeepAlive(this);
				result = isPersistent;
			}
			return result;
		}

		/// <summary>
		/// Unlike the checks above, this one requires the NreDevice class rather than rejecting the
		/// excluded class. Any other kind gives false.
		/// </summary>
		public unsafe bool IsRemovable()
		{
			ElterixDevice* actualObject = (ElterixDevice*)base.GetActualObject();
			if (actualObject == null)
			{
				throw new Exception("'this' Device object deleted");
			}
			bool result;
			if (NativeMethods.IsKindOf((CObject*)actualObject, NativeMethods.GetNreDeviceClass()) == 0)
			{
				GC.KeepAlive(this);
				result = false;
			}
			else
			{
				bool isRemovable = NativeMethods.IsRemovable((NreDevice*)actualObject) != 0;
				GC.KeepAlive(this);
				result = isRemovable;
			}
			return result;
		}

		/// <summary>
		/// Attach overloads fill in defaults and end in the fullest AttachEx overload. For example,
		/// Attach(x) goes to Attach(x, null), then Attach(x, 1, null), then AttachEx(x, 1, null,
		/// true), then AttachEx(x, 1, null, true, null). Quantity consolidation is on unless the
		/// caller chooses otherwise.
		/// </summary>
		public Collection Attach(object productIDOrName, int numOfCopies, string itemPath)
		{
			return this.AttachEx(productIDOrName, numOfCopies, itemPath, true);
		}

		public Collection Attach(object productIDOrNameOrDevice, int numOfCopies)
		{
			return this.Attach(productIDOrNameOrDevice, numOfCopies, null);
		}

		/// <summary>
		/// Attaches one copy and takes the device from the resulting collection's enumerator.
		/// Returns null when no collection comes back. The other single-device overloads below
		/// follow the same steps.
		/// </summary>
		public Device Attach(object productIDOrName, string itemPath)
		{
			Collection collection = this.Attach(productIDOrName, 1, itemPath);
			if (collection != null)
			{
				IEnumerator enumerator = collection.GetEnumerator();
				if (enumerator != null)
				{
					return (Device)enumerator.Current;
				}
			}
			return null;
		}

		public Device Attach(object productIDOrNameOrDevice)
		{
			return this.Attach(productIDOrNameOrDevice, null);
		}

		/// <summary>
		/// Attaching by catalog number and vendor turns quantity consolidation on by default, like
		/// Attach.
		/// </summary>
		public Collection AttachByCatalogAndVendor(string catalogNum, string vendorName, int numOfCopies)
		{
			return this.AttachByCatalogAndVendorEx(catalogNum, vendorName, numOfCopies, true);
		}

		public Device AttachByCatalogAndVendor(string catalogNum, string vendorName)
		{
			Collection collection = this.AttachByCatalogAndVendor(catalogNum, vendorName, 1);
			if (collection != null)
			{
				IEnumerator enumerator = collection.GetEnumerator();
				if (enumerator != null)
				{
					return (Device)enumerator.Current;
				}
			}
			return null;
		}

		/// <summary>
		/// Keeps consolidation on and passes the attach parameters through.
		/// </summary>
		public Collection AttachEx(object productIDOrName, int numOfCopies, string itemPath, AttachParams attachParams)
		{
			return this.AttachEx(productIDOrName, numOfCopies, itemPath, true, attachParams);
		}

		public Device AttachEx(object productIDOrName, string itemPath, AttachParams attachParams)
		{
			Collection collection = this.AttachEx(productIDOrName, 1, itemPath, attachParams);
			if (collection != null)
			{
				IEnumerator enumerator = collection.GetEnumerator();
				if (enumerator != null)
				{
					return (Device)enumerator.Current;
				}
			}
			return null;
		}

		public Device AttachEx(object productIDOrNameOrDevice, AttachParams attachParams)
		{
			return this.AttachEx(productIDOrNameOrDevice, null, attachParams);
		}

		/// <summary>
		/// Forwards with null attach parameters, so callers that only choose consolidation get the
		/// native defaults.
		/// </summary>
		public Collection AttachEx(object productIDOrName, int numOfCopies, string itemPath, bool bConsolidateQty)
		{
			return this.AttachEx(productIDOrName, numOfCopies, itemPath, bConsolidateQty, null);
		}

		public Device AttachEx(object productIDOrName, string itemPath, bool bConsolidateQty)
		{
			Collection collection = this.AttachEx(productIDOrName, 1, itemPath, bConsolidateQty);
			if (collection != null)
			{
				IEnumerator enumerator = collection.GetEnumerator();
				if (enumerator != null)
				{
					return (Device)enumerator.Current;
				}
			}
			return null;
		}

		public Device AttachEx(object productIDOrNameOrDevice, bool bConsolidateQty)
		{
			return this.AttachEx(productIDOrNameOrDevice, null, bConsolidateQty);
		}

		public Device AttachByCatalogAndVendorEx(string catalogNum, string vendorName, bool bConsolidateQty)
		{
			Collection collection = this.AttachByCatalogAndVendorEx(catalogNum, vendorName, 1, bConsolidateQty);
			if (collection != null)
			{
				IEnumerator enumerator = collection.GetEnumerator();
				if (enumerator != null)
				{
					return (Device)enumerator.Current;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns false for a non-NreDevice instead of asking the native side.
		/// </summary>
		public unsafe bool AmRootOrUnderScopeOrSalesBundle()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeMethods.AmRootOrUnderScopeOrSalesBundle(nreDevice) != 0;
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Throws when deleted, returns false for a non-NreDevice, and otherwise passes the force
		/// flag to the native remove as 1 or 0.
		/// </summary>
		public unsafe bool Remove(bool bForceRemove)
		{
			ElterixDevice* actualObject = (ElterixDevice*)base.GetActualObject();
			if (actualObject == null)
			{
				throw new Exception("'this' Device object deleted");
			}
			bool result;
			if (NativeMethods.IsKindOf((CObject*)actualObject, NativeMethods.GetNreDeviceClass()) == 0)
			{
				GC.KeepAlive(this);
				result = false;
			}
			else
			{
				bool removed = NativeMethods.Remove((NreDevice*)actualObject, bForceRemove ? 1 : 0) != 0;
				GC.KeepAlive(this);
				result = removed;
			}
			return result;
		}

		/// <summary>
		/// Same checks as Remove(bool), but calls the native remove overload that takes no force
		/// flag.
		/// </summary>
		public override unsafe bool Remove()
		{
			ElterixDevice* actualObject = (ElterixDevice*)base.GetActualObject();
			if (actualObject == null)
			{
				throw new Exception("'this' Device object deleted");
			}
			bool result;
			if (NativeMethods.IsKindOf((CObject*)actualObject, NativeMethods.GetNreDeviceClass()) == 0)
			{
				GC.KeepAlive(this);
				result = false;
			}
			else
			{
				bool removed = NativeMethods.Remove((NreDevice*)actualObject) != 0;
				GC.KeepAlive(this);
				result = removed;
			}
			return result;
		}

		/// <summary>
		/// Walks the path one name at a time, each Find starting from the previous result. For
		/// example, ["A","B"] gives this.Find("A").Find("B"). The loop stops once a step yields
		/// null, an empty array returns this, and a null array returns null.
		/// </summary>
		public Device Find(string[] productPath)
		{
			Device device = this;
			if (productPath == null)
			{
				return null;
			}
			for (int i = 0; i < productPath.Length; i++)
			{
				if (device == null)
				{
					break;
				}
				device = device.Find(productPath[i]);
			}
			return device;
		}

		/// <summary>
		/// Count and Sum pass a null second argument to their fuller overloads.
		/// </summary>
		public int Count()
		{
			return this.Count(null);
		}

		public double Sum(object PropNameOrID)
		{
			return this.Sum(PropNameOrID, null);
		}

		/// <summary>
		/// Gets the per-device variable store. Returns null, without throwing, when the wrapper is
		/// deleted, the object is not an NreDevice, or the context wrapper lookup gives nothing.
		/// The store is reached at a fixed byte offset inside the context wrapper, the same offset
		/// used by GetVariableByPtr, GetVariableIfInit and EngineVariable.
		/// </summary>
		public unsafe Variable Variable
		{
			get
			{
				ElterixDevice* actualObject = (ElterixDevice*)base.GetActualObject();
				if (actualObject == null)
				{
					return null;
				}
				if (NativeMethods.IsKindOf((CObject*)actualObject, NativeMethods.GetNreDeviceClass()) == 0)
				{
					GC.KeepAlive(this);
					return null;
				}
				NreApiContextWrapper* ptr = NativeMethods.GetApiContextWrapper((NreDevice*)actualObject);
				if (ptr == null)
				{
					GC.KeepAlive(this);
					return null;
				}
				Variable result = NativeMethods.GetVariableWrap((NreApiContext*)((byte*)ptr + 4));
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// Works from a raw native pointer with no managed Device. The caller's flag decides
		/// whether a missing context is created; the ByPtr getters below pass false, so they never
		/// create one.
		/// </summary>
		public static unsafe Variable GetVariableByPtr(void* pNreDevice, bool bCreateIfNotExists)
		{
			if (pNreDevice == null)
			{
				return null;
			}
			NreApiContextWrapper* ptr = NativeMethods.GetApiContextWrapper((NreDevice*)pNreDevice, bCreateIfNotExists);
			if (ptr == null)
			{
				return null;
			}
			return NativeMethods.GetVariableWrap((NreApiContext*)((byte*)ptr + 4));
		}

		/// <summary>
		/// Uses the lookup that does not create a context, so a device whose store was never set up
		/// gives null. Unlike Variable, this throws when the wrapper is deleted, because
		/// GetNreDevice throws.
		/// </summary>
		public unsafe Variable GetVariableIfInit()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			if (NativeMethods.IsKindOf((CObject*)nreDevice, NativeMethods.GetNreDeviceClass()) == 0)
			{
				GC.KeepAlive(this);
				return null;
			}
			NreApiContextWrapper* ptr = (NreApiContextWrapper*)NativeMethods.GetApiContextWrapperIfExists(nreDevice);
			if (ptr == null)
			{
				GC.KeepAlive(this);
				return null;
			}
			Variable result = NativeMethods.GetVariableWrap((NreApiContext*)((byte*)ptr + 4));
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Every read builds a new Device wrapper. Two reads therefore never return the same
		/// instance, and reference equality cannot be used to compare results. The same holds for
		/// Site, GetReference, GetSourceReference, GetRack and CloneSourceDevice.
		/// </summary>
		public unsafe Device Resolve
		{
			get
			{
				NreDevice* nreDevice = this.GetNreDevice();
				if (nreDevice == null)
				{
					return null;
				}
				NreDevice* ptr = NativeMethods.Resolve(nreDevice);
				if (ptr == null)
				{
					GC.KeepAlive(this);
					return null;
				}
				GC.KeepAlive(this);
				return new Device((NXIBase*)ptr);
			}
		}

		public unsafe Device Site
		{
			get
			{
				NreDevice* nreDevice = this.GetNreDevice();
				if (nreDevice == null)
				{
					return null;
				}
				ElterixDevice* siteRaw = NativeMethods.GetSite(nreDevice);
				if (siteRaw == null)
				{
					GC.KeepAlive(this);
					return null;
				}
				GC.KeepAlive(this);
				return new Device((NXIBase*)siteRaw);
			}
			// Passing null clears the site by sending a null pointer. The setter throws when this
			// device or a non-null site is not an NreDevice, or when the native SetSite returns 0.
			set
			{
				NreDevice* nreDevice = this.GetNreDevice();
				if (nreDevice == null)
				{
					throw new Exception("Failed to set site to device, this doesn't exist");
				}
				ElterixDevice* ptr = null;
				if (value != null)
				{
					ptr = (ElterixDevice*)value.GetNreDevice();
					if (ptr == null)
					{
						throw new Exception("Failed to set site to device, site doesn't exist");
					}
				}
				if (NativeMethods.SetSite(nreDevice, ptr) == 0)
				{
					throw new Exception("Failed to set site to device.");
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Returns null when either device is missing or is not an NreDevice, or when the native
		/// side finds no reference.
		/// </summary>
		public unsafe Device GetReference(Device source)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			if (source == null)
			{
				return null;
			}
			NreDevice* nreDevice2 = source.GetNreDevice();
			if (nreDevice2 == null)
			{
				return null;
			}
			NreDevice* ptr = NativeMethods.GetReference(nreDevice, nreDevice2);
			if (ptr == null)
			{
				GC.KeepAlive(this);
				return null;
			}
			GC.KeepAlive(this);
			return new Device((NXIBase*)ptr);
		}

		/// <summary>
		/// Same null rules as GetReference, but uses the native GetReferenceAnyway lookup.
		/// </summary>
		public unsafe Device GetReferenceForced(Device source)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			if (source == null)
			{
				return null;
			}
			NreDevice* nreDevice2 = source.GetNreDevice();
			if (nreDevice2 == null)
			{
				return null;
			}
			NreDevice* ptr = NativeMethods.GetReferenceAnyway(nreDevice, nreDevice2);
			if (ptr == null)
			{
				GC.KeepAlive(this);
				return null;
			}
			GC.KeepAlive(this);
			return new Device((NXIBase*)ptr);
		}

		/// <summary>
		/// Direction code 1 selects forward relations and 2 selects reverse relations; the four
		/// wrappers differ only in this code and in returning a collection or a single device.
		/// </summary>
		public Collection RelatedDevices(string relationName)
		{
			return this.RelatedDevices(1, relationName);
		}

		public Device RelatedDevice(string relationName)
		{
			return this.RelatedDevice(1, relationName);
		}

		public Collection RelatedDevicesReverse(string relationName)
		{
			return this.RelatedDevices(2, relationName);
		}

		public Device RelatedDeviceReverse(string relationName)
		{
			return this.RelatedDevice(2, relationName);
		}

		/// <summary>
		/// A non-NreDevice always reads as not modified.
		/// </summary>
		public unsafe bool Modified
		{
			get
			{
				NreDevice* nreDevice = this.GetNreDevice();
				if (nreDevice != null)
				{
					if (NativeMethods.GetIsModified(nreDevice) != 0)
					{
						GC.KeepAlive(this);
						return true;
					}
					GC.KeepAlive(this);
				}
				return false;
			}
		}

		/// <summary>
		/// Both SetGoto shortcuts pass false for the third argument.
		/// </summary>
		public bool SetGoto(Device srcDevice, string dx_Name)
		{
			return this.SetGoto(srcDevice, dx_Name, false);
		}

		public bool SetGoto(string uniqueID, string dx_Name)
		{
			return this.SetGoto(uniqueID, dx_Name, false);
		}

		/// <summary>
		/// Returns false, without throwing, when the wrapper is deleted or the object is not an
		/// NreDevice. The answer comes from HasFirstChild, which is queried after GetFirstChild.
		/// </summary>
		public unsafe bool HasChildren()
		{
			ElterixDevice* actualObject = (ElterixDevice*)base.GetActualObject();
			if (actualObject == null)
			{
				return false;
			}
			if (NativeMethods.IsKindOf((CObject*)actualObject, NativeMethods.GetNreDeviceClass()) == 0)
			{
				GC.KeepAlive(this);
				return false;
			}
			NativeMethods.GetFirstChild((NreDevice*)actualObject);
			if (NativeMethods.HasFirstChild((NreDevice*)actualObject) != 0)
			{
				GC.KeepAlive(this);
				return true;
			}
			GC.KeepAlive(this);
			return false;
		}

		/// <summary>
		/// False when there is no rule engine. Static, so no wrapper needs to be kept alive.
		/// </summary>
		public static unsafe bool IsValidateAllMode()
		{
			NreRuleEngine* ptr = (NreRuleEngine*)NativeMethods.GetRuleEngine();
			return ptr != null && NativeMethods.GetIsValidateEntireTreeMode(ptr) != 0;
		}

		/// <summary>
		/// Engine-wide variable store, shared by all devices rather than held per device. Returns
		/// null when there is no engine or it gives no context wrapper.
		/// </summary>
		public static unsafe Variable EngineVariable
		{
			get
			{
				NreRuleEngine* ptr = (NreRuleEngine*)NativeMethods.GetRuleEngine();
				if (ptr == null)
				{
					return null;
				}
				NreApiContextWrapper* ptr2 = NativeMethods.GetApiContextWrapper(ptr, 1);
				if (ptr2 == null)
				{
					return null;
				}
				return NativeMethods.GetVariableWrap((NreApiContext*)((byte*)ptr2 + 4));
			}
		}

		public object GetPropertyValue(int nPropID)
		{
			return this.GetPropertyValueInternal(nPropID);
		}

		public object GetPropertyValue(string strPropName)
		{
			return this.GetPropertyValueInternal(strPropName);
		}

		/// <summary>
		/// Does nothing when no engine store is available, so the value is lost without an error.
		/// </summary>
		public static void SetNreApiEngineContext(string strName, string strData)
		{
			Variable engineVariable = Device.EngineVariable;
			if (engineVariable != null)
			{
				engineVariable[strName] = strData;
			}
		}

		/// <summary>
		/// Uses the unknown failure action code when the caller gives none.
		/// </summary>
		public bool AddRuleDefenitionInfo(string className, string assemblyName, RuleOrderMode mode, bool bCheckIfExists)
		{
			return this.AddRuleDefenitionInfo(className, assemblyName, mode, RuleFailureActionCode.RULE_UNKNOWN_FAILURE_ACTION_CODE, bCheckIfExists);
		}

		public override OptionalValue[] OptionalValuesArrayEx
		{
			get
			{
				return base.OptionalValuesArrayEx;
			}
			set
			{
				base.OptionalValuesArrayEx = value;
			}
		}

		/// <summary>
		/// Writes through base.SetOptionalValuesTable instead of the base property setter.
		/// </summary>
		public override DataTable OptionalValuesTable
		{
			get
			{
				return base.OptionalValuesTable;
			}
			set
			{
				base.SetOptionalValuesTable(value);
			}
		}

		/// <summary>
		/// Returns 0.0 for a non-NreDevice, so a caller cannot tell that case apart from a real
		/// zero BOM price. GetPriceByPLID behaves the same way.
		/// </summary>
		public unsafe double GetBOMPrice()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return 0.0;
			}
			double result = NativeMethods.GetBOMPrice(nreDevice);
			GC.KeepAlive(this);
			return result;
		}

		public unsafe bool UploadToCiscoCom
		{
			get
			{
				NreDevice* nreDevice = this.GetNreDevice();
				if (nreDevice == null)
				{
					return false;
				}
				bool result = NativeMethods.GetUploadToCiscoCom(nreDevice) != 0;
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// Returns false when there is no engine; otherwise the native result is turned into bool.
		/// </summary>
		public static unsafe bool SetRefreshOutputWindow(bool bFlag)
		{
			NreRuleEngine* ptr = (NreRuleEngine*)NativeMethods.GetRuleEngine();
			if (ptr == null)
			{
				return false;
			}
			bool result = NativeMethods.SetShouldRefreshOutputWindowFlag(ptr, bFlag ? 1 : 0) != 0;
			return result;
		}

		public unsafe Device GetSourceReference()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			NreDevice* ptr = NativeMethods.GetSourceRefObject(nreDevice);
			if (ptr == null)
			{
				GC.KeepAlive(this);
				return null;
			}
			GC.KeepAlive(this);
			return new Device((NXIBase*)ptr);
		}

		/// <summary>
		/// Passes null as the last argument of ForcedAttachEx. The two-argument overload also
		/// passes a null item path.
		/// </summary>
		public Device ForcedAttach(string productIDOrName, string itemPath, int slotIndex)
		{
			return this.ForcedAttachEx(productIDOrName, itemPath, slotIndex, null);
		}

		public Device ForcedAttach(string productIDOrNameOrDevice, int slotIndex)
		{
			return this.ForcedAttach(productIDOrNameOrDevice, null, slotIndex);
		}

		/// <summary>
		/// Returns a wrapper only when a clone source exists and is itself an NreDevice; other
		/// kinds give null.
		/// </summary>
		public unsafe Device CloneSourceDevice
		{
			get
			{
				NreDevice* nreDevice = this.GetNreDevice();
				if (nreDevice == null)
				{
					return null;
				}
				ElterixDevice* cloneSrcObjectRaw = NativeMethods.GetCloneSrcObject(nreDevice);
				if (cloneSrcObjectRaw == null)
				{
					GC.KeepAlive(this);
					return null;
				}
				if (NativeMethods.IsKindOf((CObject*)cloneSrcObjectRaw, NativeMethods.GetNreDeviceClass()) == 0)
				{
					GC.KeepAlive(this);
					return null;
				}
				GC.KeepAlive(this);
				return new Device((NXIBase*)cloneSrcObjectRaw);
			}
		}

		public static unsafe bool IsCloneMode
		{
			get
			{
				NreRuleEngine* ptr = (NreRuleEngine*)NativeMethods.GetRuleEngine();
				bool result = ptr != null && NativeMethods.GetIsCloneEngineMode(ptr) != 0;
				return result;
			}
		}

		/// <summary>
		/// Calls CalculateTotalPriceEx with true.
		/// </summary>
		public double CalculateTotalPrice()
		{
			return this.CalculateTotalPriceEx(true);
		}

		public unsafe double GetPriceByPLID(int plID)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return 0.0;
			}
			double result = NativeMethods.GetPriceByPlid(nreDevice, plID);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// A non-NreDevice gives false before the link-class check. An NreDevice that is not a link
		/// device throws, and a null or non-NreDevice endpoint gives false.
		/// </summary>
		public unsafe bool IsLinkSource(Device endPoint)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			if (NativeMethods.IsKindOf((CObject*)nreDevice, NativeMethods.GetNreLinkDeviceClass()) == 0)
			{
				throw new Exception("'IsLinkSource' is not support for this object");
			}
			if (endPoint == null)
			{
				GC.KeepAlive(this);
				return false;
			}
			NreDevice* nreDevice2 = endPoint.GetNreDevice();
			if (nreDevice2 == null)
			{
				GC.KeepAlive(this);
				return false;
			}
			bool result = NativeMethods.IsLinkSource((NreLinkDevice*)nreDevice, nreDevice2) != 0;
			GC.KeepAlive(this);
			return result;
		}

		public unsafe void StoreRequirements()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null)
			{
				NativeMethods.StorePrerequisites(nreDevice);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// The recursive flag reaches the native call as 1 or 0.
		/// </summary>
		public unsafe void ForceStoreNonChangedValue(bool bReqursive)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null)
			{
				NativeMethods.StoreProtectedNonChangedValue(nreDevice, bReqursive ? 1 : 0);
				GC.KeepAlive(this);
			}
		}

		public unsafe bool AmINonInitializedConfigControl()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeMethods.AmINonInitializedConfigControl(nreDevice);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Casts the managed mode enum straight to the native one, so both enums must keep matching
		/// numeric values. Returns null when the native side gives no collection.
		/// </summary>
		public unsafe Collection GetChangedChildren(DeviceModifyMode mode)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			NXICollection* ptr = NativeMethods.GetChangedChildren(nreDevice, (NreDevice.Nre_Modify_Mode)mode);
			if (ptr == null)
			{
				GC.KeepAlive(this);
				return null;
			}
			GC.KeepAlive(this);
			return new Collection(ptr, new DeviceCreator(), true);
		}

		public unsafe void InitFindCache(bool bReq)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null)
			{
				NativeMethods.InitFindPackageCache(nreDevice, bReq);
				GC.KeepAlive(this);
			}
		}

		public unsafe bool IsEadDevice()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeMethods.GetIsEadDevice(nreDevice) != 0;
			GC.KeepAlive(this);
			return result;
		}

		public unsafe bool IsPriceListValid()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				GC.KeepAlive(this);
				return false;
			}
			bool result = NativeMethods.GetIsPriceListValid(nreDevice);
			GC.KeepAlive(this);
			return result;
		}

		public unsafe bool IsCountryValid()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				GC.KeepAlive(this);
				return false;
			}
			bool result = NativeMethods.GetIsCountryValid(nreDevice) != 0;
			GC.KeepAlive(this);
			return result;
		}

		public unsafe bool IsFlexFlagValid()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				GC.KeepAlive(this);
				return false;
			}
			bool result = NativeMethods.GetIsFlexValid(nreDevice) != 0;
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Always passes 0 as the second argument of the native validity check.
		/// </summary>
		public unsafe bool IsDeviceValid()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeMethods.IsValidDevice(nreDevice, 0) != 0;
			GC.KeepAlive(this);
			return result;
		}

		public unsafe void SetAvoidAutoSolveForPreRequsite(bool bFlag)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null)
			{
				int bFlag2 = bFlag ? 1 : 0;
				NativeMethods.SetAvoidTreeUpdateForPreRequisite(nreDevice, bFlag2);
				GC.KeepAlive(this);
			}
		}

		public unsafe bool IsVendorDeviceVisible(int VendorID)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeMethods.GetIsVendorDeviceVisible(nreDevice, VendorID) != 0;
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Returns -1 for a non-NreDevice. Otherwise the handle is read from an object embedded at
		/// a fixed byte offset inside the native device.
		/// </summary>
		public unsafe int GetDeviceIndex()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return -1;
			}
			int result = NativeMethods.GetObjectHandle((NreObject*)((byte*)nreDevice + 32));
			GC.KeepAlive(this);
			return result;
		}

		public unsafe void SetMonitorCustomChanges(bool flag)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null)
			{
				NativeMethods.SetShouldMonitorCustomChanges(nreDevice, flag);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Returns true whenever the object is an NreDevice. The native removal's own outcome is
		/// not checked.
		/// </summary>
		public unsafe bool RemoveWithSystemRelation()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			NativeMethods.RemoveDeviceWithSysRelation(nreDevice);
			GC.KeepAlive(this);
			return true;
		}

		public unsafe bool ShouldUseListBOMForRefCode()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeMethods.ShouldUseListBOMForReference(nreDevice) != 0;
			GC.KeepAlive(this);
			return result;
		}

		public unsafe bool AvoidUpload
		{
			get
			{
				NreDevice* nreDevice = this.GetNreDevice();
				if (nreDevice == null)
				{
					return false;
				}
				bool result = NativeMethods.GetShouldAvoidUpload(nreDevice);
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// Sets the quantity through the base ElterixDevice view of the native object and returns
		/// no result.
		/// </summary>
		public unsafe void ForceSetQuantity(double val)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null)
			{
				NativeMethods.SetQuantity((ElterixDevice*)nreDevice, val);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Does nothing when this is not an NreDevice or there is no rule engine. The engine, not
		/// the device, records the mark.
		/// </summary>
		public unsafe void MarkAsValid()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null)
			{
				NreRuleEngine* ptr = (NreRuleEngine*)NativeMethods.GetRuleEngine();
				if (ptr != null)
				{
					NativeMethods.MarkDeviceValid(ptr, (ElterixDevice*)nreDevice);
				}
			}
			GC.KeepAlive(this);
		}

		public unsafe int GetServiceDurationInMonth()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return 0;
			}
			int result = NativeMethods.GetServiceDurationInMonth(nreDevice);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// The native value is a double, and the cast truncates toward zero: 2.9 becomes 2 and -1.5
		/// becomes -1. Values outside the int range do not give a meaningful result. The 0 argument
		/// is fixed.
		/// </summary>
		public unsafe int GetIntAccumulatedQuantityForBOM()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return 0;
			}
			double quantity = NativeMethods.GetAccumulatedQuantityForBOM(nreDevice, 0);
			GC.KeepAlive(this);
			return (int)quantity;
		}

		public unsafe bool GetIsExternalSystemSelected()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			int isExtSys = NativeMethods.GetIsExtSys(nreDevice);
			GC.KeepAlive(this);
			return isExtSys != 0;
		}

		/// <summary>
		/// Only a native result of exactly 1 counts as true; any other nonzero value gives false.
		/// IsBundleExpanded uses the same test.
		/// </summary>
		public unsafe bool QuantityAllowedAndNoConnection()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeMethods.IsQtyAllow(nreDevice) == 1;
			GC.KeepAlive(this);
			return result;
		}

		public unsafe bool IsBundleExpanded()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeMethods.GetBundleExpandedFlag((NXIDevice*)nreDevice) == 1;
			GC.KeepAlive(this);
			return result;
		}

		public unsafe void SetAvoidConsiderChildrenForFindChildQuantityDevice(bool flag)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null)
			{
				NativeMethods.AvoidConsiderChildrenForFindChildQuantityDevice(nreDevice, flag);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Write-only. The value is stored as an attribute under the "Asset Management" group.
		/// </summary>
		public string LastValidationTime
		{
			set
			{
				this.SetAttributeValue("Asset Management", "LastValidationTime", value);
			}
		}

		/// <summary>
		/// Returns false when the item is null or either side is not an NreDevice. startPoint is
		/// passed to the native call unchanged.
		/// </summary>
		public unsafe bool AddToRack(Device itemToAdd, int startPoint)
		{
			if (itemToAdd == null)
			{
				return false;
			}
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			NreDevice* nreDevice2 = itemToAdd.GetNreDevice();
			if (nreDevice2 == null)
			{
				return false;
			}
			int added = NativeMethods.AddToParent(nreDevice, nreDevice2, startPoint);
			GC.KeepAlive(this);
			return added != 0;
		}

		public unsafe void RemoveFromRack()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null)
			{
				NativeMethods.DetachFrom(nreDevice);
				GC.KeepAlive(this);
			}
		}

		public unsafe Device GetRack()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			NreDevice* ptr = NativeMethods.ParentAs(nreDevice);
			if (ptr == null)
			{
				GC.KeepAlive(this);
				return null;
			}
			GC.KeepAlive(this);
			return new Device((NXIBase*)ptr);
		}

		/// <summary>
		/// The action, service info and service behavior are kept in the per-device Variable under
		/// dot-prefixed keys. The static ByPtr readers must use the same key text. These setters
		/// throw when Variable returns null.
		/// </summary>
		public void RegisterPostModifyAction(Action<Device> method)
		{
			this.Variable[".PostModifyAction"] = method;
		}

		public void SetServiceInfo(object serviceInfo)
		{
			this.Variable[".ServiceInfo"] = serviceInfo;
		}

		public object GetServiceInfo()
		{
			return this.Variable[".ServiceInfo"];
		}

		/// <summary>
		/// Reads without creating a store, so a device whose context was never created gives null.
		/// </summary>
		public static unsafe object GetServiceInfoByPtr(void* pNreDevice)
		{
			Variable variableByPtr = Device.GetVariableByPtr(pNreDevice, false);
			if (variableByPtr == null)
			{
				return null;
			}
			return variableByPtr[".ServiceInfo"];
		}

		public void SetServiceBehavior(object @object)
		{
			this.Variable[".ServiceBehavior"] = @object;
		}

		public static unsafe object GetServiceBehaviorPtr(void* pNreDevice)
		{
			Variable variableByPtr = Device.GetVariableByPtr(pNreDevice, false);
			if (variableByPtr == null)
			{
				return null;
			}
			return variableByPtr[".ServiceBehavior"];
		}

		/// <summary>
		/// Returns null, without throwing, when the wrapper is deleted. An object already of the
		/// library base class is returned as is. Otherwise it must be an NreDevice, and the full
		/// library view is tried before the light one. The light lookup's result is returned even
		/// when it is null.
		/// </summary>
		internal unsafe NreLibraryDeviceBase* GetNreLibraryDeviceBase()
		{
			NXIBase* actualObject = (NXIBase*)base.GetActualObject();
			if (actualObject == null)
			{
				return null;
			}
			if (NativeMethods.IsKindOf((CObject*)actualObject, NativeMethods.GetNreLibraryDeviceBaseClass()) != 0)
			{
				GC.KeepAlive(this);
				return (NreLibraryDeviceBase*)actualObject;
			}
			if (NativeMethods.IsKindOf((CObject*)actualObject, NativeMethods.GetNreDeviceClass()) == 0)
			{
				GC.KeepAlive(this);
				return null;
			}
			NreLibraryDevice* ptr = NativeMethods.AsLibDevice((NreDevice*)actualObject);
			if (ptr != null)
			{
				GC.KeepAlive(this);
				return (NreLibraryDeviceBase*)ptr;
			}
			NreLibraryLightDevice* result = NativeMethods.AsLibLightDevice((NreDevice*)actualObject);
			GC.KeepAlive(this);
			return (NreLibraryDeviceBase*)result;
		}

		/// <summary>
		/// Central pointer accessor: throws when the wrapper is deleted and returns null when the
		/// object is not an NreDevice. Callers above only check for the null case, so deletion
		/// reaches them as an exception.
		/// </summary>
		internal unsafe NreDevice* GetNreDevice()
		{
			ElterixDevice* actualObject = (ElterixDevice*)base.GetActualObject();
			if (actualObject == null)
			{
				throw new Exception("'this' Device object deleted");
			}
			if (NativeMethods.IsKindOf((CObject*)actualObject, NativeMethods.GetNreDeviceClass()) == 0)
			{
				GC.KeepAlive(this);
				return null;
			}
			GC.KeepAlive(this);
			return (NreDevice*)actualObject;
		}

		/// <summary>
		/// Maps each managed failure action code to the native code of the same name. Any value not
		/// listed maps to the unknown code.
		/// </summary>
		internal ElterixFailureActionCode ConvertFailureActionCode(RuleFailureActionCode code)
		{
			switch (code)
			{
			case RuleFailureActionCode.RULE_UNKNOWN_FAILURE_ACTION_CODE:
				return ElterixFailureActionCode.ELTERIX_RULE_UNKNOWN_FAILURE_ACTION_CODE;
			case RuleFailureActionCode.RULE_INVALIDITY_FAILURE:
				return ElterixFailureActionCode.ELTERIX_RULE_INVALIDITY_FAILURE;
			case RuleFailureActionCode.RULE_WARNING_FAILURE:
				return ElterixFailureActionCode.ELTERIX_RULE_WARNING_FAILURE;
			case RuleFailureActionCode.RULE_QTY_BOUNDARY_FAILURE:
				return ElterixFailureActionCode.ELTERIX_RULE_QTY_BOUNDARY_FAILURE;
			case RuleFailureActionCode.RULE_ABORT_CURRENT_RULE:
				return ElterixFailureActionCode.ELTERIX_RULE_ABORT_CURRENT_RULE;
			case RuleFailureActionCode.RULE_SKIP_SUCCESSFUL_RULES:
				return ElterixFailureActionCode.ELTERIX_RULE_SKIP_SUCCESSFUL_RULES;
			default:
				return ElterixFailureActionCode.ELTERIX_RULE_UNKNOWN_FAILURE_ACTION_CODE;
			}
		}

		public delegate bool PostCopyContentMethod(Device destDevice);
	}
}
