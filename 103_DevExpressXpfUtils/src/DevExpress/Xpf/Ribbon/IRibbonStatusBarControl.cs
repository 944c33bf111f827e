/*
 * Contract for a status bar that merges or unmerges a child and reports its merge state.
 */
namespace DevExpress.Xpf.Ribbon {
	public interface IRibbonStatusBarControl {
		bool IsMerged { get; }
		bool IsChild { get; }
		DevExpress.Xpf.Bars.MDIMergeStyle GetMDIMergeStyle();
		void Merge(object child);
		void UnMerge(object child);
	}
}
