/*
 * Document contract that receives a preview object and closing and closed callbacks.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Mvvm;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Ribbon;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public interface IReportDesignerDocument {
		/// <summary>
		/// The setter has no getter, so callers can assign a preview but cannot read it back
		/// through this interface.
		/// </summary>
		object Preview { set; }
		/// <summary>
		/// Closing passes CancelEventArgs, so an implementation can cancel the close.
		/// </summary>
		void OnClosing(CancelEventArgs e);
		void OnClosed();
	}
}
