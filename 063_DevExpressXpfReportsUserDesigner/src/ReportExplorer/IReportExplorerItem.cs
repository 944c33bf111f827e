namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer {
	/// <summary>
	/// An entry of the report explorer tree; the report's diagram items are its entries.
	/// </summary>
	public interface IReportExplorerItem { }
}
