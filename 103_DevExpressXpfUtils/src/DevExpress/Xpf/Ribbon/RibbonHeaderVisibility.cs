/*
 * Two-state choice for a ribbon header: shown or collapsed.
 */
namespace DevExpress.Xpf.Ribbon {
	public enum RibbonHeaderVisibility { Visible, Collapsed }
}
