using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using ElterixAPI;
using NreAPI;

namespace DxAPI
{
	/// <summary>
	/// The other half of Drawing: finding a drawing by id or name, its name and parent, its view,
	/// its shapes by layer, its attributes, service levels for its devices, constraints and preview.
	/// </summary>
	public partial class Drawing
	{
		/// <summary>A drawing of the active project by its id, its lookup key, or its name or full name; null when none.</summary>
		public static unsafe Drawing GetDrawing(string drawingKey)
		{
			if (string.IsNullOrEmpty(drawingKey))
			{
				return null;
			}
			int id;
			long pointer;
			if (drawingKey.StartsWith("Drawing:", StringComparison.Ordinal)
				&& long.TryParse(drawingKey.Substring(8), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out pointer))
			{
				NXIBase* source = (NXIBase*)pointer;
				return Module1.NXIBase_IsAlive(source) ? new Drawing(source) : null;
			}
			NXIDrawing* drawing = int.TryParse(drawingKey, NumberStyles.Integer, CultureInfo.InvariantCulture, out id)
				? Module1.NXIProject_GetDrawing(Module1.GetActiveProject(), id)
				: Module1.NXIProject_FindDrawing(Module1.GetActiveProject(), drawingKey);
			return drawing == null ? null : new Drawing((NXIBase*)drawing);
		}

		public unsafe string GetName()
		{
			GDrawing* source = GetSource(null);
			string name = source == null ? null : Module1.GDrawing_GetName(source);
			GC.KeepAlive(this);
			return name;
		}

		/// <summary>The drawing this one was moved under, or null for a top-level drawing.</summary>
		public unsafe Drawing ParentDrawing
		{
			get
			{
				GDrawing* source = GetSource(null);
				GDrawing* parent = source == null ? null : Module1.GDrawing_GetParent(source);
				GC.KeepAlive(this);
				return parent == null ? null : new Drawing((NXIBase*)parent);
			}
		}

		/// <summary>The drawings placed under this one, or all below it when bRecursive is set.</summary>
		public unsafe ElterixAPI.Collection GetSubDrawings([MarshalAs(UnmanagedType.U1)] bool bRecursive)
		{
			GDrawing* source = GetSource(null);
			if (source == null)
			{
				return null;
			}
			return new ElterixAPI.Collection(Module1.NXIProject_GetSubDrawings(null, source, bRecursive), new IDrawingCreator(), true);
		}

		/// <summary>The view showing the drawing, or null when it is not open in a window.</summary>
		internal unsafe GView* GetGView()
		{
			GDrawing* source = GetSource(null);
			GView* view = source == null ? null : Module1.GDrawing_GetView(source);
			GC.KeepAlive(this);
			return view;
		}

		/// <summary>The shapes of a layer of the drawing, each wrapped as its most specific shape class.</summary>
		public unsafe List<Shape> GetShapeList(Layer layer)
		{
			List<Shape> shapes = new List<Shape>();
			GObjList* list = GetDrawingObjects(layer, null);
			if (list == null)
			{
				return shapes;
			}
			IObjectCreator creator = Shape.GetObjectCreator();
			for (int i = 0; i < list->m_nCount; i++)
			{
				shapes.Add((Shape)creator.Create(list->m_pItems[i]));
			}
			GC.KeepAlive(this);
			return shapes;
		}

		/// <summary>A drawing attribute's value; "None" when the drawing has no such attribute.</summary>
		public unsafe string GetAttributeValue(string attrName)
		{
			GDrawing* source = GetSource(null);
			string value = source == null ? null : Module1.GObj_GetAttribute((GObj*)source, attrName);
			GC.KeepAlive(this);
			return value ?? "None";
		}

		/// <summary>Applies the service level to every device placed on the drawing.</summary>
		public unsafe void ApplyServiceLevel(ServiceLevelInfo levelInfo)
		{
			foreach (Shape shape in GetShapeList(Layer.DXAPI_LAYER_FOREGROUND))
			{
				DeviceShape deviceShape = shape as DeviceShape;
				Device device = deviceShape == null ? null : deviceShape.GetDevice();
				if (device != null)
				{
					device.ApplyServiceLevel(levelInfo);
				}
			}
		}

		/// <summary>Adds a layout constraint of the sub type on the shapes; null when the drawing or a shape is gone.</summary>
		public unsafe Constraint AddLayoutConstraint(DxAPILayoutConstraintType subType, List<Shape> shapes)
		{
			NXIDrawing* drawing = GetNXIDrawing();
			if (drawing == null || shapes == null)
			{
				return null;
			}
			List<IntPtr> targets = new List<IntPtr>();
			foreach (Shape shape in shapes)
			{
				GObj* source = shape == null ? null : shape.GetSource(null);
				if (source == null)
				{
					return null;
				}
				targets.Add((IntPtr)source);
			}
			NXIConstraint* constraint = Module1.NXIDrawing_AddConstraint(drawing, (int)subType, targets);
			GC.KeepAlive(this);
			return constraint == null ? null : new Constraint(constraint);
		}

		/// <summary>
		/// Writes a JPEG preview of the drawing with the given id, drawn in the view given or in a
		/// view of its own when none is; false when there is no such drawing.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool CreateDrawingJpegWithView(string imgFullPath, string drawingID, object view)
		{
			Drawing drawing = GetDrawing(drawingID);
			if (drawing == null || string.IsNullOrEmpty(imgFullPath))
			{
				return false;
			}
			return Module1.GDrawing_WritePreview(drawing.GetSource(null), imgFullPath);
		}
	}
}
