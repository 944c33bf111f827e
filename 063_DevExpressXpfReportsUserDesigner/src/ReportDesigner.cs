using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner {
	/// <summary>
	/// The report designer control that a designer view hosts. The fragment names it only as the
	/// designer a view attaches to.
	/// </summary>
	public class ReportDesigner : Control { }

	/// <summary>
	/// One report open in the designer, as the designer view opens, activates and destroys it.
	/// </summary>
	public class ReportDesignerDocument { }

	/// <summary>
	/// The designer's user interface, which the load-file command opens a file into.
	/// </summary>
	public interface IReportDesignerUI { }
}
