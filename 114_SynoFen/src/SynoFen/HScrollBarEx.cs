using System;
using System.Windows.Forms;

namespace SynoFen
{
    /// <summary>
    /// Horizontal scroll bar of the settings panels. A plain scroll bar reaches only
    /// Maximum - LargeChange + 1, so the reachable maximum is set and read through
    /// SetMaximumValue/GetMaximumValue. Node spacing bars run below zero for the proportional
    /// node size: a factor f is shown at (f - 1) * 100, e.g. 0.75 at -25.
    /// </summary>
    public class HScrollBarEx : HScrollBar
    {
        public int GetMaximumValue()
        {
            return Maximum - LargeChange + 1;
        }

        public void SetMaximumValue(int max)
        {
            Maximum = max + LargeChange - 1;
        }

        /// <summary>
        /// Sets the reachable maximum and shows the value, kept within the bar's range.
        /// </summary>
        public void Init(int value, int max)
        {
            SetMaximumValue(Math.Max(max, Minimum));
            SetValueInRange(value);
        }

        /// <summary>
        /// As Init, and the lowest factor sets the minimum; a factor below 1 is shown instead of
        /// the spacing.
        /// </summary>
        public void InitEx(int value, int max, double proportional, double proportionalMin)
        {
            Minimum = (int)Math.Round((proportionalMin - 1.0) * 100.0);
            SetMaximumValue(Math.Max(max, Minimum));
            if (proportional < 1.0)
                SetValueInRange((int)Math.Round((proportional - 1.0) * 100.0));
            else
                SetValueInRange(value);
        }

        private void SetValueInRange(int value)
        {
            Value = Math.Min(Math.Max(value, Minimum), GetMaximumValue());
        }
    }
}
