/*
 * View contract for a report designer: it attaches the designer, shows a window for an owner
 * element, and opens, activates or destroys designer documents, with the open call taking a
 * callback that receives a document.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using DevExpress.Utils;
	using DevExpress.XtraReports.UI;

	public interface IReportDesignerView {
		void AttachReportDesigner(ReportDesigner designer);
		void ShowWindow(FrameworkElement owner);
		void OpenDocument(ReportDesignerDocument document, Action<ReportDesignerDocument> onDocumentOpened);
		void DestroyDocument(ReportDesignerDocument document);
		void ActivateDocument(ReportDesignerDocument document);
	}
}
