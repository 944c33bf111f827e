using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using Host;

namespace DxAPI
{
	/// <summary>
	/// The layers of a drawing (layer constraints holding the objects placed on them), how many
	/// objects it has in front and behind, and drawing it small into a rectangle.
	/// </summary>
	public partial class Drawing
	{
		private unsafe HostDrawing HostDrawing
		{
			get { return NativeHeap.Get<HostDrawing>(GetNXIDrawing()); }
		}

		private List<HostConstraint> Layers()
		{
			HostDrawing d = this.HostDrawing;
			return HostConstraint.All.Where(c => c.Drawing == d && c.SubType == HostLayer.SubType).ToList();
		}

		internal static unsafe Constraint LayerOf(HostConstraint c)
		{
			return new Constraint((NXIConstraint*)NativeHeap.Ptr(c));
		}

		public int LayerConstraintsCount
		{
			get { return this.Layers().Count; }
		}

		public List<Constraint> GetLayerConstraints()
		{
			return this.Layers().Select(LayerOf).ToList();
		}

		/// <summary>The layer of that name (letter case ignored), or null.</summary>
		public Constraint GetLayerConstraintByName(string name)
		{
			HostConstraint layer = this.Layers().FirstOrDefault(c => string.Equals(HostConstraintData.Of(c).Name, name, StringComparison.OrdinalIgnoreCase));
			return layer == null ? null : LayerOf(layer);
		}

		/// <summary>A new, empty layer of that name (visible, printed and reported); null without a drawing or a name.</summary>
		public Constraint AddLayerConstraint(string name)
		{
			HostDrawing d = this.HostDrawing;
			if (d == null || string.IsNullOrEmpty(name))
			{
				return null;
			}
			HostConstraint layer = new HostConstraint { Drawing = d, SubType = HostLayer.SubType, Targets = new List<object>() };
			HostConstraint.All.Add(layer);
			HostConstraintData.Of(layer).Name = name;
			HostLayer.Of[layer] = new HostLayer();
			return LayerOf(layer);
		}

		/// <summary>The layers holding any of the shapes.</summary>
		public unsafe List<Constraint> GetAttachedConstraints(List<Shape> shapes)
		{
			HashSet<object> objects = new HashSet<object>((shapes ?? new List<Shape>()).Select(s => Module1.HostObjectOf(s.GetSource(null))).Where(o => o != null));
			return this.Layers().Where(c => c.Targets.Any(objects.Contains)).Select(LayerOf).ToList();
		}

		/// <summary>The devices and links placed on the drawing.</summary>
		public int ForeGroundObjects
		{
			get
			{
				HostDrawing d = this.HostDrawing;
				return d == null ? 0 : d.Root.Sons.Count + d.Project.Links.Count(l => l.From.Device.Parent == d.Root || l.To.Device.Parent == d.Root);
			}
		}

		/// <summary>The objects of the drawing's background; the stand-in's drawings have none.</summary>
		public int BackGroundObjects
		{
			get { return 0; }
		}

