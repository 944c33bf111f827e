/*
 * Three request kinds for a reference counter: raise it, lower it, or read it.
 */
namespace DevExpress.Xpf.Utils.Themes.Diagnostics {
    public enum RefCounterAction {
        Increase, Decrease, GetValue
    }
}
