/*
 * Lists two texture kinds, Content and Thumbnail, which get the values 0 and 1 from their
 * declaration order.
 */
using DevExpress.Utils;
using DevExpress.Xpf.Core;
namespace DevExpress.Xpf.Printing.PreviewControl.Native.Rendering {
	public enum TextureType {
		Content,
		Thumbnail,
	}
}