		/// <summary>Draws the drawing's devices (as named boxes) and its links, scaled into the rectangle.</summary>
		public unsafe void Draw(Graphics g, Rectangle rect)
		{
			HostDrawing d = this.HostDrawing;
			if (g == null || d == null || rect.Width <= 0 || rect.Height <= 0)
			{
				return;
			}
			List<HostDevice> devices = d.Root.Sons.Where(s => !HostHidden.Devices.Contains(s)).ToList();
			RectangleF all = RectangleF.Empty;
			foreach (HostDevice device in devices)
			{
				RectangleF r = Module1.GObj_GetBounds((GObj*)DxClasses.Of(device), false);
				all = all.IsEmpty ? r : RectangleF.Union(all, r);
			}
			if (all.IsEmpty)
			{
				return;
			}
			float scale = Math.Min(rect.Width / all.Width, rect.Height / all.Height);
			Func<RectangleF, RectangleF> map = r => new RectangleF(rect.Left + (r.Left - all.Left) * scale, rect.Top + (r.Top - all.Top) * scale, r.Width * scale, r.Height * scale);
			foreach (HostLink link in d.Project.Links.Where(l => devices.Contains(l.From.Device) && devices.Contains(l.To.Device)))
			{
				RectangleF a = map(Module1.GObj_GetBounds((GObj*)DxClasses.Of(link.From.Device), false));
				RectangleF b = map(Module1.GObj_GetBounds((GObj*)DxClasses.Of(link.To.Device), false));
				g.DrawLine(Pens.Gray, a.Left + a.Width / 2, a.Top + a.Height / 2, b.Left + b.Width / 2, b.Top + b.Height / 2);
			}
			foreach (HostDevice device in devices)
			{
				RectangleF r = map(Module1.GObj_GetBounds((GObj*)DxClasses.Of(device), false));
				g.FillRectangle(Brushes.White, r);
				g.DrawRectangle(Pens.Black, r.X, r.Y, r.Width, r.Height);
				using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, 8f * Math.Min(1f, scale))))
				{
					g.DrawString(device.Name, font, Brushes.Black, r);
				}
			}
		}
	}

	/// <summary>
	/// The switches and objects of a layer constraint (Constraint is not a partial class, so these
	/// are extension members). For a constraint that is no layer, the switches read false and are
	/// not set.
	/// </summary>
	public static class LayerMembers
	{
		private static unsafe HostConstraint HostOf(Constraint constraint)
		{
			return constraint == null ? null : NativeHeap.Get<HostConstraint>(constraint.GetSource());
		}

		private static HostLayer LayerOf(Constraint constraint)
		{
			HostConstraint c = HostOf(constraint);
			HostLayer layer;
			return c != null && HostLayer.Of.TryGetValue(c, out layer) ? layer : null;
		}

		private static bool Set(Constraint constraint, Action<HostLayer> change)
		{
			HostLayer layer = LayerOf(constraint);
			if (layer == null)
			{
				return false;
			}
			change(layer);
			return true;
		}

		extension(Constraint constraint)
		{
			public bool Visible { get { HostLayer l = LayerOf(constraint); return l != null && l.Visible; } }
			public bool Printable { get { HostLayer l = LayerOf(constraint); return l != null && l.Printable; } }
			public bool Reportable { get { HostLayer l = LayerOf(constraint); return l != null && l.Reportable; } }
			/// <summary>The layer new objects of the drawing are placed on.</summary>
			public bool Active { get { HostLayer l = LayerOf(constraint); return l != null && l.Active; } }

			/// <summary>True when no object is on the layer.</summary>
			public bool IsEmpty
			{
				get { HostConstraint c = HostOf(constraint); return c == null || c.Targets.Count == 0; }
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public bool SetVisibility([MarshalAs(UnmanagedType.U1)] bool visible, [MarshalAs(UnmanagedType.U1)] bool bUpdate)
			{
				return Set(constraint, l => l.Visible = visible);
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public bool SetPrintability([MarshalAs(UnmanagedType.U1)] bool printable, [MarshalAs(UnmanagedType.U1)] bool bUpdate)
			{
				return Set(constraint, l => l.Printable = printable);
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public bool SetReportability([MarshalAs(UnmanagedType.U1)] bool reportable, [MarshalAs(UnmanagedType.U1)] bool bUpdate)
			{
				return Set(constraint, l => l.Reportable = reportable);
			}

			/// <summary>Makes the layer the active one of its drawing (only one is).</summary>
			[return: MarshalAs(UnmanagedType.U1)]
			public bool SetActive([MarshalAs(UnmanagedType.U1)] bool active, [MarshalAs(UnmanagedType.U1)] bool bUpdate)
			{
				HostConstraint c = HostOf(constraint);
				if (c == null || !HostLayer.Of.ContainsKey(c))
				{
					return false;
				}
				if (active)
				{
					foreach (HostConstraint other in HostConstraint.All.Where(o => o.Drawing == c.Drawing && HostLayer.Of.ContainsKey(o)))
					{
						HostLayer.Of[other].Active = false;
					}
				}
				HostLayer.Of[c].Active = active;
				return true;
			}

			/// <summary>Takes the shapes off the layer.</summary>
			public unsafe void RemoveShapes(List<Shape> shapes)
			{
				HostConstraint c = HostOf(constraint);
				if (c == null || shapes == null)
				{
					return;
				}
				foreach (Shape shape in shapes)
				{
					c.Targets.Remove(Module1.HostObjectOf(shape.GetSource(null)));
				}
			}
		}
	}
}
