/*
 * Declares a single-method contract for requesting that rendering be invalidated on idle.
 */
namespace DevExpress.Xpf.Printing.PreviewControl.Native.Rendering {
	public interface ISupportInvalidateRenderingOnIdle {
		void InvalidateRenderingOnIdle();
	}
}
