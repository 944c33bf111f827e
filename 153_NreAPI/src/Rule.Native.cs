using ElterixAPI;
using System;
using System.Collections.Generic;

namespace NreAPI
{
	public partial class Rule
	{
		/// <summary>
		/// The device the rule is evaluated on; null outside a rule run.
		/// </summary>
		public unsafe Device ThisDevice
		{
			get
			{
				IntPtr hClrRuleRuntime = GetClrRuleRuntime();
				if (hClrRuleRuntime == IntPtr.Zero)
				{
					return null;
				}
				IntPtr hDevice = ClrRuleRuntime.ElterixRuleGetDevice(hClrRuleRuntime);
				System.GC.KeepAlive(this);
				return (hDevice != IntPtr.Zero) ? new Device((void*)hDevice) : null;
			}
		}

		/// <summary>
		/// The device at the top of ThisDevice's tree (the one placed in the drawing).
		/// </summary>
		public Device RootDevice
		{
			get
			{
				Device device = ThisDevice;
				while (device != null)
				{
					Device parent = device.GetRack();
					if (parent == null)
					{
						break;
					}
					device = parent;
				}
				return device;
			}
		}

		/// <summary>
		/// The message the engine shows for this rule's failure.
		/// </summary>
		public void SetRuleTitle(string title)
		{
			IntPtr hClrRuleRuntime = GetClrRuleRuntime();
			if (hClrRuleRuntime != IntPtr.Zero)
			{
				ClrRuleRuntime.ElterixRuleSetTitle(hClrRuleRuntime, title);
			}
			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Proposes adding a library item, named by product id, to the device. The item path is
		/// where the item goes under the device; the engine attaches it there when it applies the
		/// correction.
		/// </summary>
		public unsafe void AppendToAddList(Device CurDevice, int productID, IEnumerable<int> itemPath, int quantity, Boolean bQtyReadOnly)
		{
			if (CurDevice == null)
			{
				return;
			}
			IntPtr hDeviceCurrent = (IntPtr)CurDevice.GetNreDevice();
			if (hDeviceCurrent == IntPtr.Zero)
			{
				return;
			}
			IntPtr pDeviceLib = (IntPtr)NativeDevices.GetLibraryDeviceById(productID);
			if (pDeviceLib == IntPtr.Zero)
			{
				return;
			}
			IntPtr hNREFSE = GetNreFailedStatementExt();
			if (hNREFSE != IntPtr.Zero)
			{
				NreFailedStatementExt.AddToAddList(hNREFSE, hDeviceCurrent, pDeviceLib, quantity, bQtyReadOnly);
			}
			System.GC.KeepAlive(this);
		}
	}

	public partial class RuleCompound
	{
		/// <summary>
		/// A compound owns a native list of rule definitions, filled by AddRuleDefenition.
		/// </summary>
		public unsafe RuleCompound()
		{
			m_pRules = NativeDevices.Rules_Construct();
		}

		private unsafe void ReleaseNative()
		{
			Rules* rules = m_pRules;
			m_pRules = null;
			if (rules != null)
			{
				NativeDevices.Rules_Destroy(rules);
			}
		}
	}

	public partial class Option
	{
		/// <summary>
		/// The option's error-prevention data (valid flag and quantity limits), or null.
		/// </summary>
		protected unsafe ElterixErrorPreventionData* GetErrorPreventionData()
		{
			return (m_pAction != null) ? NativeOptions.GetErrorPreventionData(m_pAction) : null;
		}
	}
}
