using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DxAPI
{
	/// <summary>
	/// The other half of Project: a project by its id, its native object, its drawings, the drawing
	/// attributes it gives new drawings, and the device lists and syncs its callers run over it.
	/// </summary>
	public partial class Project
	{
		internal unsafe Project(NXIProject* project)
		{
			m_ProjectID = Module1.NXIProject_GetId(project);
		}

		/// <summary>The open project with that id, or null.</summary>
		public static unsafe Project GetProject(int projID)
		{
			return Module1.NXIProject_FromId(projID) == null ? null : new Project(projID);
		}

		internal unsafe NXIProject* GetNXIProject()
		{
			return Module1.NXIProject_FromId(m_ProjectID);
		}

		/// <summary>The project's name, or null when it is no longer open.</summary>
		public unsafe string Name
		{
			get
			{
				NXIProject* p = GetNXIProject();
				return p == null ? null : Module1.NXIProject_GetName(p);
			}
		}

		/// <summary>The project's top-level drawings, or all its drawings when bRecursive is set.</summary>
		public unsafe ElterixAPI.Collection GetSubDrawings([MarshalAs(UnmanagedType.U1)] bool bRecursive)
		{
			NXIProject* p = GetNXIProject();
			if (p == null)
			{
				return null;
			}
			return new ElterixAPI.Collection(Module1.NXIProject_GetSubDrawings(p, null, bRecursive), new IDrawingCreator(), true);
		}

		/// <summary>The drawing attributes the project defines, by name.</summary>
		public static unsafe Dictionary<string, DrawingAttr> GetDrawingAttrs(IntPtr project)
		{
			Dictionary<string, DrawingAttr> result = new Dictionary<string, DrawingAttr>();
			foreach (string[] a in Module1.GProject_GetDrawingAttrs((GProject*)project))
			{
				DrawingAttr attr = new DrawingAttr();
				attr.Init(a[0], a[1], (DxAPIAttrType)int.Parse(a[2]), a[3], (DxAPIAttrAccessRights)int.Parse(a[4]));
				result[attr.Name] = attr;
			}
			return result;
		}

		/// <summary>Replaces the project's drawing attributes by those of the dictionary.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool SynchDrawingAttrs(IntPtr project, Dictionary<string, DrawingAttr> pDict)
		{
			if (pDict == null)
			{
				return false;
			}
			List<string[]> attrs = pDict.Values.Select(a => new[] { a.Name, a.GroupName, ((int)a.Type).ToString(), a.DefaultValue, ((int)a.AccessRights).ToString() }).ToList();
			return Module1.GProject_SetDrawingAttrs((GProject*)project, attrs);
		}

		/// <summary>
		/// Brings the devices of the list into the project: the generator makes or updates the Nre
		/// device of each item (and gives its index); the devices whose client id (attribute
		/// "ClientId") is listed for removal are removed. The ids of the items are kept in info.
		/// </summary>
		public void SyncBySafePtr<T>(List<T> devices, Func<T, int> nreDeviceGenerator, IEnumerable<string> clientIdsToRemove, ProjectSyncByPtrInfo info)
		{
			if (devices != null)
			{
				foreach (T item in devices)
				{
					int index = nreDeviceGenerator(item);
					NreAPI.Device device = index > 0 ? NreAPI.Device.GetDevice(index) : null;
					if (device != null && info != null && info.m_UIDToNObjID != null)
					{
						NreAPI.Attribute clientId = device.GetAttribute("ClientId");
						if (clientId != null && clientId.Value != null)
						{
							info.m_UIDToNObjID[clientId.Value.ToString()] = index;
						}
					}
				}
			}
			if (clientIdsToRemove == null)
			{
				return;
			}
			HashSet<string> remove = new HashSet<string>(clientIdsToRemove);
			InvokeDeviceListMethod<bool>(1, collection =>
			{
				foreach (NreAPI.Device device in collection.ToList())
				{
					NreAPI.Attribute clientId = device.GetAttribute("ClientId");
					if (clientId != null && clientId.Value != null && remove.Remove(clientId.Value.ToString()))
					{
						device.Remove(true);
					}
				}
				return true;
			});
		}

		/// <summary>
		/// Invokes the method over the project's devices of a collection type: 1 the devices placed on
		/// its drawings, 2 those and all their components.
		/// </summary>
		public unsafe Response InvokeDeviceListMethod<Response>(int type, DeviceListMethod1<Response> method)
		{
			List<NreAPI.Device> devices = new List<NreAPI.Device>();
			NXIProject* p = GetNXIProject();
			if (p != null)
			{
				foreach (int index in Module1.NXIProject_GetDeviceIndexes(p, type == 2))
				{
					NreAPI.Device device = NreAPI.Device.GetDevice(index);
					if (device != null)
					{
						devices.Add(device);
					}
				}
			}
			return method(devices);
		}
	}
}
