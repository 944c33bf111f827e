// Stand-in for java.lang.Math and java.lang.StrictMath (same results here), with Java's rounding rules.
using System;

namespace java.lang
{
    public class Math
    {
        public const double PI = global::System.Math.PI;
        public const double E = global::System.Math.E;
        private static readonly global::System.Random random0 = new global::System.Random();
        protected Math() { }

        public static int abs(int a) => a < 0 ? -a : a;
        public static long abs(long a) => a < 0 ? -a : a;
        public static float abs(float a) => global::System.Math.Abs(a);
        public static double abs(double a) => global::System.Math.Abs(a);
        public static int max(int a, int b) => a >= b ? a : b;
        public static long max(long a, long b) => a >= b ? a : b;
        public static float max(float a, float b) => global::System.Math.Max(a, b);
        public static double max(double a, double b) => global::System.Math.Max(a, b);
        public static int min(int a, int b) => a <= b ? a : b;
        public static long min(long a, long b) => a <= b ? a : b;
        public static float min(float a, float b) => global::System.Math.Min(a, b);
        public static double min(double a, double b) => global::System.Math.Min(a, b);
        public static long round(double a) => double.IsNaN(a) ? 0 : IKVM.Runtime.ByteCodeHelper.d2l(global::System.Math.Floor(a + 0.5));
        public static int round(float a) => float.IsNaN(a) ? 0 : IKVM.Runtime.ByteCodeHelper.d2i(global::System.Math.Floor(a + 0.5f));
        public static double rint(double a) => global::System.Math.Round(a, MidpointRounding.ToEven);
        public static double floor(double a) => global::System.Math.Floor(a);
        public static double ceil(double a) => global::System.Math.Ceiling(a);
        public static double sqrt(double a) => global::System.Math.Sqrt(a);
        public static double cbrt(double a) => a < 0 ? -global::System.Math.Pow(-a, 1.0 / 3) : global::System.Math.Pow(a, 1.0 / 3);
        public static double pow(double a, double b) => global::System.Math.Pow(a, b);
        public static double exp(double a) => global::System.Math.Exp(a);
        public static double log(double a) => global::System.Math.Log(a);
        public static double log10(double a) => global::System.Math.Log10(a);
        public static double sin(double a) => global::System.Math.Sin(a);
        public static double cos(double a) => global::System.Math.Cos(a);
        public static double tan(double a) => global::System.Math.Tan(a);
        public static double asin(double a) => global::System.Math.Asin(a);
        public static double acos(double a) => global::System.Math.Acos(a);
        public static double atan(double a) => global::System.Math.Atan(a);
        public static double atan2(double y, double x) => global::System.Math.Atan2(y, x);
        /// <summary>
        /// Squaring first overflows for large inputs, so hypot(1e200, 1e200) gives Infinity here;
        /// Java's hypot avoids intermediate overflow and returns about 1.414E200.
        /// </summary>
        public static double hypot(double x, double y) => global::System.Math.Sqrt(x * x + y * y);
        public static double toRadians(double deg) => deg / 180.0 * global::System.Math.PI;
        public static double toDegrees(double rad) => rad * 180.0 / global::System.Math.PI;
        public static double signum(double d) => d > 0 ? 1.0 : d < 0 ? -1.0 : d;
        public static double random() { lock (random0) return random0.NextDouble(); }
    }

    public sealed class StrictMath : Math
    {
        private StrictMath() { }
    }
}
