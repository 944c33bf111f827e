using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using NreAPI;
using DxAPI;

/// <summary>
/// What the find results do with the devices they list, on the open project: add library
/// products to the active drawing, replace, move, go to, select, hide and show, delete, keep as
/// favourites, configure, and the temporary devices auto-replace configures.
/// FindResultsWrapper is not a partial class, so these are static extension members, in the global
/// namespace so that they are found wherever FindResultsWrapper is named.
/// </summary>
public static class FindResultsActions
{
	/// <summary>The project devices the last Replace chose, replaced by the next ReplaceDevice.</summary>
	private static readonly List<HostDevice> s_ToReplace = new List<HostDevice>();
	private static readonly List<HostDevice> s_Temporary = new List<HostDevice>();

	private static HostProject Project
	{
		get { return NativeHost.Project; }
	}

	private static HostDevice HostOf(Device device)
	{
		HostProject project = Project;
		if (device == null || project == null)
		{
			return null;
		}
		HostDevice found = project.GetDevice(device.GetDeviceIndex());
		return (found != null && found.Parent != null) ? found : null;
	}

	private static LibraryEntry EntryOf(Device device)
	{
		HostProject project = Project;
		return (device == null || project == null) ? null : project.Library.Find(device.ProductID);
	}

	/// <summary>The drawing a placed device (or one it sits in) is on.</summary>
	private static HostDrawing DrawingOf(HostDevice device)
	{
		HostDevice top = device;
		while (top != null && top.Parent != null && top.Parent.Entry != null)
		{
			top = top.Parent;
		}
		return (top == null || Project == null) ? null : Project.Drawings.FirstOrDefault(d => d.Root == top.Parent);
	}

	private static HostDrawing ActiveDrawing
	{
		get { return HostMainFrame.Current == null ? null : HostMainFrame.Current.ActiveDrawing; }
	}

	extension(FindResultsWrapper)
	{
		/// <summary>Places a device of each library product on the active drawing.</summary>
		public static bool AddDevices(List<Device> devices)
		{
			HostDrawing drawing = ActiveDrawing;
			if (drawing == null || devices == null || Project.ReadOnly)
			{
				return false;
			}
			bool added = false;
			foreach (LibraryEntry entry in devices.Select(EntryOf).Where(e => e != null))
			{
				HostSelection.Objects.Add(drawing.Root.Attach(entry));
				added = true;
			}
			return added;
		}

		/// <summary>
		/// Replaces the devices chosen by Replace, or else the device selected on the drawing,
		/// with a device of the product.
		/// </summary>
		public static bool ReplaceDevice(Device device)
		{
			LibraryEntry entry = EntryOf(device);
			HostMainFrame frame = HostMainFrame.Current;
			if (entry == null || frame == null || Project.ReadOnly)
			{
				return false;
			}
			List<HostDevice> targets = s_ToReplace.Count > 0 ? new List<HostDevice>(s_ToReplace)
				: HostSelection.Objects.OfType<HostDevice>().Take(1).ToList();
			s_ToReplace.Clear();
			bool replaced = false;
			foreach (HostDevice old in targets.Where(t => t.Parent != null))
			{
				HostSelection.Objects.Remove(old);
				HostDevice made = frame.ReplaceDevice(old, entry);
				if (made != null)
				{
					HostSelection.Objects.Add(made);
					replaced = true;
				}
			}
			return replaced;
		}

		/// <summary>Chooses the project devices to be replaced by the next product picked.</summary>
		public static void Replace(List<Device> devices)
		{
			s_ToReplace.Clear();
			s_ToReplace.AddRange((devices ?? new List<Device>()).Select(HostOf).Where(d => d != null));
			if (HostMainFrame.Current != null)
			{
				HostMainFrame.Current.ReplaceMode = s_ToReplace.Count > 0;
			}
		}

		/// <summary>Chooses the device to be replaced, looked for again in the library, project or favourites.</summary>
		public static void FindReplacement(Device device, string searchType, int resultTabId)
		{
			FindResultsWrapper.Replace(new List<Device> { device });
			if (HostMainFrame.Current != null)
			{
				HostMainFrame.Current.FindResultsPane = resultTabId;
			}
		}

