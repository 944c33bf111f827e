using System;
using System.Collections.Generic;
using System.Drawing;

namespace NreAPI
{
	public partial class IPvAddress
	{
		public unsafe IPvAddress(IAddress* pAddress)
		{
			this.m_pAddress = pAddress;
		}

		/// <summary>
		/// Null and ignored writes when no native address is attached.
		/// </summary>
		public override unsafe string Address
		{
			get
			{
				if (this.m_pAddress == null)
				{
					return null;
				}
				string result = new string(this.m_pAddress->get_Address()->ucs2());
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				if (this.m_pAddress != null)
				{
					fixed (char* address = value ?? "")
					{
						this.m_pAddress->set_Address(address);
					}
				}
				GC.KeepAlive(this);
			}
		}

		public override unsafe bool MasterIP
		{
			get
			{
				if (this.m_pAddress == null)
				{
					return false;
				}
				bool result = this.m_pAddress->get_IsMaster();
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// -1 when no native address is attached, as for a temporary address.
		/// </summary>
		public override unsafe int MaxPrefix
		{
			get
			{
				if (this.m_pAddress == null)
				{
					return -1;
				}
				int result = this.m_pAddress->get_MaxPrefix();
				GC.KeepAlive(this);
				return result;
			}
		}
	}

	/// <summary>
	/// What the IPv4 and IPv6 containers share: DHCP, the addresses keyed by their text, adding,
	/// editing and removing them, and the validator of the family.
	/// </summary>
	public abstract partial class IPContainer
	{
		public unsafe bool DHCP
		{
			get
			{
				if (this.m_pAddresses == null)
				{
					return false;
				}
				bool result = this.m_pAddresses->get_DHCP();
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				if (this.m_pAddresses != null)
				{
					this.m_pAddresses->put_DHCP(value);
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Reports full when no native container is attached, so callers add nothing.
		/// </summary>
		public unsafe bool IsFull
		{
			get
			{
				if (this.m_pAddresses == null)
				{
					return true;
				}
				bool result = this.m_pAddresses->get_IsFull();
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// The addresses keyed by their text, in the container's order; null without a native
		/// container.
		/// </summary>
		public unsafe Dictionary<string, IPvAddress> Addresses
		{
			get
			{
				if (this.m_pAddresses == null)
				{
					return null;
				}
				Dictionary<string, IPvAddress> result = new Dictionary<string, IPvAddress>();
				int count = this.m_pAddresses->get_Count();
				for (int i = 0; i < count; i++)
				{
					IPvAddress address = new IPvAddress(this.m_pAddresses->get_Item(i));
					result[address.Address] = address;
				}
				GC.KeepAlive(this);
				return result;
			}
		}

		public unsafe AddressValidator Validator
		{
			get
			{
				if (this.m_pAddresses == null)
				{
					return null;
				}
				AddressValidator result = new AddressValidator(this.m_pAddresses->get_Validator());
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// Adds the temporary address; null when there is no native container, the address is
		/// empty or the container is full.
		/// </summary>
		protected unsafe IPvAddress AddAddress(IPvTempAddress address)
		{
			if (this.m_pAddresses == null || address == null)
			{
				return null;
			}
			IAddress* added;
			fixed (char* text = address.Address ?? "")
			{
				added = this.m_pAddresses->Add(text, address.Prefix);
			}
			GC.KeepAlive(this);
			return (added != null) ? new IPvAddress(added) : null;
		}

		/// <summary>
		/// Gives the address the text and prefix of the temporary one.
		/// </summary>
		public bool Edit(IPvAddress original, IPvTempAddress edited)
		{
			if (original == null || edited == null)
			{
				return false;
			}
			original.Address = edited.Address;
			original.Prefix = edited.Prefix;
			return true;
		}

		public unsafe bool Remove(IPvAddress address)
		{
			if (this.m_pAddresses == null || address == null)
			{
				return false;
			}
			bool result = this.m_pAddresses->Remove(address.GetSource());
			GC.KeepAlive(this);
			return result;
		}

		public unsafe void RemoveAll()
		{
			if (this.m_pAddresses != null)
			{
				this.m_pAddresses->RemoveAll();
			}
			GC.KeepAlive(this);
		}
	}

	public partial class IPv6Container
	{
		public unsafe IPv6Container(IIPvContaner* pIPContainer, ILinkDataContainer* pLinkDataContainer)
			: base(pIPContainer, pLinkDataContainer)
		{
		}

		public override IPvAddress Add(IPvTempAddress address)
		{
			return AddAddress(address);
		}
	}

	public class IPv4Container : IPContainer
	{
		public unsafe IPv4Container(IIPvContaner* pIPContainer, ILinkDataContainer* pLinkDataContainer)
			: base(pIPContainer, pLinkDataContainer)
		{
		}

		public override IPvAddress Add(IPvTempAddress address)
		{
			return AddAddress(address);
		}
	}

	public partial class Vlan
	{
		public unsafe Vlan(NreVlan* pVlan)
		{
			this.m_pVlan = pVlan;
		}

		public override unsafe string Lable
		{
			get
			{
				if (this.m_pVlan == null)
				{
					return null;
				}
				string result = new string(this.m_pVlan->get_Label()->ucs2());
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				if (this.m_pVlan != null)
				{
					fixed (char* label = value ?? "")
					{
						this.m_pVlan->set_Label(label);
					}
				}
				GC.KeepAlive(this);
			}
		}

		public override unsafe int Id
		{
			get
			{
				if (this.m_pVlan == null)
				{
					return 0;
				}
				int result = this.m_pVlan->get_Id();
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				if (this.m_pVlan != null)
				{
					this.m_pVlan->set_Id(value);
				}
				GC.KeepAlive(this);
			}
		}

		public override unsafe Color VlanColor
		{
			get
			{
				if (this.m_pVlan == null)
				{
					return Color.Empty;
				}
				Color result = ColorTranslator.FromWin32(this.m_pVlan->get_Color());
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				if (this.m_pVlan != null)
				{
					this.m_pVlan->set_Color(ColorTranslator.ToWin32(value));
				}
				GC.KeepAlive(this);
			}
		}

		public override unsafe string ServiceName
		{
			get
			{
				if (this.m_pVlan == null)
				{
					return null;
				}
				string result = new string(this.m_pVlan->get_ServiceName()->ucs2());
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				if (this.m_pVlan != null)
				{
					fixed (char* name = value ?? "")
					{
						this.m_pVlan->set_ServiceName(name);
					}
				}
				GC.KeepAlive(this);
			}
		}
	}
}

namespace NreAPI
{
	public partial class VlanManager
	{
		/// <summary>
		/// A self-destroying manager lets go of the project's VLAN list; the host keeps the VLANs.
		/// </summary>
		private unsafe void Release()
		{
			if (this.m_bselfDestroy)
			{
				this.m_pVlans = null;
			}
		}
	}

	public partial class LinkHelper
	{
		/// <summary>
		/// One helper per link of a native link list (head at +4; each node: next at +0, the link's
		/// configuration at +8), with the two ends' link data; null without a list.
		/// </summary>
		public static unsafe List<LinkHelper> internal_ConvertToLinks(NreLinkList* nreLinks, ILinkDataContainer* pSrcContainer, ILinkDataContainer* pDestContainer)
		{
			if (nreLinks == null)
			{
				return null;
			}
			List<LinkHelper> list = new List<LinkHelper>();
			__POSITION* node = *(__POSITION**)((byte*)nreLinks + 4);
			while (node != null)
			{
				__POSITION* current = node;
				node = *(__POSITION**)current;
				CLinkConfig* config = *(CLinkConfig**)((byte*)current + 8);
				if (config != null)
				{
					ILinkDataContainer* srcContainer;
					ILinkDataContainer* destContainer;
					NreLinkData* src = NativeDevices.LinkEnd(config, true, out srcContainer);
					NreLinkData* dest = NativeDevices.LinkEnd(config, false, out destContainer);
					list.Add(new LinkHelper(config, src, (pSrcContainer != null) ? pSrcContainer : srcContainer, dest, (pDestContainer != null) ? pDestContainer : destContainer));
				}
			}
			return list;
		}
	}
}
