/*
 * Adds a bindable IsMarquee flag to the DevExpress progress bar and keeps it in step with
 * StyleSettings in both directions. Setting IsMarquee swaps in a new marquee or plain style
 * settings object. Assigning StyleSettings sets IsMarquee to whether the new settings are marquee
 * style. The shared _updatingIsMarquee flag stops each callback from re-entering the other.
 */
using DevExpress.Xpf.Editors;
using System.Windows;

namespace Solbetia.Foundation.WPF.Controls.Editors
{
    public class ELTERIXProgressBar : ProgressBarEdit
    {
        public static readonly DependencyProperty IsMarqueeProperty;
        /// <summary>
        /// Set while either callback runs and cleared in finally, so an exception does not leave
        /// syncing switched off.
        /// </summary>
        bool _updatingIsMarquee = false;
        public bool IsMarquee
        {
            get
            {
                return (bool)GetValue(IsMarqueeProperty);
            }
            set
            {
                SetValue(IsMarqueeProperty, value);
            }
        }
        static ELTERIXProgressBar()
        {
            IsMarqueeProperty = DependencyProperty.Register("IsMarquee", typeof(bool),
                                   typeof(ELTERIXProgressBar), new FrameworkPropertyMetadata(false,OnIsMarqueeChanged));

            BaseEdit.StyleSettingsProperty.OverrideMetadata(typeof(ELTERIXProgressBar), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStyleSettingsChanged)));

        }

        private static void OnStyleSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ELTERIXProgressBar editor = d as ELTERIXProgressBar;
            // A StyleSettings change made before the control is loaded leaves IsMarquee unchanged.
            if (editor._updatingIsMarquee || !editor.IsLoaded) return;
            try
            {
                editor._updatingIsMarquee = true;
                BaseProgressBarStyleSettings styleSettings = e.NewValue as BaseProgressBarStyleSettings;
                // Null or any other settings type yields false.
                editor.IsMarquee = styleSettings is ProgressBarMarqueeStyleSettings;
                
            }
            finally
            {
                editor._updatingIsMarquee = false;
            }
        }
        private static void OnIsMarqueeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ELTERIXProgressBar editor = o as ELTERIXProgressBar;
            bool newValue = (bool)e.NewValue;
            if (editor._updatingIsMarquee)
                return;
            try
            {
                editor._updatingIsMarquee = true;
                if (newValue)
                    editor.StyleSettings = new ProgressBarMarqueeStyleSettings();
                else
                    editor.StyleSettings = new ProgressBarStyleSettings();
                if (editor != null)
                    editor.OnIsMarqueeChanged((bool)e.OldValue, (bool)e.NewValue);
            }
            finally
            {
                editor._updatingIsMarquee = false;
            }            
        }
        /// <summary>
        /// Override hook called after StyleSettings has been replaced, with the old and new flag
        /// values; the base does nothing.
        /// </summary>
        protected virtual void OnIsMarqueeChanged(bool oldValue, bool newValue) { }
    }
}
