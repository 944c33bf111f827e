using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElterixAPI;
using Host;

namespace DxAPI;

/// <summary>
/// What the find, format and protocol-filter windows ask the application: the selection of the
/// active drawing, whether a drawing view is open, whether the library holds a product, and the protocols of the project's links with whether each is shown
/// and editable on a layer of the views.
/// </summary>
public partial class Application
{
	/// <summary>The shapes selected on the drawings.</summary>
	public unsafe Collection Selection
	{
		get
		{
			List<object> selected = HostSelection.Objects.Where(o => o is HostDevice || o is HostLink).ToList();
			return new Collection(NativeHeap.Ptr(new HostCollection(selected)), Shape.GetObjectCreator(), true);
		}
	}

	/// <summary>True while a drawing of the open project is shown.</summary>
	public static bool ActiveViewExists
	{
		get { return HostMainFrame.Current != null && HostMainFrame.Current.ActiveDrawing != null; }
	}

	/// <summary>True when the device library has a product of that catalog number (or product id).</summary>
	public static bool IsDeviceExistInLibrary(string catalogNumber)
	{
		HostProject project = NativeHost.Project;
		return project != null && !string.IsNullOrWhiteSpace(catalogNumber) && project.Library.Find(catalogNumber.Trim()) != null;
	}

	/// <summary>
	/// The protocols of the project's links on a layer of the views (0 logical, 1 physical...), a
	/// row each: Protocol, View (shown) and Edit (editable).
	/// </summary>
	public DataTable GetProtocols(int layer)
	{
		DataTable table = new DataTable("Protocols");
		table.Columns.Add("Protocol", typeof(string));
		table.Columns.Add("View", typeof(bool));
		table.Columns.Add("Edit", typeof(bool));
		foreach (KeyValuePair<string, bool[]> protocol in HostProtocols.OfLayer(layer).OrderBy(p => p.Key, StringComparer.OrdinalIgnoreCase))
		{
			table.Rows.Add(protocol.Key, protocol.Value[0], protocol.Value[1]);
		}
		return table;
	}

	/// <summary>
	/// Switches whether the links of a protocol are shown (bView) or editable on every layer.
	/// Hiding a protocol also makes it not editable.
	/// </summary>
	public void InvertProtocolState(bool bView, string protocol)
	{
		if (string.IsNullOrEmpty(protocol))
		{
			return;
		}
		foreach (int layer in new[] { 0, 1, 2, 3 })
		{
			bool[] state;
			if (HostProtocols.OfLayer(layer).TryGetValue(protocol, out state))
			{
				state[bView ? 0 : 1] = !state[bView ? 0 : 1];
				if (bView && !state[0])
				{
					state[1] = false;
				}
			}
		}
	}
}
