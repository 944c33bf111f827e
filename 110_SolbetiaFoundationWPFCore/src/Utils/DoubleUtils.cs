/*
 * Extension method that compares doubles using a tolerance that grows with their magnitude.
 */
namespace Solbetia.Foundation.WPF.Core.Utils
{
    public static class DoubleUtils
    {
        private const double DBL_EPSILON = 2.220446049250313E-16;

        /// <summary>
        /// Compare two double values with epsilon error.
        /// </summary>
        public static bool AreClose(this double value1, double value2)
        {
            return AreCloseCore(value1, value2);
        }

        private static bool AreCloseCore(double value1, double value2)
        {
            // Checking for an exact match first also covers equal infinities, whose difference
            // would be NaN and fail both comparisons below.
            if (value1 == value2)
                return true;

            // This computes (|value1-value2| / (|value1| + |value2| + 10.0)) < DBL_EPSILON
            var eps = (System.Math.Abs(value1) + System.Math.Abs(value2) + 10.0) * DBL_EPSILON;
            var delta = value1 - value2;
            // Example: for 1e6 and 1e6 + 1e-9, eps is about 4.4e-10 and delta about 1e-9, so the
            // values are not close. The +10 keeps the tolerance at about 2.2e-15 near zero.
            return (-eps < delta) && (eps > delta);
        }
    }
}
