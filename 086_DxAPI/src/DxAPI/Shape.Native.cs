using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;

namespace DxAPI
{
	/// <summary>
	/// The other half of Shape: its place on the drawing (bounds and layout centre), the shape that
	/// holds it, its attributes, and the graphic labels added to it.
	/// </summary>
	public partial class Shape
	{
		/// <summary>The shape this one is placed in (a module's chassis), or null on the drawing itself.</summary>
		public unsafe Shape Parent
		{
			get
			{
				GObj* parent = Module1.GObj_GetParent(GetSource(null));
				GC.KeepAlive(this);
				return parent == null ? null : (Shape)GetObjectCreator().Create(parent);
			}
		}

		/// <summary>The bounding rectangle of the shape, in drawing units.</summary>
		public unsafe RectangleF PositionF
		{
			get { return GetBounds(false); }
			set
			{
				GObj* source = GetSource(null);
				if (source != null)
				{
					Module1.GObj_SetBounds(source, value);
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>The bounds of the shape, with the labels attached to it when bAddLabels is set.</summary>
		public unsafe RectangleF GetBounds([MarshalAs(UnmanagedType.U1)] bool bAddLabels)
		{
			GObj* source = GetSource(null);
			RectangleF bounds = source == null ? RectangleF.Empty : Module1.GObj_GetBounds(source, bAddLabels);
			GC.KeepAlive(this);
			return bounds;
		}

		/// <summary>The centre of the shape's bounds as "x,y", the value kept in LayoutCenter.</summary>
		public string LayouCoordinates
		{
			get
			{
				PointF center = GetBoundsCenter(false);
				return center.X.ToString(CultureInfo.InvariantCulture) + "," + center.Y.ToString(CultureInfo.InvariantCulture);
			}
		}

		/// <summary>Sets an attribute of the shape's object (made in the group when missing).</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SetAttributeValue(string groupName, string attrName, string value)
		{
			GObj* source = GetSource(null);
			bool result = source != null && Module1.GObj_SetAttribute(source, groupName, attrName, value);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>The value of an attribute of the shape's object; false when it has none of that name.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GetAttributeValue(string attrName, ref string value)
		{
			GObj* source = GetSource(null);
			string found = source == null ? null : Module1.GObj_GetAttribute(source, attrName);
			GC.KeepAlive(this);
			if (found == null)
			{
				return false;
			}
			value = found;
			return true;
		}

		/// <summary>
		/// Adds a graphic label drawn from a symbol to the shape, in a slot or at the default place;
		/// false when the shape's object no longer exists or the symbol path is empty.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected unsafe bool InternalAddGraphicText(string strSymbolPath, string strNameID, Size sz, int nSlotNum, [MarshalAs(UnmanagedType.U1)] bool bDefaultSize)
		{
			GObj* source = GetSource(null);
			if (source == null || string.IsNullOrEmpty(strSymbolPath))
			{
				return false;
			}
			bool result = Module1.GObj_AddGraphicLabel(source, strSymbolPath, strNameID, sz, nSlotNum);
			GC.KeepAlive(this);
			return result;
		}
	}
}
