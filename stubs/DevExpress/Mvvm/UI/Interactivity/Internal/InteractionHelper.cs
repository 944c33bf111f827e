// Stands in for DevExpress.Mvvm.UI.Interactivity.Internal.InteractionHelper: whether an element's behaviours also
// run in the designer, kept as an attached value.
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity.Internal
{
    public enum InteractionBehaviorInDesignMode
    {
        Default,
        AsWellAsNotInDesignMode
    }

    public static class InteractionHelper
    {
        /// <summary>
        /// This stub only stores the value, and BehaviorCollection's attaching does not read it.
        /// </summary>
        public static readonly DependencyProperty BehaviorInDesignModeProperty =
            DependencyProperty.RegisterAttached("BehaviorInDesignMode", typeof(InteractionBehaviorInDesignMode), typeof(InteractionHelper), new PropertyMetadata(InteractionBehaviorInDesignMode.Default));

        public static InteractionBehaviorInDesignMode GetBehaviorInDesignMode(DependencyObject d)
        {
            return (InteractionBehaviorInDesignMode)d.GetValue(BehaviorInDesignModeProperty);
        }

        public static void SetBehaviorInDesignMode(DependencyObject d, InteractionBehaviorInDesignMode value)
        {
            d.SetValue(BehaviorInDesignModeProperty, value);
        }
    }
}
