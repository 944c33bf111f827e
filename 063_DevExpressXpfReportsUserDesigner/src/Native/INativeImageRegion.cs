/*
 * Describes a region with logical bounds and a visibility flag, and a renderer that paints into a
 * System.Drawing Graphics at a given zoom.
 */
using System.Drawing;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public interface INativeImageRegion {
		INativeImageRegionRenderer Renderer { get; }
		Rect LogicBounds { get; }
		bool Visible { get; }
	}
	public interface INativeImageRegionRenderer {
		void Render(Graphics graphics, Rect invalidateRect, Rect viewPort, double zoomFactor);
	}
}
