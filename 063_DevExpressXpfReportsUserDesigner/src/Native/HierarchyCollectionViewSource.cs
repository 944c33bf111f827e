namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// The root of a tree of collection views that a node owner hands to its tree.
	/// </summary>
	public class HierarchyCollectionViewSource { }
}
