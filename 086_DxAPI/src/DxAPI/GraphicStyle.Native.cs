using System;

namespace DxAPI
{
	/// <summary>
	/// The other half of GraphicStyle: making a style (a new native style, or a wrapper of one the
	/// host holds), copying one, marking the properties changed, and releasing the native style.
	/// </summary>
	public partial class GraphicStyle
	{
		/// <summary>The properties set since the style was made, one bit per DxAPIStyleProp.</summary>
		private int m_touched;

		/// <summary>A new style with the host's default values.</summary>
		public unsafe GraphicStyle()
		{
			m_pGNXStyle = Module1.NewGraphicStyle();
		}

		internal unsafe GraphicStyle(GNXGraphicStyle* pStyle)
		{
			m_pGNXStyle = pStyle;
		}

		~GraphicStyle()
		{
			Dispose(false);
		}

		private void TouchProp(DxAPIStyleProp prop)
		{
			m_touched |= 1 << (int)prop;
		}

		/// <summary>Copies the other style's values and touched properties into this one (operator=).</summary>
		private unsafe void op_Assign(GraphicStyle style)
		{
			if (m_pGNXStyle == null)
			{
				m_pGNXStyle = Module1.NewGraphicStyle();
			}
			if (style != null && style.m_pGNXStyle != null)
			{
				Module1.CopyGraphicStyle(m_pGNXStyle, style.m_pGNXStyle);
				m_touched = style.m_touched;
			}
		}

		/// <summary>Drops the reference to the native style.</summary>
		private unsafe void DropNativeStyle()
		{
			m_pGNXStyle = null;
		}
	}
}
