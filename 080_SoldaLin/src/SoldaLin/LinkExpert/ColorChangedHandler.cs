/*
 * Delegate type for color-change events, carrying the sender and ColorChangeArgs.
 */
namespace SoldaLin.LinkExpert
{
    public delegate void ColorChangedHandler(object sender, ColorChangeArgs e);
}