		/// <summary>Moves placed devices to the active drawing.</summary>
		public static void MoveDevices(List<Device> devices)
		{
			HostDrawing drawing = ActiveDrawing;
			if (drawing == null || devices == null || Project.ReadOnly)
			{
				return;
			}
			foreach (HostDevice device in devices.Select(HostOf).Where(d => d != null && d.Parent != drawing.Root && d.Parent.Entry == null))
			{
				device.Parent.Sons.Remove(device);
				device.Parent.Modified = true;
				device.Parent = drawing.Root;
				drawing.Root.Sons.Add(device);
				device.Modified = true;
			}
		}

		/// <summary>Shows the drawing the device is on and selects it there.</summary>
		public static void GoTo(Device device)
		{
			HostDevice found = HostOf(device);
			HostDrawing drawing = DrawingOf(found);
			if (drawing == null || HostMainFrame.Current == null)
			{
				return;
			}
			HostMainFrame.Current.ActiveDrawing = drawing;
			HostSelection.Objects.Clear();
			HostSelection.Objects.Add(found);
		}

		/// <summary>Selects those of the devices that are on the active drawing.</summary>
		public static void SelectFromActiveDrawing(List<Device> devices)
		{
			HostDrawing drawing = ActiveDrawing;
			HostSelection.Objects.Clear();
			foreach (HostDevice device in (devices ?? new List<Device>()).Select(HostOf).Where(d => d != null && DrawingOf(d) == drawing))
			{
				HostSelection.Objects.Add(device);
			}
		}

		public static void Hide(List<Device> devices)
		{
			foreach (HostDevice device in (devices ?? new List<Device>()).Select(HostOf).Where(d => d != null))
			{
				HostHidden.Devices.Add(device);
			}
		}

		public static void UnHide(List<Device> devices)
		{
			foreach (HostDevice device in (devices ?? new List<Device>()).Select(HostOf).Where(d => d != null))
			{
				HostHidden.Devices.Remove(device);
			}
		}

		/// <summary>Removes the devices (and what they hold) from the project.</summary>
		public static void Delete(List<Device> devices)
		{
			if (Project == null || Project.ReadOnly)
			{
				return;
			}
			foreach (HostDevice device in (devices ?? new List<Device>()).Select(HostOf).Where(d => d != null).ToList())
			{
				HostSelection.Objects.Remove(device);
				HostHidden.Devices.Remove(device);
				device.Remove();
			}
		}

		/// <summary>Keeps the devices in the favourites tree.</summary>
		public static void AddToFavorites(List<Device> devices)
		{
			HostMainFrame frame = HostMainFrame.Current;
			if (frame == null)
			{
				return;
			}
			foreach (HostDevice device in (devices ?? new List<Device>()).Select(HostOf).Where(d => d != null))
			{
				if (!frame.Favorites.Any(f => f.ProjectPath == Project.FilePath && f.InstanceId == device.Index))
				{
					frame.Favorites.Add(new HostFavorite { ProjectPath = Project.FilePath, InstanceId = device.Index, DeviceName = device.Name });
				}
			}
		}

		/// <summary>
		/// Opens the device's configuration. The stand-in has no configurator: the device is
		/// selected and the request is written to the output window.
		/// </summary>
		public static void Configure(Device device)
		{
			HostDevice found = HostOf(device);
			if (found == null)
			{
				return;
			}
			HostSelection.Objects.Clear();
			HostSelection.Objects.Add(found);
			Application.SendOutputData("Configure " + found.Name, OutputDestination.OutputWindow);
		}

		/// <summary>The host drags the devices onto a drawing view; the stand-in shows none to drop on.</summary>
		public static void DoDragAndDrop(List<Device> devices, int x, int y, int handle)
		{
		}

		/// <summary>
		/// A device of the product made aside (not placed on a drawing), for auto-replace to put
		/// in later (its ProductID names the product); null when the library has no such product.
		/// </summary>
		public static unsafe object CreateRepalcementDevice(string catalogNumber, bool configure)
		{
			HostProject project = Project;
			LibraryEntry entry = (project == null || string.IsNullOrWhiteSpace(catalogNumber)) ? null : project.Library.Find(catalogNumber.Trim());
			if (entry == null)
			{
				return null;
			}
			HostDevice device = new HostDevice(project, entry);
			s_Temporary.Add(device);
			return SelfManagedDevice.Generate(NativeHeap.Ptr(device));
		}

		/// <summary>Forgets devices made by CreateRepalcementDevice.</summary>
		public static unsafe void RemoveTempDevices(List<object> devices)
		{
			foreach (Device device in (devices ?? new List<object>()).OfType<Device>())
			{
				s_Temporary.Remove(NativeHeap.Get<HostDevice>(device.GetActualObject()));
			}
		}
	}
}
