/*
 * Single key for the wizard background resource, value 0.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum WizardThemeKeys {
		WizardBackground,
	}
}
