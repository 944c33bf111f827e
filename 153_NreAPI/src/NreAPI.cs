/*
 * Wraps native network-configuration objects, held by raw pointer, in managed classes: ports and
 * their general settings, IPv4/IPv6 address containers, VLAN lists and a VLAN manager. Most
 * wrapper members forward a read or write to the native object and return a fixed fallback (zero,
 * false, -1, null or an empty string) when the stored pointer is null. Most of them also call
 * GC.KeepAlive after the native call. PortConfig is the hub: on each access it builds new
 * container and general-settings wrappers over its native config, and ConvertToPorts builds
 * PortConfig objects by walking a native linked list. The Temp classes hold plain managed values
 * with no native object behind them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Drawing;
using System.Security.Principal;
using System.Security;
namespace NreAPI
{
	/// <summary>
	/// Common shape for a native-backed address (IPvAddress) and a managed-only one
	/// (IPvTempAddress), so callers can handle both the same way.
	/// </summary>
	public abstract class IIPvAddress
	{
		public abstract string Address { get; set; }

		public abstract int Prefix { get; set; }

		/// <summary>
		/// The getter's bool is marshalled as a single byte (U1), as are the other bools in this
		/// namespace.
		/// </summary>
		public abstract bool MasterIP { [return: MarshalAs(UnmanagedType.U1)] get; }

		public abstract int MaxPrefix { get; }
	}

	public partial class IPvAddress : IIPvAddress
	{
		/// <summary>
		/// A null pointer means there is no native address: Prefix then reads 0 and ignores writes.
		/// </summary>
		private unsafe IAddress* m_pAddress;

		public override unsafe int Prefix
		{
			get
			{
				if (this.m_pAddress == null)
				{
					return 0;
				}
				int prefix = this.m_pAddress->get_Prefix();
				// Keeps this wrapper reachable until the native call has returned, so it cannot be
				// collected while its pointer is in use; the same pattern appears after every
				// native call below that has it.
				GC.KeepAlive(this);
				return prefix;
			}
			set
			{
				if (this.m_pAddress != null)
				{
					this.m_pAddress->set_Prefix(value);
				}
			}
		}

		/// <summary>
		/// Returns the stored native pointer unchanged, possibly null, with no KeepAlive; the
		/// caller is responsible for how long it uses the pointer.
		/// </summary>
		public unsafe IAddress* GetSource()
		{
			return this.m_pAddress;
		}
	}

	public partial class IPvTempAddress : IIPvAddress
	{
		/// <summary>
		/// Plain managed fields; nothing here touches native memory.
		/// </summary>
		private string m_Address;

		private int m_Prefix;

		private bool m_bMasterIP;

		public override string Address
		{
			get
			{
				return this.m_Address;
			}
			set
			{
				this.m_Address = value;
			}
		}

		public override int Prefix
		{
			get
			{
				return this.m_Prefix;
			}
			set
			{
				this.m_Prefix = value;
			}
		}

		public override bool MasterIP
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.m_bMasterIP;
			}
		}

		/// <summary>
		/// MasterIP has no setter, so this method is the only way to change it.
		/// </summary>
		public void SetMasterIP([MarshalAs(UnmanagedType.U1)] bool value)
		{
			this.m_bMasterIP = value;
		}

		/// <summary>
		/// Always -1. A temp address has no limit of its own, and AddressValidator.MaxPrefix also
		/// returns -1 when it has no native validator.
		/// </summary>
		public override int MaxPrefix
		{
			get
			{
				return -1;
			}
		}
	}

	public partial class AddressValidator : IDisposable
	{
		/// <summary>
		/// Stored as given by the constructor; the native object is not freed by this class,
		/// because Dispose(bool) is empty.
		/// </summary>
		private unsafe CIPAddressValidator* m_pValidator;

		public unsafe AddressValidator(CIPAddressValidator* pValidator)
		{
			this.m_pValidator = pValidator;
		}

		public unsafe int MaxPrefix
		{
			get
			{
				if (this.m_pValidator == null)
				{
					return -1;
				}
				int maxPrefix = this.m_pValidator->get_MaxPrefix();
				GC.KeepAlive(this);
				return maxPrefix;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public abstract partial class IPContainer
	{
		/// <summary>
		/// Both pointers are kept exactly as passed in; either may be null.
		/// </summary>
		protected unsafe IIPvContaner* m_pAddresses;

		protected unsafe ILinkDataContainer* m_pLinkDataContainer;

		public unsafe IPContainer(IIPvContaner* pIPContainer, ILinkDataContainer* pLinkDataContainer)
		{
			this.m_pAddresses = pIPContainer;
			this.m_pLinkDataContainer = pLinkDataContainer;
		}

		public abstract IPvAddress Add(IPvTempAddress address);

		/// <summary>
		/// Returns a fixed 100 regardless of any native state, unlike VlanContainer.GetMaxLimit,
		/// which asks native code.
		/// </summary>
		public static int GetMaxLimit()
		{
			return 100;
		}
	}

	public partial class IPv6Container : IPContainer
	{
		public unsafe string LinkLocalAddress
		{
			get
			{
				if (this.m_pAddresses != null)
				{
					// Steps back 40 bytes from the stored pointer and treats the result as the
					// enclosing CIPv6Contaner. The getter and setter of ShowLinkLocalAddress
					// repeat the same adjustment, so any change to it must be made in all three
					// places.
					CIPv6Contaner* container = (CIPv6Contaner*)((byte*)this.m_pAddresses - 40);
					if (container != null)
					{
						CLinkLocalAddress* linkLocal = container->get_LinkLocalAddress();
						if (linkLocal != null)
						{
							// Copies the native UCS-2 text into a new managed string.
							string result = new string(linkLocal->get_Address()->ucs2());
							GC.KeepAlive(this);
							return result;
						}
					}
				}
				GC.KeepAlive(this);
				// Falls back to an empty string, whereas GeneralPortConfig's text properties fall
				// back to null.
				return string.Empty;
			}
		}

		public unsafe bool ShowLinkLocalAddress
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				if (this.m_pAddresses != null)
				{
					CIPv6Contaner* container = (CIPv6Contaner*)((byte*)this.m_pAddresses - 40);
					if (container != null)
					{
						CLinkLocalAddress* linkLocal = container->get_LinkLocalAddress();
						if (linkLocal != null)
						{
							bool showLinkLocalAddress = linkLocal->get_ShowLinkLocalAddress();
							GC.KeepAlive(this);
							return showLinkLocalAddress;
						}
					}
				}
				GC.KeepAlive(this);
				return false;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				// If any pointer in the chain is null, the value is dropped silently.
				if (this.m_pAddresses != null)
				{
					CIPv6Contaner* container = (CIPv6Contaner*)((byte*)this.m_pAddresses - 40);
					if (container != null)
					{
						CLinkLocalAddress* linkLocal = container->get_LinkLocalAddress();
						if (linkLocal != null)
						{
							linkLocal->set_ShowLinkLocalAddress(value);
						}
					}
				}
				GC.KeepAlive(this);
			}
		}
	}

	public abstract class IVlan
	{
		/// <summary>
		/// Property names such as Lable are part of the abstract contract and must match in every
		/// subclass.
		/// </summary>
		public abstract string Lable { get; set; }

		public abstract int Id { get; set; }

		public abstract Color VlanColor { get; set; }

		public abstract string ServiceName { get; set; }
	}

	public partial class Vlan : IVlan
	{
		private unsafe NreVlan* m_pVlan;

		public unsafe NreVlan* GetSource()
		{
			return this.m_pVlan;
		}
	}

	/// <summary>
	/// Managed-only VLAN data. It can be filled in before any native VLAN exists.
	/// </summary>
	public class VlanTemp : IVlan
	{
		private string m_Lable;

		private int m_Id;

		private string m_ServiceName;

		private Color m_VlanColor;

		public override string Lable
		{
			get
			{
				return this.m_Lable;
			}
			set
			{
				this.m_Lable = value;
			}
		}

		public override int Id
		{
			get
			{
				return this.m_Id;
			}
			set
			{
				this.m_Id = value;
			}
		}

		public override Color VlanColor
		{
			get
			{
				return this.m_VlanColor;
			}
			set
			{
				this.m_VlanColor = value;
			}
		}

		public override string ServiceName
		{
			get
			{
				return this.m_ServiceName;
			}
			set
			{
				this.m_ServiceName = value;
			}
		}
	}

	public partial class VlanManager : IDisposable
	{
		internal unsafe CVlanMgr* m_pVlans;

		/// <summary>
		/// Set to true by Create; the public constructor lets the caller choose.
		/// </summary>
		internal bool m_bselfDestroy;

		/// <summary>
		/// Takes an untyped pointer, casts it to the native VLAN manager and always marks the
		/// wrapper as self-destroying.
		/// </summary>
		public unsafe static VlanManager Create(void* ptr)
		{
			return new VlanManager((CVlanMgr*)ptr, true);
		}

		public unsafe VlanManager(CVlanMgr* pVlans, [MarshalAs(UnmanagedType.U1)] bool selfDestroy)
		{
			this.m_pVlans = pVlans;
			this.m_bselfDestroy = selfDestroy;
		}

		private void Destroy()
		{
			this.Release();
		}

		/// <summary>
		/// Does nothing when there is no native manager.
		/// </summary>
		public unsafe void ClearAll()
		{
			if (this.m_pVlans != null)
			{
				this.m_pVlans->ClearAll();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Static, so no manager instance is needed; it forwards the id to the native static check.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsReservedVlanId(int id)
		{
			return CVlanMgr.IsReservedVlanId(id);
		}

		public unsafe int FreeVlanId
		{
			get
			{
				if (this.m_pVlans != null)
				{
					int freeVlanId = this.m_pVlans->get_FreeVlanId();
					GC.KeepAlive(this);
					return freeVlanId;
				}
				GC.KeepAlive(this);
				// -1 signals that no manager is attached.
				return -1;
			}
		}

		public unsafe bool IsFull
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				if (this.m_pVlans != null)
				{
					bool isFull = this.m_pVlans->get_IsFull();
					GC.KeepAlive(this);
					return isFull;
				}
				GC.KeepAlive(this);
				// Reports full when no manager is attached, so callers will not try to add VLANs
				// to nothing.
				return true;
			}
		}

		/// <summary>
		/// Both branches end in Release: disposing goes through Destroy, while the finalizer path
		/// calls Release directly.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.Destroy();
			}
			else
			{
				this.Release();
			}
		}

		/// <summary>
		/// Standard dispose pattern. Suppressing finalization stops a second Release from the
		/// finalizer path once Dispose has run.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public partial class VlanContainer
	{
		private unsafe CVlanContaner* m_pPortVlans;

		public unsafe VlanContainer(CVlanContaner* pPortVlans)
		{
			this.m_pPortVlans = pPortVlans;
		}

		public unsafe bool Trunk
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				if (this.m_pPortVlans == null)
				{
					return false;
				}
				bool trunk = this.m_pPortVlans->get_Trunk();
				GC.KeepAlive(this);
				return trunk;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (this.m_pPortVlans != null)
				{
					this.m_pPortVlans->set_Trunk(value);
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Unlike IPContainer.GetMaxLimit, this limit comes from native code.
		/// </summary>
		public static int GetMaxLimit()
		{
			return CVlanContaner.GetMaxLimit();
		}
	}

	public partial class GeneralPortConfig : IDisposable
	{
		private unsafe CGeneralPortConfig* m_pPortConfig;

		public unsafe GeneralPortConfig(CGeneralPortConfig* Config)
		{
			this.m_pPortConfig = Config;
		}

		/// <summary>
		/// Empty, so disposing a GeneralPortConfig frees nothing native.
		/// </summary>
		private void ReleaseResources()
		{
		}

		public unsafe bool IsDuty
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				if (this.m_pPortConfig == null)
				{
					return false;
				}
				bool isDuty = this.m_pPortConfig->get_IsDuty();
				GC.KeepAlive(this);
				return isDuty;
			}
		}

		public unsafe bool Aggregated
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				if (this.m_pPortConfig == null)
				{
					return false;
				}
				bool aggregated = this.m_pPortConfig->get_Aggregated();
				GC.KeepAlive(this);
				return aggregated;
			}
		}

		public unsafe bool Switched
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				if (this.m_pPortConfig == null)
				{
					return false;
				}
				bool switched = this.m_pPortConfig->get_Switched();
				GC.KeepAlive(this);
				return switched;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (this.m_pPortConfig != null)
				{
					this.m_pPortConfig->set_Switched(value);
				}
				GC.KeepAlive(this);
			}
		}

		public unsafe string DeviceName
		{
			get
			{
				if (this.m_pPortConfig == null)
				{
					// Null, not an empty string, when there is no native config; the same holds
					// for CardName, Interface and Slot.
					return null;
				}
				string result = new string(this.m_pPortConfig->get_DeviceName()->ucs2());
				GC.KeepAlive(this);
				return result;
			}
		}

		public unsafe string CardName
		{
			get
			{
				if (this.m_pPortConfig == null)
				{
					return null;
				}
				string result = new string(this.m_pPortConfig->get_CardName()->ucs2());
				GC.KeepAlive(this);
				return result;
			}
		}

		public unsafe uint Port
		{
			get
			{
				if (this.m_pPortConfig == null)
				{
					// Port 0 is also what a missing native config reports.
					return 0U;
				}
				uint port = this.m_pPortConfig->get_Port();
				GC.KeepAlive(this);
				return port;
			}
		}

		public unsafe string Interface
		{
			get
			{
				if (this.m_pPortConfig == null)
				{
					return null;
				}
				string result = new string(this.m_pPortConfig->get_Interface()->ucs2());
				GC.KeepAlive(this);
				return result;
			}
		}

		public unsafe string Slot
		{
			get
			{
				if (this.m_pPortConfig == null)
				{
					return null;
				}
				string result = new string(this.m_pPortConfig->get_Slot()->ucs2());
				GC.KeepAlive(this);
				return result;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public partial class PortConfig : IDisposable
	{
		private unsafe CPortConfig* m_pPortConfig;

		private unsafe NreLinkDataPort* m_pLinkDataPort;

		private unsafe ILinkDataContainer* m_pContainer;

		/// <summary>
		/// Copies the other wrapper's three pointers, so both wrappers refer to the same native
		/// objects. A null argument gives a wrapper whose pointers are all null, and its Apply,
		/// Load and Separate then return false.
		/// </summary>
		public unsafe PortConfig(PortConfig port)
		{
			this.m_pPortConfig = null;
			this.m_pLinkDataPort = null;
			this.m_pContainer = null;
			if (port != null)
			{
				this.m_pPortConfig = port.m_pPortConfig;
				this.m_pLinkDataPort = port.m_pLinkDataPort;
				this.m_pContainer = port.m_pContainer;
			}
		}

		public unsafe PortConfig(CPortConfig* pPortConfig, NreLinkDataPort* pPort, ILinkDataContainer* pContainer)
		{
			this.m_pPortConfig = pPortConfig;
			this.m_pLinkDataPort = pPort;
			this.m_pContainer = pContainer;
		}

		/// <summary>
		/// Returns false without touching native code if this wrapper, the argument or the
		/// argument's config is null; otherwise the native CopyFrom decides the result.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool CopyFrom(PortConfig port)
		{
			if (this.m_pPortConfig != null && port != null && port.m_pPortConfig != null)
			{
				CPortConfig* sourceConfig = port.m_pPortConfig;
				bool result = this.m_pPortConfig->CopyFrom(sourceConfig);
				GC.KeepAlive(this);
				return result;
			}
			return false;
		}

		private void ReleaseResources()
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Apply()
		{
			if (this.m_pPortConfig == null)
			{
				return false;
			}
			bool result = this.m_pPortConfig->Apply();
			GC.KeepAlive(this);
			return result;
		}

		public unsafe string AggregateGroup
		{
			get
			{
				if (this.m_pPortConfig != null)
				{
					// Aggregation data lives in the general section; a missing section makes this
					// return null.
					CGeneralPortConfig* general = this.m_pPortConfig->get_General();
					if (general != null)
					{
						string result = new string(general->get_AggregateGroup()->ucs2());
						GC.KeepAlive(this);
						return result;
					}
				}
				GC.KeepAlive(this);
				return null;
			}
		}

		public unsafe bool Aggregate
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				if (this.m_pPortConfig != null)
				{
					CGeneralPortConfig* ptr = this.m_pPortConfig->get_General();
					if (ptr != null)
					{
						bool aggregated = ptr->get_Aggregated();
						GC.KeepAlive(this);
						return aggregated;
					}
				}
				GC.KeepAlive(this);
				return false;
			}
		}

		/// <summary>
		/// Each access builds a new wrapper over the native IPv6 container and passes along the
		/// link-data container pointer.
		/// </summary>
		public unsafe IPv6Container IPv6
		{
			get
			{
				IPv6Container result = new IPv6Container(this.m_pPortConfig->get_IPv6(), this.m_pContainer);
				GC.KeepAlive(this);
				return result;
			}
		}

		public unsafe IPv4Container IPv4
		{
			get
			{
				IPv4Container result = new IPv4Container(this.m_pPortConfig->get_IPv4(), this.m_pContainer);
				GC.KeepAlive(this);
				return result;
			}
		}

		public unsafe VlanContainer Vlans
		{
			get
			{
				VlanContainer result = new VlanContainer(this.m_pPortConfig->get_Vlans());
				GC.KeepAlive(this);
				return result;
			}
		}

		public unsafe GeneralPortConfig General
		{
			get
			{
				GeneralPortConfig result = new GeneralPortConfig(this.m_pPortConfig->get_General());
				GC.KeepAlive(this);
				return result;
			}
		}

		public unsafe bool IsDuty
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				if (this.m_pPortConfig == null)
				{
					return false;
				}
				bool isDuty = this.m_pPortConfig->get_IsDuty();
				GC.KeepAlive(this);
				return isDuty;
			}
		}

		/// <summary>
		/// Raw native config pointer exposed without KeepAlive.
		/// </summary>
		public unsafe CPortConfig* Source
		{
			get
			{
				return this.m_pPortConfig;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Separate()
		{
			if (this.m_pPortConfig == null)
			{
				return false;
			}
			bool result = this.m_pPortConfig->Separate();
			GC.KeepAlive(this);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Load()
		{
			if (this.m_pPortConfig == null)
			{
				return false;
			}
			// Returns the native Load result; false only means failure when a config is present.
			bool result = this.m_pPortConfig->Load();
			GC.KeepAlive(this);
			return result;
		}

		public unsafe static List<PortConfig> ConvertToPorts(void* nrePorts, void* pLinkDataContainer)
		{
			return PortConfig.internal_ConvertToPorts((NreLinkDataPorts*)nrePorts, (ILinkDataContainer*)pLinkDataContainer);
		}

		/// <summary>
		/// A null container yields null rather than an empty list, so callers must check for both.
		/// </summary>
		public unsafe static List<PortConfig> internal_ConvertToPorts(NreLinkDataPorts* nrePorts, ILinkDataContainer* pContainer)
		{
			if (pContainer == null)
			{
				return null;
			}
			List<PortConfig> list = new List<PortConfig>();
			// Reads the head node pointer from offset 4 of the native port list.
			__POSITION* node = *(__POSITION**)((byte*)nrePorts + 4);
			while (node != null)
			{
				__POSITION* current = node;
				// Reads the next link from the node's first word before the current node is used,
				// so the walk does not depend on the port data.
				node = *(__POSITION**)current;
				// The port pointer is read from offset 8 of the node. For example, with three
				// nodes where the middle port has no config, the list ends up with two PortConfig
				// objects.
				NreLinkDataPort* port = *(NreLinkDataPort**)((byte*)current + 8);
				if (port != null)
				{
					CPortConfig* config = port->get_Config();
					if (config != null)
					{
						PortConfig portConfig = new PortConfig(config, port, pContainer);
						list.Add(portConfig);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// As with GeneralPortConfig, ReleaseResources is empty, so the native config is not freed
		/// here.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public partial class AggrGroup
	{
		/// <summary>
		/// Stored as given; no members that use it appear here.
		/// </summary>
		private unsafe CAggrGroup* m_pGroup;

		public unsafe AggrGroup(CAggrGroup* pAggrGroup)
		{
			this.m_pGroup = pAggrGroup;
		}
	}

	public partial class AggrHelper
	{
		private unsafe ILinkDataContainer* m_pContainer;

		private unsafe NreLinkData* m_pRoot;

		/// <summary>
		/// Keeps the container and root pointers exactly as passed in; neither is checked for null.
		/// </summary>
		public unsafe AggrHelper(ILinkDataContainer* pContainer, NreLinkData* pRoot)
		{
			this.m_pContainer = pContainer;
			this.m_pRoot = pRoot;
		}

		public unsafe ILinkDataContainer* Container
		{
			get
			{
				return this.m_pContainer;
			}
		}
	}
}
