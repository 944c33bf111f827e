using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using ElterixAPI;

namespace NreAPI
{
	public partial class BoundObject
	{
		/// <summary>
		/// The text of the bound device's attribute of that name; empty when unbound or missing.
		/// </summary>
		public string GetValue(string attrName)
		{
			Device device = this.SourceDevice;
			Attribute attribute = (device != null) ? device.GetAttribute(attrName) : null;
			return (attribute != null) ? attribute.SafeValue.ToString() : "";
		}

		/// <summary>
		/// Sets the bound device's attribute of that name (adding it when missing) and tells the
		/// properties that show it.
		/// </summary>
		public void SetValue(string attrName, string attrVal)
		{
			Device device = this.SourceDevice;
			if (device == null)
			{
				throw new Exception("SetValue is not supported on an unbound object");
			}
			Attribute attribute = device.GetAttribute(attrName);
			if (attribute != null)
			{
				attribute.Value = attrVal;
			}
			else
			{
				device.SetAttributeValue(null, attrName, attrVal);
			}
			List<string> notifyNames = Module1.GetNotifyNames(GetType(), attrName);
			if (notifyNames != null)
			{
				foreach (string name in notifyNames)
				{
					RaisePropertyChanged(name);
				}
			}
		}
	}

	public partial class BoundObjectFactory<T, colType>
	{
		/// <summary>
		/// A collection of bound objects, one for each of the device's physical children (or, for
		/// site content, each device at its site) the entity's filter lets through.
		/// </summary>
		internal unsafe BoundCollection<colType> BindCollection(Device device, BoundEntity<T, colType> entity)
		{
			BoundCollection<colType> collection = new BoundCollection<colType>();
			collection.m_content = new ObservableCollection<BoundObject>();
			collection.m_BoundEntity = entity;
			foreach (Device son in BoundDevices.Of(device, entity.m_Type, entity.m_filterMethod))
			{
				AddDeviceToCollectionInternal(son.GetNreDevice(), collection, true);
			}
			return collection;
		}
	}

	public partial class BoundObjectFactory2<T>
	{
		internal BoundCollection2<T> BindCollection(Device device, BoundEntity2<T> entity)
		{
			BoundCollection2<T> collection = new BoundCollection2<T>();
			collection.m_BoundEntity = entity;
			foreach (Device son in BoundDevices.Of(device, entity.m_Type, entity.m_filterMethod))
			{
				T item = GenerateObjectInternal();
				BoundObject bound = item as BoundObject;
				if (bound != null)
				{
					bound.BindToDevice(son);
				}
				collection.AddInternal(item);
			}
			return collection;
		}
	}

	public partial class BoundEntity<T, colType>
	{
		internal BoundEntity(BoundObjectFactory<T, colType> factory, Device device, BoundEntityType type, Device.BoolDeviceMethod filterMethod)
		{
			m_Factory = factory;
			m_Device = device;
			m_Type = type;
			m_filterMethod = filterMethod;
			m_collection = null;
		}
	}

	public partial class BoundEntity2<T>
	{
		internal BoundEntity2(BoundObjectFactory2<T> factory, Device device, BoundEntityType type, Device.BoolDeviceMethod filterMethod)
		{
			m_Factory = factory;
			m_Device = device;
			m_Type = type;
			m_filterMethod = filterMethod;
			m_collection = null;
		}
	}

	/// <summary>
	/// The devices a bound entity follows: the physical children of its device, or the devices
	/// whose site it is; each passed through the entity's filter.
	/// </summary>
	internal static class BoundDevices
	{
		internal static List<Device> Of(Device device, BoundEntityType type, Device.BoolDeviceMethod filter)
		{
			List<Device> result = new List<Device>();
			if (device == null)
			{
				return result;
			}
			Collection sons = device.GetSons(type == BoundEntityType.BoundEntityTypeSiteContent);
			if (sons == null)
			{
				return result;
			}
			foreach (Device son in sons)
			{
				if (type == BoundEntityType.BoundEntityTypeSiteContent && !son.Site.Equals(device))
				{
					continue;
				}
				if (filter == null || filter(son))
				{
					result.Add(son);
				}
			}
			return result;
		}
	}
}
