/*
 * Defines a disposable contract for drawing RenderedContent onto a GDI+ Graphics at a given zoom
 * factor and angle, returning a bool.
 */
using System;
using System.Drawing;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Printing.PreviewControl.Native.Data;

namespace DevExpress.Xpf.Printing.PreviewControl.Native.Rendering {
	public interface INativeRendererImpl : IDisposable {
		bool RenderToGraphics(Graphics graphics, RenderedContent renderedContent, double zoomFactor, double angle);
	}
}
