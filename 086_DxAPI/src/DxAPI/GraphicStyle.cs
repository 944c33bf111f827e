/*
 * Wraps a native graphic-style object held in m_pGNXStyle and exposes its outline, line, arrow,
 * fill, gradient, image-effect and shadow settings as .NET properties. Each public property first
 * checks that pointer: getters return a fixed default and setters do nothing when it is null. A
 * setter converts the .NET value (Color, DashStyle or an enum) to its native form, calls the
 * matching Module1 function, then reports the change through TouchProp with a DxAPIStyleProp
 * member. Static helpers translate between packed colours and Color, pen style codes and
 * DashStyle, and the single native arrow code shared by both line ends and per-side arrow styles.
 * GC.KeepAlive after native calls keeps the wrapper reachable, so it cannot be finalized and drop
 * its native style mid-call.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace DxAPI
{
	public partial class GraphicStyle : IDisposable
	{
		/// <summary>
		/// Forwards straight to DropNativeStyle with no extra managed cleanup on the disposing
		/// path.
		/// </summary>
		private void ReleaseNativeStyle()
		{
			this.DropNativeStyle();
		}

		
		/// <summary>
		/// Calls GNXGraphicStyle_Touch only when a native style is attached; with a null pointer
		/// the call is silently ignored and GC.KeepAlive is skipped too.
		/// </summary>
		public unsafe void Touch()
		{
			GNXGraphicStyle* nativeStyle;
			if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
			{
				Module1.GNXGraphicStyle_Touch(nativeStyle);
				GC.KeepAlive(this);
			}
		}

		
		public unsafe void ResetState()
		{
			GNXGraphicStyle* nativeStyle;
			if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
			{
				// Sets the native state to value 5 of GNXStyleState.State; nothing happens when no
				// native style is attached.
				Module1.GNXGraphicStyle_SetState(nativeStyle, (GNXStyleState.State)5);
				GC.KeepAlive(this);
			}
		}

		
		public unsafe bool HasOutLine
		{
			
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				GNXGraphicStyle* nativeStyle;
				// The && short-circuits, so with no native style the native query is never made
				// and the getter reports false.
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle) && 0 != Module1.GNXGraphicStyle_HasOutLine(nativeStyle))
				{
					GC.KeepAlive(this);
					return true;
				}
				GC.KeepAlive(this);
				return false;
			}
			
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
				{
					// The bool goes to native as 1 or 0; TouchProp runs only when the native write
					// happened, while GC.KeepAlive below runs either way.
					Module1.GNXGraphicStyle_SetOutLine(nativeStyle, value ? 1 : 0);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_OutLine);
				}
				GC.KeepAlive(this);
			}
		}

		
		public unsafe Color LineColor
		{
			
			get
			{
				// With no native style the getter returns Color.Black; otherwise the native value
				// goes through ConvertToColor, which always yields an opaque colour.
				if ((GNXGraphicStyle*)null == this.m_pGNXStyle)
				{
					return Color.Black;
				}
				var value = GraphicStyle.ConvertToColor(Module1.GS_GetLineColor(this.m_pGNXStyle));
				GC.KeepAlive(this);
				return value;
			}
			
			set
			{
				if ((GNXGraphicStyle*)null != this.m_pGNXStyle)
				{
					// The alpha of the incoming Color is dropped because ConvertToCOLORREF packs
					// only R, G and B, so a half-transparent red reads back as opaque red.
					uint color = GraphicStyle.ConvertToCOLORREF(value);
					Module1.GNXGraphicStyle_SetLineColor(this.m_pGNXStyle, color);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_LineColor);
					GC.KeepAlive(this);
				}
			}
		}

		
		public unsafe DxAPILineWidth LineWidth
		{
			
			get
			{
				if ((GNXGraphicStyle*)null == this.m_pGNXStyle)
				{
					return DxAPILineWidth.LineWidthDefault;
				}
				// The native integer is cast straight to DxAPILineWidth.
				var value = (DxAPILineWidth)Module1.GS_GetLineWidth(this.m_pGNXStyle);
				GC.KeepAlive(this);
				return value;
			}
			
			set
			{
				if ((GNXGraphicStyle*)null != this.m_pGNXStyle)
				{
					// The enum value is converted through ConvertLineWidth before it is stored, so the native
					// width differs from the enum's integer.
					int num = Module1.ConvertLineWidth((int)value);
					Module1.GNXGraphicStyle_SetLineWidth(this.m_pGNXStyle, num);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_LineWidth);
					GC.KeepAlive(this);
				}
			}
		}

		
		public unsafe bool SupportsArrow
		{
			
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle) && 0 != Module1.GNXGraphicStyle_SupportsArrow(nativeStyle))
				{
					GC.KeepAlive(this);
					return true;
				}
				GC.KeepAlive(this);
				return false;
			}
		}

		
		/// <summary>
		/// Decodes the one native arrow code for the requested side; with no native style it
		/// reports NoArrow. Example: a native code of 64 gives ArrowStyle_1 for Right and NoArrow
		/// for Left.
		/// </summary>
		public unsafe DxAPIArrowStyle GetLineArrowStyle(DxAPILineSide side)
		{
			GNXGraphicStyle* nativeStyle = this.m_pGNXStyle;
			if ((GNXGraphicStyle*)null == nativeStyle)
			{
				return DxAPIArrowStyle.NoArrow;
			}
			DxAPIArrowStyle dxapiarrowStyle = GraphicStyle.ConvertToDxAPIArrowStyle(Module1.GNXGraphicStyle_GetArrow(nativeStyle), side);
			GC.KeepAlive(this);
			return dxapiarrowStyle;
		}

		
		public unsafe void SetLineArrowStyle(DxAPIArrowStyle style, DxAPILineSide side)
		{
			if ((GNXGraphicStyle*)null != this.m_pGNXStyle)
			{
				// The native style keeps a single arrow code for both ends, so the opposite end's
				// current style is read first and folded into the new code; that is how the other
				// end's arrow survives this write.
				DxAPIArrowStyle lineArrowStyle;
				if (DxAPILineSide.Left == side)
				{
					lineArrowStyle = this.GetLineArrowStyle(DxAPILineSide.Right);
				}
				else
				{
					lineArrowStyle = this.GetLineArrowStyle(DxAPILineSide.Left);
				}
				ArrowType arrowType = GraphicStyle.ConvertToArrowType(style, side, lineArrowStyle);
				Module1.GNXGraphicStyle_SetArrow(this.m_pGNXStyle, arrowType);
				// The TouchProp key follows the side even though one combined native code was
				// written.
				if (DxAPILineSide.Left == side)
				{
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_LineArrowStyleLeft);
				}
				else
				{
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_LineArrowStyleRight);
				}
				GC.KeepAlive(this);
			}
		}

		
		public unsafe DxAPIArrowSize GetLineArrowSize(DxAPILineSide side)
		{
			GNXGraphicStyle* nativeStyle = this.m_pGNXStyle;
			if ((GNXGraphicStyle*)null == nativeStyle)
			{
				return DxAPIArrowSize.Medium;
			}
			// GNXGraphicStyle_GetArrowSize takes no side argument, so Left and Right read the same
			// native size. With no native style the result is Medium.
			ArrowSize arrowSize = Module1.GNXGraphicStyle_GetArrowSize(nativeStyle);
			GC.KeepAlive(this);
			return (DxAPIArrowSize)arrowSize;
		}

		
		public unsafe void SetLineArrowSize(DxAPIArrowSize size, DxAPILineSide side)
		{
			// The size is written only when the requested side currently has an arrow; for a side
			// with NoArrow the call does nothing, not even TouchProp. The native size is a single
			// value, so writing it for one side also changes what the other side reads.
			if ((GNXGraphicStyle*)null != this.m_pGNXStyle && DxAPIArrowStyle.NoArrow != this.GetLineArrowStyle(side))
			{
				Module1.GNXGraphicStyle_SetArrowSize(this.m_pGNXStyle, (ArrowSize)size);
				if (DxAPILineSide.Left == side)
				{
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_LineArrowSizeLeft);
				}
				else
				{
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_LineArrowSizeRight);
				}
				GC.KeepAlive(this);
			}
		}

		
		public unsafe DashStyle LineStyle
		{
			
			get
			{
				if ((GNXGraphicStyle*)null == this.m_pGNXStyle)
				{
					return DashStyle.Solid;
				}
				var value = GraphicStyle.ConvertToDashStyle(Module1.GS_GetPenStyle(this.m_pGNXStyle));
				GC.KeepAlive(this);
				return value;
			}
			
			set
			{
				uint gdipenStyle;
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
				{
					// Same mapping as ConvertToGDIPenStyle: Solid 0, Dash 1, Dot 2, DashDot 3,
					// DashDotDot 4. Any other DashStyle, such as Custom, is stored as 0 and reads
					// back as Solid.
					if (value == DashStyle.Solid)
					{
						gdipenStyle = 0U;
					}
					else
					{
						if (value == DashStyle.Dash)
						{
							gdipenStyle = 1U;
						}
						else
						{
							if (value == DashStyle.Dot)
							{
								gdipenStyle = 2U;
							}
							else
							{
								if (value == DashStyle.DashDot)
								{
									gdipenStyle = 3U;
								}
								else
								{
									if (value == DashStyle.DashDotDot)
									{
										gdipenStyle = 4U;
									}
									else
									{
										gdipenStyle = 0U;
									}
								}
							}
						}
					}
					Module1.GNXGraphicStyle_SetLineStyle(nativeStyle, gdipenStyle);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_LineStyle);
					GC.KeepAlive(this);
				}
			}
		}

		
		public unsafe bool SupportsLineRoundness
		{
			
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle) && 0 != Module1.GNXGraphicStyle_SupportsLineRoundness(nativeStyle))
				{
					GC.KeepAlive(this);
					return true;
				}
				GC.KeepAlive(this);
				return false;
			}
		}

		
		public unsafe bool SupportsFill
		{
			
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle) && 0 != Module1.GNXGraphicStyle_SupportsFill(nativeStyle))
				{
					GC.KeepAlive(this);
					return true;
				}
				GC.KeepAlive(this);
				return false;
			}
		}

		
		/// <summary>
		/// Getter and setter cast between DxAPIFillType and GFillType by integer value, so the two
		/// enums must keep matching numbers. With no native style the getter reports FillNone.
		/// </summary>
		public unsafe DxAPIFillType FillType
		{
			
			get
			{
				GNXGraphicStyle* nativeStyle = this.m_pGNXStyle;
				if ((GNXGraphicStyle*)null == nativeStyle)
				{
					return DxAPIFillType.FillNone;
				}
				GFillType result = Module1.GNXGraphicStyle_GetFillType(nativeStyle);
				GC.KeepAlive(this);
				return (DxAPIFillType)result;
			}
			
			set
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
				{
					Module1.GNXGraphicStyle_SetFillType(nativeStyle, (GFillType)value);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_FillType);
					GC.KeepAlive(this);
				}
			}
		}

		
		public unsafe Color FillColor
		{
			
			get
			{
				if ((GNXGraphicStyle*)null == this.m_pGNXStyle)
				{
					return Color.White;
				}
				var value = GraphicStyle.ConvertToColor(Module1.GS_GetFillColor(this.m_pGNXStyle));
				GC.KeepAlive(this);
				return value;
			}
			
			set
			{
				if ((GNXGraphicStyle*)null != this.m_pGNXStyle)
				{
					uint color = GraphicStyle.ConvertToCOLORREF(value);
					Module1.GNXGraphicStyle_SetFillColor(this.m_pGNXStyle, color);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_FillColor);
					GC.KeepAlive(this);
				}
			}
		}

		
		public unsafe byte FillAlphaBlend
		{
			
			get
			{
				GNXGraphicStyle* nativeStyle = this.m_pGNXStyle;
				if ((GNXGraphicStyle*)null == nativeStyle)
				{
					// With no native style the fill reads as fully opaque, 255.
					return 255;
				}
				byte b = Module1.GNXGraphicStyle_GetFillAlpha(nativeStyle);
				GC.KeepAlive(this);
				return b;
			}
			
			set
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
				{
					Module1.GNXGraphicStyle_SetFillAlpha(nativeStyle, value);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_FillAlphaBlend);
					GC.KeepAlive(this);
				}
			}
		}

		
		public unsafe Color FillPatternForeColor
		{
			
			get
			{
				if ((GNXGraphicStyle*)null == this.m_pGNXStyle)
				{
					return Color.Black;
				}
				var value = GraphicStyle.ConvertToColor(Module1.GS_GetPatternFore(this.m_pGNXStyle));
				GC.KeepAlive(this);
				return value;
			}
			
			set
			{
				if ((GNXGraphicStyle*)null != this.m_pGNXStyle)
				{
					Module1.GNXGraphicStyle_SetPatternForeColor(this.m_pGNXStyle, GraphicStyle.ConvertToCOLORREF(value));
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_FillPatternForeColor);
					GC.KeepAlive(this);
				}
			}
		}

		
		public unsafe Color FillPatternBackColor
		{
			
			get
			{
				if ((GNXGraphicStyle*)null == this.m_pGNXStyle)
				{
					return Color.White;
				}
				var value = GraphicStyle.ConvertToColor(Module1.GS_GetPatternBack(this.m_pGNXStyle));
				GC.KeepAlive(this);
				return value;
			}
			
			set
			{
				if ((GNXGraphicStyle*)null != this.m_pGNXStyle)
				{
					Module1.GNXGraphicStyle_SetPatternBackColor(this.m_pGNXStyle, GraphicStyle.ConvertToCOLORREF(value));
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_FillPatternBackColor);
					GC.KeepAlive(this);
				}
			}
		}

		
		public unsafe uint FillPatternResourceID
		{
			
			get
			{
				if ((GNXGraphicStyle*)null == this.m_pGNXStyle)
				{
					return 0U;
				}
				var value = Module1.GS_GetPattern(this.m_pGNXStyle);
				GC.KeepAlive(this);
				return value;
			}
			
			set
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
				{
					// The setter adds 1030 before storing, so writing 5 sends 1035 to
					// GNXGraphicStyle_SetPattern; the getter above hands back GS_GetPattern's
					// value as it is.
					Module1.GNXGraphicStyle_SetPattern(nativeStyle, value + 1030U);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_FillPatternResourceID);
					GC.KeepAlive(this);
				}
			}
		}

		
		public unsafe Color FillGradientColor1
		{
			
			get
			{
				if ((GNXGraphicStyle*)null == this.m_pGNXStyle)
				{
					return Color.White;
				}
				var value = GraphicStyle.ConvertToColor(Module1.GS_GetGradient1(this.m_pGNXStyle));
				GC.KeepAlive(this);
				return value;
			}
			
			set
			{
				if ((GNXGraphicStyle*)null != this.m_pGNXStyle)
				{
					Module1.GNXGraphicStyle_SetGradientColor1(this.m_pGNXStyle, GraphicStyle.ConvertToCOLORREF(value));
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_FillGradientColor1);
					GC.KeepAlive(this);
				}
			}
		}

		
		/// <summary>
		/// Values are cast between DxAPIGradientType and GRADIENT_TYPE by integer value; with no
		/// native style the getter reports Horizontal.
		/// </summary>
		public unsafe DxAPIGradientType FillGradientType
		{
			
			get
			{
				if ((GNXGraphicStyle*)null == this.m_pGNXStyle)
				{
					return DxAPIGradientType.Horizontal;
				}
				var value = (DxAPIGradientType)Module1.GS_GetGradientType(this.m_pGNXStyle);
				GC.KeepAlive(this);
				return value;
			}
			
			set
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
				{
					Module1.GNXGraphicStyle_SetGradientType(nativeStyle, (GRADIENT_TYPE)value);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_FillGradientType);
					GC.KeepAlive(this);
				}
			}
		}

		
		/// <summary>
		/// Write-only property: the bool goes to native as 1 or 0, and nothing here reads it back.
		/// FillGradientCentered below works the same way.
		/// </summary>
		public unsafe bool FillGradientForward
		{
			
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
				{
					Module1.GNXGraphicStyle_SetGradientForward(nativeStyle, value ? 1 : 0);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_FillGradientForward);
					GC.KeepAlive(this);
				}
			}
		}

		
		public unsafe bool FillGradientCentered
		{
			
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
				{
					Module1.GNXGraphicStyle_SetGradientCentered(nativeStyle, value ? 1 : 0);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_FillGradientCentered);
					GC.KeepAlive(this);
				}
			}
		}

		
		public unsafe bool SupportsImageEffects
		{
			
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle) && 0 != Module1.GNXGraphicStyle_SupportsImageEffects(nativeStyle))
				{
					GC.KeepAlive(this);
					return true;
				}
				GC.KeepAlive(this);
				return false;
			}
		}

		
		public unsafe byte ImageAlphaBlend
		{
			
			get
			{
				GNXGraphicStyle* nativeStyle = this.m_pGNXStyle;
				if ((GNXGraphicStyle*)null == nativeStyle)
				{
					// With no native style the image reads as fully opaque, 255.
					return 255;
				}
				byte b = Module1.GNXGraphicStyle_GetImageAlpha(nativeStyle);
				GC.KeepAlive(this);
				return b;
			}
			
			set
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
				{
					Module1.GNXGraphicStyle_SetImageAlpha(nativeStyle, value);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_ImageAlphaBlend);
					GC.KeepAlive(this);
				}
			}
		}

		
		/// <summary>
		/// The int passes to native unchanged; ImageContrastMin and ImageContrastMax are not
		/// consulted here, and the intensity and sharpness properties below behave the same.
		/// </summary>
		public unsafe int ImageContrast
		{
			
			get
			{
				GNXGraphicStyle* nativeStyle = this.m_pGNXStyle;
				if ((GNXGraphicStyle*)null == nativeStyle)
				{
					return 0;
				}
				int result = Module1.GNXGraphicStyle_GetContrast(nativeStyle);
				GC.KeepAlive(this);
				return result;
			}
			
			set
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
				{
					Module1.GNXGraphicStyle_SetContrast(nativeStyle, value);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_ImageContrast);
					GC.KeepAlive(this);
				}
			}
		}

		
		public unsafe int ImageIntensity
		{
			
			get
			{
				GNXGraphicStyle* nativeStyle = this.m_pGNXStyle;
				if ((GNXGraphicStyle*)null == nativeStyle)
				{
					return 0;
				}
				int result = Module1.GNXGraphicStyle_GetIntensity(nativeStyle);
				GC.KeepAlive(this);
				return result;
			}
			
			set
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
				{
					Module1.GNXGraphicStyle_SetIntensity(nativeStyle, value);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_ImageIntensity);
					GC.KeepAlive(this);
				}
			}
		}

		
		/// <summary>
		/// Returns 100 when no native style is attached. Native gamma is unsigned: the getter casts
		/// uint to int and the setter int to uint, so a value of -1 would be stored as 4294967295.
		/// </summary>
		public unsafe int ImageGamma
		{
			
			get
			{
				GNXGraphicStyle* nativeStyle = this.m_pGNXStyle;
				if ((GNXGraphicStyle*)null == nativeStyle)
				{
					return 100;
				}
				uint result = Module1.GNXGraphicStyle_GetGamma(nativeStyle);
				GC.KeepAlive(this);
				return (int)result;
			}
			
			set
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
				{
					Module1.GNXGraphicStyle_SetGamma(nativeStyle, (uint)value);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_ImageGamma);
					GC.KeepAlive(this);
				}
			}
		}

		
		public unsafe int ImageSharpness
		{
			
			get
			{
				GNXGraphicStyle* nativeStyle = this.m_pGNXStyle;
				if ((GNXGraphicStyle*)null == nativeStyle)
				{
					return 0;
				}
				int result = Module1.GNXGraphicStyle_GetSharpness(nativeStyle);
				GC.KeepAlive(this);
				return result;
			}
			
			set
			{
				GNXGraphicStyle* nativeStyle;
				if ((GNXGraphicStyle*)null != (nativeStyle = this.m_pGNXStyle))
				{
					Module1.GNXGraphicStyle_SetSharpness(nativeStyle, value);
					this.TouchProp(GraphicStyle.DxAPIStyleProp.Style_ImageSharpness);
					GC.KeepAlive(this);
				}
			}
		}

		
		/// <summary>
		/// Each read builds a new GraphicStyle around the pointer returned by
		/// GNXGraphicStyle_GetShadowStyle; with no shadow, or no native style on this object, it
		/// returns null.
		/// </summary>
		public unsafe GraphicStyle GShadowStyle
		{
			
			get
			{
				GNXGraphicStyle* nativeStyle = this.m_pGNXStyle;
				if ((GNXGraphicStyle*)null == nativeStyle)
				{
					return null;
				}
				GNXGraphicStyle* ptr = Module1.GNXGraphicStyle_GetShadowStyle(nativeStyle);
				if ((GNXGraphicStyle*)null != ptr)
				{
					GC.KeepAlive(this);
					return new GraphicStyle(ptr);
				}
				GC.KeepAlive(this);
				return null;
			}
			
			set
			{
				GNXGraphicStyle* pGNXStyle = this.m_pGNXStyle;
				if ((GNXGraphicStyle*)null != pGNXStyle)
				{
					// A null value clears the shadow without calling GNXGraphicStyle_ShowShadow,
					// unlike the FillNone path below.
					if (null == value)
					{
						Module1.GNXGraphicStyle_SetShadowStyle(pGNXStyle, null);
						GC.KeepAlive(this);
					}
					else
					{
						// A shadow style with FillNone, or with no native style, is treated like
						// clearing the shadow, and GNXGraphicStyle_ShowShadow is then always called.
						if (value.FillType != DxAPIFillType.FillNone)
						{
							GNXGraphicStyle* pGNXStyle2 = value.m_pGNXStyle;
							if ((GNXGraphicStyle*)null != pGNXStyle2)
							{
								Module1.GNXGraphicStyle_SetShadowStyle(this.m_pGNXStyle, pGNXStyle2);
								// After copying in a shadow with a fill, GNXGraphicStyle_ShowShadow is called only when
								// GNXGraphicStyle_HasFill reports nonzero for the source style.
								if (0 != Module1.GNXGraphicStyle_HasFill(value.m_pGNXStyle))
								{
									Module1.GNXGraphicStyle_ShowShadow(this.m_pGNXStyle);
								}
								GC.KeepAlive(this);
								return;
							}
						}
						Module1.GNXGraphicStyle_SetShadowStyle(this.m_pGNXStyle, null);
						Module1.GNXGraphicStyle_ShowShadow(this.m_pGNXStyle);
						GC.KeepAlive(this);
					}
				}
			}
		}

		
		/// <summary>
		/// Returns the raw pointer with no null check or GC.KeepAlive, so the caller must keep this
		/// GraphicStyle alive while it uses the pointer.
		/// </summary>
		internal unsafe GNXGraphicStyle* pGNXStyle
		{
			
			get
			{
				return this.m_pGNXStyle;
			}
		}

		
		/// <summary>
		/// Looks up the main frame's active document and passes this wrapper's native style to
		/// GDocBase_GetDefaultStyle. Returns true only when both the document and the native style
		/// exist; otherwise nothing is called and the result is false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool GetDocStyle(GraphicStyle style)
		{
			GDocBase* doc = Module1.CMainFrame_GetActiveDocument((CMainFrame*)Module1.AfxGetMainWnd());
			if ((GDocBase*)null != doc)
			{
				GNXGraphicStyle* nativeStyle = style.m_pGNXStyle;
				if ((GNXGraphicStyle*)null != nativeStyle)
				{
					Module1.GDocBase_GetDefaultStyle(doc, nativeStyle);
					return true;
				}
			}
			return false;
		}

		
		/// <summary>
		/// Mirror of GetDocStyle that hands the native style to GDocBase_SetDefaultStyle, with the
		/// same true-only-when-both-exist result.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool SetDocStyle(GraphicStyle style)
		{
			GDocBase* doc = Module1.CMainFrame_GetActiveDocument((CMainFrame*)Module1.AfxGetMainWnd());
			if ((GDocBase*)null != doc)
			{
				GNXGraphicStyle* nativeStyle = style.m_pGNXStyle;
				if ((GNXGraphicStyle*)null != nativeStyle)
				{
					Module1.GDocBase_SetDefaultStyle(doc, nativeStyle);
					return true;
				}
			}
			return false;
		}

		
		/// <summary>
		/// Unpacks a COLORREF-style 0x00BBGGRR value: low byte red, next byte green, third byte
		/// blue; the top byte is ignored and alpha is always 255. Example: 0x00332211 gives R 0x11,
		/// G 0x22, B 0x33.
		/// </summary>
		public static Color ConvertToColor(uint color)
		{
			return Color.FromArgb(255, (byte)color, (byte)((ushort)color >> 8), (byte)(color >> 16));
		}

		
		/// <summary>
		/// Computes R + G*256 + B*65536, the reverse of ConvertToColor for the three colour
		/// channels. Example: R 0x11, G 0x22, B 0x33 gives 0x00332211; alpha is discarded, so a
		/// translucent Color comes back opaque.
		/// </summary>
		public static uint ConvertToCOLORREF(Color color)
		{
			return (uint)color.R + ((uint)color.G + (uint)color.B * 256U) * 256U;
		}

		/// <summary>
		/// Codes 0 to 4 map to Solid, Dash, Dot, DashDot and DashDotDot; any other code falls back
		/// to Solid.
		/// </summary>
		public static DashStyle ConvertToDashStyle(uint GDIPenStyle)
		{
			DashStyle result;
			if (GDIPenStyle == 0U)
			{
				result = DashStyle.Solid;
			}
			else if (GDIPenStyle == 1U)
			{
				result = DashStyle.Dash;
			}
			else if (GDIPenStyle == 2U)
			{
				result = DashStyle.Dot;
			}
			else if (GDIPenStyle == 3U)
			{
				result = DashStyle.DashDot;
			}
			else if (GDIPenStyle == 4U)
			{
				result = DashStyle.DashDotDot;
			}
			else
			{
				result = DashStyle.Solid;
			}
			return result;
		}

		/// <summary>
		/// Reverse of ConvertToDashStyle; DashStyle values without a code, such as Custom, become 0
		/// and so read back as Solid.
		/// </summary>
		public static uint ConvertToGDIPenStyle(DashStyle dashStyle)
		{
			uint result;
			if (dashStyle == DashStyle.Solid)
			{
				result = 0U;
			}
			else
			{
				if (dashStyle == DashStyle.Dash)
				{
					result = 1U;
				}
				else
				{
					if (dashStyle == DashStyle.Dot)
					{
						result = 2U;
					}
					else
					{
						if (dashStyle == DashStyle.DashDot)
						{
							result = 3U;
						}
						else
						{
							if (dashStyle == DashStyle.DashDotDot)
							{
								result = 4U;
							}
							else
							{
								result = 0U;
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The native code carries both ends: 32, 128 and 224 set only the left end, 64, 160 and
		/// 256 only the right, and 96, 192 and 288 both ends, for ArrowStyle_1, 2 and 3 in that
		/// order. A code not listed, or a one-sided code asked about the other side, decodes to
		/// NoArrow.
		/// </summary>
		public static DxAPIArrowStyle ConvertToDxAPIArrowStyle(ArrowType arrowType, DxAPILineSide side)
		{
			DxAPIArrowStyle dxapiarrowStyle = DxAPIArrowStyle.NoArrow;
			switch ((int)arrowType)
			{
			case 0:
				dxapiarrowStyle = DxAPIArrowStyle.NoArrow;
				break;
			case 32:
				if (side == DxAPILineSide.Left)
				{
					dxapiarrowStyle = DxAPIArrowStyle.ArrowStyle_1;
				}
				break;
			case 64:
				if (side == DxAPILineSide.Right)
				{
					dxapiarrowStyle = DxAPIArrowStyle.ArrowStyle_1;
				}
				break;
			case 96:
				dxapiarrowStyle = DxAPIArrowStyle.ArrowStyle_1;
				break;
			case 128:
				if (side == DxAPILineSide.Left)
				{
					dxapiarrowStyle = DxAPIArrowStyle.ArrowStyle_2;
				}
				break;
			case 160:
				if (side == DxAPILineSide.Right)
				{
					dxapiarrowStyle = DxAPIArrowStyle.ArrowStyle_2;
				}
				break;
			case 192:
				dxapiarrowStyle = DxAPIArrowStyle.ArrowStyle_2;
				break;
			case 224:
				if (side == DxAPILineSide.Left)
				{
					dxapiarrowStyle = DxAPIArrowStyle.ArrowStyle_3;
				}
				break;
			case 256:
				if (side == DxAPILineSide.Right)
				{
					dxapiarrowStyle = DxAPIArrowStyle.ArrowStyle_3;
				}
				break;
			case 288:
				dxapiarrowStyle = DxAPIArrowStyle.ArrowStyle_3;
				break;
			}
			return dxapiarrowStyle;
		}

		/// <summary>
		/// Builds the combined native code from the new style for one side and the current style of
		/// the other. Equal styles give the both-ends code, so ArrowStyle_2 on both ends gives 192
		/// and NoArrow on both gives 0.
		/// </summary>
		public unsafe static ArrowType ConvertToArrowType(DxAPIArrowStyle style, DxAPILineSide side, DxAPIArrowStyle otherSideStyle)
		{
			ArrowType result = (ArrowType)0;
			if (otherSideStyle == style)
			{
				switch (style)
				{
				case DxAPIArrowStyle.NoArrow:
					result = (ArrowType)0;
					break;
				case DxAPIArrowStyle.ArrowStyle_1:
					result = (ArrowType)96;
					break;
				case DxAPIArrowStyle.ArrowStyle_2:
					result = (ArrowType)192;
					break;
				case DxAPIArrowStyle.ArrowStyle_3:
					result = (ArrowType)288;
					break;
				}
			}
			else
			{
				// The styles differ. Clearing a side keeps the other side's one-sided code:
				// clearing Left while Right is ArrowStyle_3 gives 256, which decodes as
				// ArrowStyle_3 on Right only.
				switch (style)
				{
				case DxAPIArrowStyle.NoArrow:
					switch (otherSideStyle)
					{
					case DxAPIArrowStyle.NoArrow:
						result = (ArrowType)0;
						break;
					case DxAPIArrowStyle.ArrowStyle_1:
					{
						int num;
						if (side == DxAPILineSide.Left)
						{
							num = 64;
						}
						else
						{
							num = 32;
						}
						result = (ArrowType)num;
						break;
					}
					case DxAPIArrowStyle.ArrowStyle_2:
					{
						int num;
						if (side == DxAPILineSide.Left)
						{
							num = 160;
						}
						else
						{
							num = 128;
						}
						result = (ArrowType)num;
						break;
					}
					case DxAPIArrowStyle.ArrowStyle_3:
					{
						int num;
						if (side == DxAPILineSide.Left)
						{
							num = 256;
						}
						else
						{
							num = 224;
						}
						result = (ArrowType)num;
						break;
					}
					}
					break;
				// Against an empty other side this gives the one-sided code, so ArrowStyle_1 on
				// Right gives 64. Against a different non-empty style it gives the both-ends code
				// of the new style: Left ArrowStyle_1 with Right ArrowStyle_2 gives 96, after
				// which both ends read as ArrowStyle_1.
				case DxAPIArrowStyle.ArrowStyle_1:
				{
					int num;
					ArrowType arrowType;
					if (otherSideStyle == DxAPIArrowStyle.NoArrow)
					{
						if (side == DxAPILineSide.Left)
						{
							num = 32;
						}
						else
						{
							num = 64;
						}
						arrowType = (ArrowType)num;
					}
					else
					{
						arrowType = (ArrowType)96;
					}
					result = arrowType;
					break;
				}
				case DxAPIArrowStyle.ArrowStyle_2:
				{
					int num;
					ArrowType arrowType;
					if (otherSideStyle == DxAPIArrowStyle.NoArrow)
					{
						if (side == DxAPILineSide.Left)
						{
							num = 128;
						}
						else
						{
							num = 160;
						}
						arrowType = (ArrowType)num;
					}
					else
					{
						arrowType = (ArrowType)192;
					}
					result = arrowType;
					break;
				}
				case DxAPIArrowStyle.ArrowStyle_3:
				{
					int num;
					ArrowType arrowType;
					if (otherSideStyle == DxAPIArrowStyle.NoArrow)
					{
						if (side == DxAPILineSide.Left)
						{
							num = 224;
						}
						else
						{
							num = 256;
						}
						arrowType = (ArrowType)num;
					}
					else
					{
						arrowType = (ArrowType)288;
					}
					result = arrowType;
					break;
				}
				}
			}
			return result;
		}

		/// <summary>
		/// Performs the same active-document lookup that GetDocStyle and SetDocStyle do inline;
		/// those methods check its result against null before using it.
		/// </summary>
		protected unsafe static GDocBase* GetGDoc()
		{
			return Module1.CMainFrame_GetActiveDocument((CMainFrame*)Module1.AfxGetMainWnd());
		}

		/// <summary>
		/// Both branches end in DropNativeStyle, so the native style is released from Dispose and from the
		/// finalizer alike.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseNativeStyle();
			}
			else
			{
				this.DropNativeStyle();
			}
		}

		/// <summary>
		/// Runs the disposing path, then tells the runtime not to finalize this object, because its
		/// native style has already been dropped.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Builds this wrapper entirely through op_Assign with the given style.
		/// </summary>
		public GraphicStyle(GraphicStyle style)
		{
			this.op_Assign(style);
		}

		
		/// <summary>
		/// Pointer to the native style. When it is null, each public property getter returns its
		/// default and each setter does nothing.
		/// </summary>
		protected unsafe GNXGraphicStyle* m_pGNXStyle;

		
		/// <summary>
		/// Public static bounds for the image properties; they are not readonly, and the setters
		/// shown pass values to native without consulting them.
		/// </summary>
		public static int ImageAlphaBlendMax = 255;

		
		/// <summary>
		/// Has no initializer, so it is 0 by the language default.
		/// </summary>
		public static int ImageAlphaBlendMin;

		
		public static int ImageContrastMax = 1000;

		
		public static int ImageContrastMin = -1000;

		
		public static int ImageIntensityMax = 1000;

		
		public static int ImageIntensityMin = -1000;

		
		/// <summary>
		/// Gamma range is 10 to 970, while the ImageGamma getter returns 100 when no native style
		/// is attached.
		/// </summary>
		public static int ImageGammaMax = 970;

		
		public static int ImageGammaMin = 10;

		
		public static int ImageSharpnessMax = 1000;

		
		public static int ImageSharpnessMin = -1000;

		
		/// <summary>
		/// Each setter passes one of these to TouchProp to name the property it changed. Members
		/// take implicit values from 0 in declaration order, so inserting a member renumbers every
		/// member after it.
		/// </summary>
		public enum DxAPIStyleProp
		{
			
			Style_OutLine,
			
			Style_LineColor,
			
			Style_LineWidth,
			
			Style_LineArrowStyleLeft,
			
			Style_LineArrowStyleRight,
			
			Style_LineArrowSizeLeft,
			
			Style_LineArrowSizeRight,
			
			Style_LineStyle,
			
			Style_LineRoundness,
			
			Style_FillType,
			
			Style_FillColor,
			
			Style_FillAlphaBlend,
			
			Style_FillPatternForeColor,
			
			Style_FillPatternBackColor,
			
			Style_FillPatternResourceID,
			
			Style_FillGradientColor1,
			
			Style_FillGradientColor2,
			
			Style_FillGradientType,
			
			Style_FillGradientForward,
			
			Style_FillGradientCentered,
			
			Style_LinkConnType,
			
			Style_LinkProtocol,
			
			Style_ImageAlphaBlend,
			
			Style_ImageContrast,
			
			Style_ImageIntensity,
			
			Style_ImageGamma,
			
			Style_ImageSharpness
		}
	}
}
