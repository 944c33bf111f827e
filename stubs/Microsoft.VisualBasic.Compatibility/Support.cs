// Stand-in for Microsoft.VisualBasic.Compatibility.VB6.Support: twips and pixels as VB6 forms measured them,
// at the screen's resolution (1440 twips to the inch).
using System.Drawing;

namespace Microsoft.VisualBasic.Compatibility.VB6
{
    public static class Support
    {
        private static float Dpi(bool x)
        {
            using (var g = Graphics.FromHwnd(System.IntPtr.Zero))
                return x ? g.DpiX : g.DpiY;
        }

        public static double TwipsPerPixelX() => 1440.0 / Dpi(true);
        public static double TwipsPerPixelY() => 1440.0 / Dpi(false);
        public static double PixelsToTwipsX(double x) => x * TwipsPerPixelX();
        public static double PixelsToTwipsY(double y) => y * TwipsPerPixelY();
        public static double TwipsToPixelsX(double x) => x / TwipsPerPixelX();
        public static double TwipsToPixelsY(double y) => y / TwipsPerPixelY();
    }
}
