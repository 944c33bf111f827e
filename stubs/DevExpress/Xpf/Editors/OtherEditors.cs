// Stands in for DevExpress.Xpf.Editors CheckEdit and ProgressBarEdit and the progress bar style settings: a check
// editor keeps its checked state, a progress bar its value and range.
using System;
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public class CheckEdit : BaseEdit
    {
        public bool? IsChecked
        {
            get { return EditValue == null ? (bool?)null : Convert.ToBoolean(EditValue); }
            set { EditValue = value; }
        }
    }

    public class RangeBaseEdit : BaseEdit
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(RangeBaseEdit), new PropertyMetadata(0d));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(RangeBaseEdit), new PropertyMetadata(100d));

        public double Minimum { get { return (double)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }

        public double Maximum { get { return (double)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }

        public double Value
        {
            get { return EditValue == null ? Minimum : Convert.ToDouble(EditValue); }
            set { EditValue = value; }
        }
    }

    public class ProgressBarEdit : RangeBaseEdit
    {
    }

    public abstract class BaseProgressBarStyleSettings : BaseEditStyleSettings
    {
    }

    public class ProgressBarStyleSettings : BaseProgressBarStyleSettings
    {
    }

    public class ProgressBarMarqueeStyleSettings : BaseProgressBarStyleSettings
    {
    }
}
