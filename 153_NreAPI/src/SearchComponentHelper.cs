using System;
using System.Collections.Generic;
using System.Linq;

namespace NreAPI
{
	/// <summary>
	/// Searches of the product catalogue and of the configured device tree: the options a
	/// device's option classes offer, the devices configured along a path or meeting criteria,
	/// and the products the engine leaves out of proposals.
	/// Criteria keys: propName and propVal (a product property and its value), ocpropName and
	/// ocpropVal (a property of the option class and its value); a value left out matches any.
	/// </summary>
	public partial class SearchComponentHelper
	{
		/// <summary>
		/// The products the device's option classes offer (and, when recursive, what those
		/// products offer in turn), each with the path to its option class.
		/// </summary>
		public static unsafe IEnumerable<SearchComponentNode> SearchOptionsByCriteria(Device device, Dictionary<string, string> criteria, bool bRecursive = false)
		{
			NreDevice* nreDevice = (device != null) ? device.GetNreDevice() : null;
			if (nreDevice == null)
			{
				return new List<SearchComponentNode>();
			}
			return NativeCatalog.SearchOptions(nreDevice, criteria, bRecursive)
				.Select(cur => new SearchComponentNode { ID = cur.ID, Path = cur.Path }).ToList();
		}

		/// <summary>
		/// The devices below the device that were configured along the path.
		/// </summary>
		public static unsafe IEnumerable<Device> SearchComponents(Device device, IEnumerable<int> itemPath)
		{
			NreDevice* nreDevice = (device != null) ? device.GetNreDevice() : null;
			return Devices((nreDevice != null) ? NativeCatalog.SearchComponents(nreDevice, itemPath) : null);
		}

		/// <summary>
		/// The devices below the device whose product and option class meet the criteria.
		/// </summary>
		public static unsafe IEnumerable<Device> SearchComponentsByCriteria(Device device, Dictionary<string, string> criteria)
		{
			NreDevice* nreDevice = (device != null) ? device.GetNreDevice() : null;
			return Devices((nreDevice != null) ? NativeCatalog.SearchComponentsByCriteria(nreDevice, criteria) : null);
		}

		/// <summary>
		/// A product that cannot be ordered (unknown to the library, or end of life).
		/// </summary>
		public static bool ShouldBeIgnored(int productID)
		{
			return NativeCatalog.ShouldBeIgnored(productID);
		}

		public static bool ShouldBeIgnored(Device device)
		{
			return device != null && ShouldBeIgnored(device.ProductID);
		}

		/// <summary>
		/// Where a product proposed for the device goes: null when its path's option class is the
		/// device's own; else the device below it to attach to, or, when there is none, the
		/// product that has to be added first.
		/// </summary>
		public static unsafe ParentCandidate GetQuantityParent(Device device, int productID, IEnumerable<int> itemPath)
		{
			NreDevice* nreDevice = (device != null) ? device.GetNreDevice() : null;
			NreDevice* attachTo;
			int parentProductID;
			if (nreDevice == null || !NativeCatalog.GetQuantityParent(nreDevice, productID, itemPath, out attachTo, out parentProductID))
			{
				return null;
			}
			return new ParentCandidate
			{
				ProductID = parentProductID,
				AttachTo = (attachTo != null) ? new Device((NXIBase*)attachTo) : null,
				Path = itemPath
			};
		}

		/// <summary>
		/// Devices configured in an option class of a device that sits inside another with a
		/// quantity above 1: which of its units they belong to cannot be told.
		/// </summary>
		public static unsafe IEnumerable<Device> CollectParentByQuantityAndOptionClassSecondLevelViolated(Device device)
		{
			NreDevice* nreDevice = (device != null) ? device.GetNreDevice() : null;
			return Devices((nreDevice != null) ? NativeCatalog.CollectSecondLevelUnderQuantity(nreDevice) : null);
		}

		private static unsafe IEnumerable<Device> Devices(NXICollection* found)
		{
			if (found == null)
			{
				return new List<Device>();
			}
			return new ElterixAPI.Collection(found, new DeviceCreator(), true).Cast<Device>().ToList();
		}
	}
}
