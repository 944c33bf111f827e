using DevExpress.Xpf.Utils.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
	/// <summary>
	/// Key of a property grid editor template in the designer's theme resources.
	/// </summary>
	public class PropertyGridEditorThemeKeyExtension : ThemeKeyExtensionBase<string> {
		public PropertyGridEditorThemeKeyExtension() { }
		public PropertyGridEditorThemeKeyExtension(string resourceKey) {
			ResourceKey = resourceKey;
		}
	}
}
