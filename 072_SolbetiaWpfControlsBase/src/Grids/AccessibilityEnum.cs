using System;

namespace Solbetia.WpfControls.Base.Grids
{
    /// <summary>
    /// Especifica la semantica de accesibilidad del control.
    /// </summary>
    [Flags]
    public enum AccessibilityEnum : uint
    {
        /// <summary>
        /// Cut and Copy are single bits. Paste sets every bit, so it overlaps both of them in
        /// HasFlag tests.
        /// </summary>
        Cut = 00000001,
        Copy = 00000002,
        Paste = 0xffffffff,
        Accessible = Paste,
        ReadOnly = Copy,
        USER = Paste
    }
}
