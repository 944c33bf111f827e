using DevExpress.Xpf.Utils.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// The item lists of the expression editor, each shown with its own template.
	/// </summary>
	public enum ItemPickerType {
		Functions,
		Fields,
		ReportItems,
		Values
	}

	/// <summary>
	/// Key of an expression editor item list template in the designer's theme resources.
	/// </summary>
	public class ReportDesignerExpressionEditorThemeKeyExtension : ThemeKeyExtensionBase<ItemPickerType> { }
}
