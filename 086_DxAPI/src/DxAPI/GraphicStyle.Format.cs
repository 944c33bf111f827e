using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using ElterixAPI;
using Host;

namespace DxAPI
{
	/// <summary>
	/// What the format dialog reads and writes on a style besides its line, fill and image values:
	/// the second gradient colour, the corner roundness, the link's connector, protocol and
	/// professional flag, the picture of a symbol; gathering one style from several shapes (with
	/// the properties they differ in), and the link commands (bring links to front, reset links,
	/// make a protocol's default).
	/// </summary>
	public partial class GraphicStyle
	{
		private static readonly Dictionary<DxAPIStyleProp, string> s_PropKeys = new Dictionary<DxAPIStyleProp, string>
		{
			{ DxAPIStyleProp.Style_OutLine, "OutLine" }, { DxAPIStyleProp.Style_LineColor, "LineColor" },
			{ DxAPIStyleProp.Style_LineWidth, "LineWidth" }, { DxAPIStyleProp.Style_LineStyle, "LineStyle" },
			{ DxAPIStyleProp.Style_LineArrowStyleLeft, "Arrow" }, { DxAPIStyleProp.Style_LineArrowStyleRight, "Arrow" },
			{ DxAPIStyleProp.Style_LineArrowSizeLeft, "ArrowSize" }, { DxAPIStyleProp.Style_LineArrowSizeRight, "ArrowSize" },
			{ DxAPIStyleProp.Style_LineRoundness, "Roundness" }, { DxAPIStyleProp.Style_FillType, "FillType" },
			{ DxAPIStyleProp.Style_FillColor, "FillColor" }, { DxAPIStyleProp.Style_FillAlphaBlend, "FillAlpha" },
			{ DxAPIStyleProp.Style_FillPatternForeColor, "PatternFore" }, { DxAPIStyleProp.Style_FillPatternBackColor, "PatternBack" },
			{ DxAPIStyleProp.Style_FillPatternResourceID, "Pattern" }, { DxAPIStyleProp.Style_FillGradientColor1, "Gradient1" },
			{ DxAPIStyleProp.Style_FillGradientColor2, "Gradient2" }, { DxAPIStyleProp.Style_FillGradientType, "GradientType" },
			{ DxAPIStyleProp.Style_FillGradientForward, "GradientForward" }, { DxAPIStyleProp.Style_FillGradientCentered, "GradientCentered" },
			{ DxAPIStyleProp.Style_LinkConnType, "LinkConnType" }, { DxAPIStyleProp.Style_LinkProtocol, "LinkProtocol" },
			{ DxAPIStyleProp.Style_ImageAlphaBlend, "ImageAlpha" }, { DxAPIStyleProp.Style_ImageContrast, "Contrast" },
			{ DxAPIStyleProp.Style_ImageIntensity, "Intensity" }, { DxAPIStyleProp.Style_ImageGamma, "Gamma" },
			{ DxAPIStyleProp.Style_ImageSharpness, "Sharpness" }
		};

		private unsafe T Read<T>(string name, T def)
		{
			if ((GNXGraphicStyle*)null == this.m_pGNXStyle)
			{
				return def;
			}
			T value = Module1.GS_Get(this.m_pGNXStyle, name, def);
			GC.KeepAlive(this);
			return value;
		}

		private unsafe void Write(string name, object value, DxAPIStyleProp prop)
		{
			if ((GNXGraphicStyle*)null != this.m_pGNXStyle)
			{
				Module1.GS_Set(this.m_pGNXStyle, name, value);
				this.TouchProp(prop);
				Module1.GS_Fuzzy(this.m_pGNXStyle).Remove((int)prop);
				GC.KeepAlive(this);
			}
		}

		public unsafe Color FillGradientColor2
		{
			get { return ((GNXGraphicStyle*)null == this.m_pGNXStyle) ? Color.Black : GraphicStyle.ConvertToColor(Module1.GS_GetGradient2(this.m_pGNXStyle)); }
			set { this.Write("Gradient2", GraphicStyle.ConvertToCOLORREF(value), DxAPIStyleProp.Style_FillGradientColor2); }
		}

		/// <summary>The radius of rounded corners; 0 for square ones.</summary>
		public int LineRoundness
		{
			get { return this.Read("Roundness", 0); }
			set { this.Write("Roundness", value, DxAPIStyleProp.Style_LineRoundness); }
		}

		/// <summary>How a link runs between its ends.</summary>
		public DxAPILinkConnType LinkConnType
		{
			get { return this.Read("LinkConnType", DxAPILinkConnType.HorzToVert); }
			set { this.Write("LinkConnType", value, DxAPIStyleProp.Style_LinkConnType); }
		}

		/// <summary>A professional link carries its own protocol, which is not chosen here.</summary>
		public bool LinkIsProfessional
		{
			get { return this.Read("LinkProfessional", false); }
		}

