// Stands in for the DevExpress.Xpf.Printing document-preview types that part 163's fragment names and does not
// hold: the event data of received report parameters and the rendered page content.
using System;

namespace DevExpress.Xpf.Printing.PreviewControl.Native.Models
{
    public class ReportParametersReceivedEventArgs : EventArgs
    {
    }
}

namespace DevExpress.Xpf.Printing.PreviewControl.Native.Data
{
    public class RenderedContent
    {
    }
}
