using System;

namespace NreAPI
{
	/// <summary>
	/// What a rule reports to the engine beside its title and lists: its error message and the
	/// quantities its add and remove lists fall short by; and the device being configured while
	/// options are checked.
	/// </summary>
	public partial class Rule
	{
		public void SetErrorMsg(string message)
		{
			IntPtr hClrRuleRuntime = GetClrRuleRuntime();
			if (hClrRuleRuntime != IntPtr.Zero)
			{
				NativeCatalog.Runtime_SetErrorMessage(hClrRuleRuntime, message);
			}
			System.GC.KeepAlive(this);
		}

		/// <summary>Shows a message to the user (the host puts it in front of the user).</summary>
		public void UserMessage(string message)
		{
			NativeCatalog.Host_UserMessage(message);
		}

		public void SetFailedQtyForAddList(int quantity)
		{
			IntPtr hClrRuleRuntime = GetClrRuleRuntime();
			if (hClrRuleRuntime != IntPtr.Zero)
			{
				NativeCatalog.Runtime_SetFailedQuantity(hClrRuleRuntime, true, quantity);
			}
			System.GC.KeepAlive(this);
		}

		public void SetFailedQtyForRemoveList(int quantity)
		{
			IntPtr hClrRuleRuntime = GetClrRuleRuntime();
			if (hClrRuleRuntime != IntPtr.Zero)
			{
				NativeCatalog.Runtime_SetFailedQuantity(hClrRuleRuntime, false, quantity);
			}
			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// The device being configured when options are checked (ThisDevice is the one the rule
		/// belongs to); ThisDevice otherwise; null outside a rule run.
		/// </summary>
		public unsafe Device CurrentDevice
		{
			get
			{
				IntPtr hClrRuleRuntime = GetClrRuleRuntime();
				if (hClrRuleRuntime == IntPtr.Zero)
				{
					return null;
				}
				IntPtr hDevice = NativeCatalog.Runtime_GetCurrentDevice(hClrRuleRuntime);
				System.GC.KeepAlive(this);
				return (hDevice != IntPtr.Zero) ? new Device((void*)hDevice) : null;
			}
		}
	}
}
