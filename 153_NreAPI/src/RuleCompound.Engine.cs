using System;

namespace NreAPI
{
	public partial class RuleCompound
	{
		/// <summary>
		/// The engine's call once a generator rule has run on a device: the native list of the rule
		/// definitions the device's compound holds (each rule's creator at +24), or zero.
		/// </summary>
		internal static unsafe IntPtr GetCompoundRules(Device device)
		{
			RuleCompound compound = (device != null) ? GetComponnd(device.Variable) : null;
			return (compound != null) ? (IntPtr)compound.m_pRules : IntPtr.Zero;
		}
	}
}