		/// <summary>The protocol (media type) of a link.</summary>
		public string LinkProtocol
		{
			get { return this.Read("LinkProtocol", string.Empty); }
			set { this.Write("LinkProtocol", value ?? string.Empty, DxAPIStyleProp.Style_LinkProtocol); }
		}

		public string SelectedProtocol
		{
			get { return this.LinkProtocol; }
		}

		/// <summary>The protocols a link may be given: those of the project's links.</summary>
		public string[] ConnectionTypeItems
		{
			get { return HostProtocols.OfLayer(1).Keys.OrderBy(p => p, StringComparer.OrdinalIgnoreCase).ToArray(); }
		}

		/// <summary>The picture of the symbol the style was gathered from, or null.</summary>
		public Image PreviewImage
		{
			get { return this.Read<Image>("Image", null); }
		}

		/// <summary>True when the shapes the style was gathered from differ in the property.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsFuzzyProp(DxAPIStyleProp prop)
		{
			if ((GNXGraphicStyle*)null == this.m_pGNXStyle)
			{
				return false;
			}
			bool fuzzy = Module1.GS_Fuzzy(this.m_pGNXStyle).Contains((int)prop);
			GC.KeepAlive(this);
			return fuzzy;
		}

		private static bool Fits(Shape shape, DxAPIFormatType type)
		{
			bool link = shape is LinkShape;
			switch (type)
			{
				case DxAPIFormatType.Format_Link:
					return link;
				case DxAPIFormatType.Format_Picture:
					return shape is SymbolShape || shape is DeviceShape;
				default:
					return !link || type == DxAPIFormatType.Format_Line;
			}
		}

		/// <summary>
		/// Gathers the style of the shapes of the selection that the format applies to: this
		/// style takes the first one's values, and every property in which another differs is
		/// marked fuzzy. The shapes gathered are returned; none leaves the style as it was.
		/// </summary>
		public unsafe Collection GetIntersection(Collection shapes, DxAPIFormatType type)
		{
			List<object> objects = new List<object>();
			List<Shape> fitting = new List<Shape>();
			if (shapes != null)
			{
				foreach (Shape shape in shapes)
				{
					if (shape != null && Fits(shape, type) && shape.GetSource(null) != null)
					{
						fitting.Add(shape);
						objects.Add(Module1.HostObjectOf(shape.GetSource(null)));
					}
				}
			}
			if (fitting.Count > 0 && (GNXGraphicStyle*)null != this.m_pGNXStyle)
			{
				GraphicStyle first = fitting[0].GStyle;
				Module1.CopyGraphicStyle(this.m_pGNXStyle, first.m_pGNXStyle);
				HashSet<int> fuzzy = Module1.GS_Fuzzy(this.m_pGNXStyle);
				fuzzy.Clear();
				foreach (Shape other in fitting.Skip(1))
				{
					GraphicStyle style = other.GStyle;
					foreach (KeyValuePair<DxAPIStyleProp, string> prop in s_PropKeys)
					{
						if (!object.Equals(Module1.GS_Value(this.m_pGNXStyle, prop.Value), Module1.GS_Value(style.m_pGNXStyle, prop.Value)))
						{
							fuzzy.Add((int)prop.Key);
						}
					}
				}
				this.m_touched = 0;
			}
			GC.KeepAlive(this);
			return new Collection(NativeHeap.Ptr(new HostCollection(objects)), Shape.GetObjectCreator(), true);
		}

		/// <summary>Moves the links among the shapes to the front of their drawings.</summary>
		public unsafe void BringLinksToFront(Collection shapes)
		{
			if (shapes == null)
			{
				return;
			}
			foreach (Shape shape in shapes)
			{
				HostLink link = shape == null ? null : Module1.HostObjectOf(shape.GetSource(null)) as HostLink;
				if (link != null)
				{
					HostProject project = link.From.Device.Project;
					project.Links.Remove(link);
					project.Links.Add(link);
				}
			}
		}

		/// <summary>Gives the links among the shapes back the document's style.</summary>
		public unsafe void ResetLinks(Collection shapes)
		{
			GraphicStyle doc = new GraphicStyle();
			GraphicStyle.GetDocStyle(doc);
			if (shapes == null)
			{
				return;
			}
			foreach (Shape shape in shapes)
			{
				if (shape is LinkShape)
				{
					shape.GStyle = doc;
				}
			}
		}

		/// <summary>Makes this style the one new links of the protocol are drawn with.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetAsLinkDefault(string protocol)
		{
			if (string.IsNullOrEmpty(protocol))
			{
				return false;
			}
			HostProtocolDefaults.Styles[protocol] = new GraphicStyle(this);
			return true;
		}
	}

	/// <summary>The styles new links of each protocol are drawn with.</summary>
	internal static class HostProtocolDefaults
	{
		public static readonly Dictionary<string, GraphicStyle> Styles = new Dictionary<string, GraphicStyle>(StringComparer.OrdinalIgnoreCase);
	}
}
