/*
 * Contract for assigning or clearing a theme name on a given dependency object.
 */
using System.Windows;
namespace DevExpress.Xpf.Utils.Themes {
	public interface IThemeManager {
		void SetThemeName(DependencyObject d, string value);
		void ClearThemeName(DependencyObject d);
	}
}
