/*
 * Declares a delegate type for handlers that take a sender and ReportParametersReceivedEventArgs.
 */
namespace DevExpress.Xpf.Printing.PreviewControl.Native.Models {
	internal delegate void ReportParametersReceivedEventHandler(object sender, ReportParametersReceivedEventArgs e);
}
