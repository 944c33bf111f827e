/*
 * Scroll bar keys: styles and templates for horizontal and vertical bars, arrow and page buttons,
 * thumbs with touch variants, corner pieces, and grid-specific bars with their base styles.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum ScrollBarThemeKeys {
		ScrollBarVertStyle,
		ScrollBarHorzStyle,
		ScrollButtonDownStyle,
		ScrollButtonUpStyle,
		PageButtonStyle,
		PageButtonTouchStyle,
		ScrollThumbVertStyle,
		ScrollThumbVertTouchStyle,
		ScrollThumbHorzStyle,
		ScrollThumbHorzTouchStyle,
		ScrollButtonRightStyle,
		ScrollButtonLeftStyle,
		ScrollBarCornerStyle,
		ScrollingCornerStyle,
		ScrollButtonRightTemplate,
		ScrollButtonLeftTemplate,
		ScrollButtonUpTemplate,
		ScrollButtonDownTemplate,
		PageButtonTemplate,
		ScrollThumbHorzTemplate,
		ScrollThumbVertTemplate,
		/// <summary>
		/// Grid-specific keys begin here at value 21, after the 21 general scroll bar members.
		/// </summary>
		GridScrollBarHorzStyle,
		GridScrollBarHorzTemplate,
		GridScrollBarVertStyle,
		GridScrollBarVertTemplate,
		GridScrollBarVertStyleBase,
		GridScrollBarHorzStyleBase,
		ScrollBarHorzTemplate,
		ScrollBarHorzTouchTemplate,
		ScrollBarVertTemplate,
		ScrollBarVertTouchTemplate
	}
}
