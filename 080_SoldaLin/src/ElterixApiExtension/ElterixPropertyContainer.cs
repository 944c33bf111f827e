using System;
using System.ComponentModel;
using System.Drawing;
using NreAPI;

namespace ElterixApiExtension
{
	/// <summary>The properties of a selected shape for the properties pane: those of the shape, then the attributes of what it shows.</summary>
	public class ElterixPropertyContainer : PropertyContainer
	{
		public void AppendShapeProperties(ShapePropertyTable table)
		{
			m_Properties.AddRange(table.Properties);
		}

		public void AppendAttrProperties(AttrPropertyTable table)
		{
			m_Properties.AddRange(table.Properties);
		}
	}

	/// <summary>A shape's own properties: its kind and its place on the drawing (left, top, width, height).</summary>
	public class ShapePropertyTable : PropertyTable
	{
		public static ShapePropertyTable CreateShapeProperyTable(DxAPI.Shape shape, string description)
		{
			ShapePropertyTable table = new ShapePropertyTable();
			table.Properties.Add(new PropertySpec("Shape Type", "Shape", typeof(string), true, shape.Type.ToString(), v => { }) { Description = description });
			RectangleF bounds = shape.GetBounds(false);
			table.Add(shape, "Left", (int)bounds.Left, (r, v) => new RectangleF(v, r.Top, r.Width, r.Height), description);
			table.Add(shape, "Top", (int)bounds.Top, (r, v) => new RectangleF(r.Left, v, r.Width, r.Height), description);
			table.Add(shape, "Width", (int)bounds.Width, (r, v) => new RectangleF(r.Left, r.Top, v, r.Height), description);
			table.Add(shape, "Height", (int)bounds.Height, (r, v) => new RectangleF(r.Left, r.Top, r.Width, v), description);
			return table;
		}

		private void Add(DxAPI.Shape shape, string name, int value, Func<RectangleF, int, RectangleF> move, string description)
		{
			Properties.Add(new PropertySpec(name, "Position", typeof(int), false, value,
				v => shape.PositionF = move(shape.GetBounds(false), Convert.ToInt32(v))) { Description = description });
		}
	}

	/// <summary>The attributes of a shape's object (GUI attributes), each with its type and read-only flag.</summary>
	public class AttrPropertyTable : PropertyTable
	{
		public AttrPropertyTable(ElterixAPI.Collection attrs, string description)
		{
			foreach (GUIAttribute attr in attrs)
			{
				GUIAttribute a = attr;
				object value = a.SafeValue;
				// A value the host keeps that does not read as the attribute's type is shown as text.
				Type type = a.Type != null && a.Type.IsInstanceOfType(value) ? a.Type : typeof(string);
				bool readOnly = ((ReadOnlyAttribute)a.ReadOnlyAttribute).IsReadOnly;
				Properties.Add(new PropertySpec(a.Name, "Attributes", type, readOnly, value, v => a.Value = v) { Description = description });
			}
		}
	}
}
