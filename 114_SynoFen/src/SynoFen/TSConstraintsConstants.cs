/*
 * Layout styles as bit flags, one bit per style, so styles combine with bitwise OR.
 */
namespace SynoFen
{
    public class TSConstraintsConstants
    {
        public const int STYLE_SYMMETRIC             = 0x00000008;	// Symmetric Layout
        public const int STYLE_CIRCULAR              = 0x00000001;	// circular Layout
        public const int STYLE_HIERARCHICAL          = 0x00000002;	// Hierarchical Layout
        public const int STYLE_ORTHOGONAL            = 0x00000004;	// Orthogonal Layout
        public const int STYLE_NONE                  = 0x00000000;
        /// <summary>
        /// unchecked is required because 0xFFFFFFFF exceeds int.MaxValue. The cast yields -1, with
        /// all 32 bits set.
        /// </summary>
        public const int STYLE_ALL                   = unchecked((int)0xFFFFFFFF);

    }
}
