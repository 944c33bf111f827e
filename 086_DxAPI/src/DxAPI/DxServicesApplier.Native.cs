using System;
using System.Collections.Generic;
using System.Linq;
using NreAPI;

namespace DxAPI
{
	/// <summary>
	/// The other half of DxServicesApplier: the tree of drawings and devices services are applied
	/// over, taken from the active project and its logic, and the release of those.
	/// </summary>
	public partial class DxServicesApplier
	{
		/// <summary>
		/// Builds the tree for a scope (OperationScope: the project's drawings, or the active drawing
		/// for DRAWING and DRAWING_AND_SUB): a root for the project, an item per drawing and one per
		/// device placed on it that can take a service; deviceList, when not empty, limits the devices.
		/// Null when no project is open.
		/// </summary>
		public unsafe ApplyServiceItem CreateTree(int nScope, List<ServiceLevel> hwServices, List<ServiceLevel> swServices, List<Device> deviceList)
		{
			m_pActiveProject = Module1.GetActiveProject();
			if (m_pActiveProject == null)
			{
				return null;
			}
			m_pLogic = Module1.NreDXLogic_GetActive();
			Project project = new Project(m_pActiveProject);
			ApplyServiceItem root = new ApplyServiceItem { Name = project.Name, DrawingKey = string.Empty };
			List<ServiceLevel> allLevels = (hwServices ?? new List<ServiceLevel>()).Concat(swServices ?? new List<ServiceLevel>()).ToList();
			IEnumerable<Drawing> drawings = nScope == (int)OperationScope.DRAWING || nScope == (int)OperationScope.DRAWING_AND_SUB
				? new[] { Application.ActiveApplication.ActiveDrawing }.Where(d => d != null)
				: project.GetSubDrawings(true).Cast<Drawing>();
			foreach (Drawing drawing in drawings)
			{
				ApplyServiceItem drawingItem = new ApplyServiceItem { Name = drawing.FullName, DrawingKey = drawing.DrawingID.ToString() };
				root.AddChild(drawingItem);
				foreach (DeviceShape shape in drawing.GetShapeList(Layer.DXAPI_LAYER_FOREGROUND).OfType<DeviceShape>())
				{
					Device device = shape.GetDevice();
					if (device == null || (deviceList != null && deviceList.Count > 0 && !deviceList.Any(d => d.GetDeviceIndex() == device.GetDeviceIndex())))
					{
						continue;
					}
					ApplyServiceItem deviceItem = new ApplyServiceItem { Device = device };
					if (deviceItem.IsValidForTree(m_bUCSEdition != 0) && deviceItem.IsHierarchySupportsAnyService(allLevels))
					{
						drawingItem.AddChild(deviceItem);
					}
				}
			}
			GC.KeepAlive(this);
			return root;
		}

		private unsafe void DisposeNative()
		{
			m_pManager = null;
			m_pLogic = null;
			m_pActiveProject = null;
		}
	}
}
