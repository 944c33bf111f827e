/*
 * Transfer styles for fade, left-to-right translation and 3D spin.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum TransferControlThemeKey {
		TransferControl_FadeStyle,
		TransferControl_TranslationFromLeftToRightStyle,
		TransferControl_Spin3DStyle,
	}
}
