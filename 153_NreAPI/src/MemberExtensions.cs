using System;
using System.Globalization;
using ElterixAPI;

namespace NreAPI
{
	/// <summary>
	/// Members callers use on ElterixAPI's IDevice and on Variable that those types do not declare:
	/// a device's Name, and the Map form of a variable's indexer (the indexer is named Map).
	/// </summary>
	public static class MemberExtensions
	{
		extension(IDevice device)
		{
			/// <summary>
			/// The device's name (its Name property); empty without one.
			/// </summary>
			public unsafe string Name
			{
				get
				{
					Device wrapper = device as Device ?? new Device(device.GetActualObject());
					object value = wrapper.GetPropertyValue("Name");
					return (value == null) ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
				}
			}

			/// <summary>
			/// A device of the project (Device.IsPhysical).
			/// </summary>
			public unsafe bool IsPhysical()
			{
				return (device as Device ?? new Device(device.GetActualObject())).IsPhysical();
			}
		}

		extension(Variable variable)
		{
			public Variable Map
			{
				get { return variable; }
			}
		}
	}
}
