/*
 * Checks whether a stream from a named source can be loaded, then loads it as an XtraReport.
 */
using System.IO;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public interface IReportLoadingController {
		bool CanLoadReport(Stream stream, string reportSource);
		XtraReport LoadReport(Stream stream, string reportSource);
	}
}
