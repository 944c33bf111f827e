using System.Linq;
using System.Windows;
using DevExpress.Xpf.Editors;

namespace Solbetia.Client.Controls
{
    #region Example
    /// <summary>
    /// Follow steps 1a or 1b and then 2 to use this custom control in a XAML file.
    ///
    /// Step 1a) Using this custom control in a XAML file that exists in the current project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:Solbetia.Client.Controls;assembly=Solbetia.Client.Controls"
    ///
    ///
    /// Step 1b) Using this custom control in a XAML file that exists in a different project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:Solbetia.Client.Controls;assembly=Solbetia.Client.Controls"
    ///
    /// You will also need to add a project reference from the project where the XAML file lives
    /// to this project and Rebuild to avoid compilation errors:
    ///
    ///     Right click on the target project in the Solution Explorer and
    ///     "Add Reference"->"Projects"->[Browse to and select this project]
    ///
    ///
    /// Step 2)
    /// Go ahead and use your control in the XAML file.
    ///
    ///     <MyNamespace:ELTERIXProgressBar/>
    ///
    /// </summary>
    #endregion 2. Example
    public class ELTERIXProgressBar : ProgressBarEdit
    {
        /// <summary>
        /// IsMarquee defaults to false and mirrors StyleSettings: true means a
        /// ProgressBarMarqueeStyleSettings is in place, false means a plain
        /// ProgressBarStyleSettings.
        /// </summary>
        public static readonly DependencyProperty IsMarqueeProperty = DependencyProperty.Register("IsMarquee", typeof(bool),
              typeof(ELTERIXProgressBar), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsMarqueeChanged)));

        static ELTERIXProgressBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ELTERIXProgressBar), new FrameworkPropertyMetadata(typeof(ELTERIXProgressBar)));
            // Overriding StyleSettings metadata adds a change callback so IsMarquee follows style
            // changes made directly, in XAML or in code.
            StyleSettingsProperty.OverrideMetadata(typeof(ELTERIXProgressBar), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStyleSettingsChanged)));
        }

        public bool IsMarquee
        {
            get { return (bool)GetValue(IsMarqueeProperty); }
            set { SetValue(IsMarqueeProperty, value); }
        }

        /// <summary>
        /// Set while either callback writes the other property, so the IsMarquee and StyleSettings
        /// callbacks do not call each other in a loop.
        /// </summary>
        private bool _updatingIsMarquee;
        private static void OnStyleSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ELTERIXProgressBar progressBar = d as ELTERIXProgressBar;
            // Before the control is loaded a StyleSettings change is not mirrored, so IsMarquee
            // can disagree with a style set before loading.
            if (!progressBar._updatingIsMarquee && progressBar.IsLoaded)
            {
                try
                {
                    progressBar._updatingIsMarquee = true;

                    var newStyle = e.NewValue as BaseProgressBarStyleSettings;
                    // Any style that is not a marquee style, including a null one, sets IsMarquee
                    // to false.
                    if (newStyle is ProgressBarMarqueeStyleSettings)
                    {
                        progressBar.IsMarquee = true;
                    }
                    else
                    {
                        progressBar.IsMarquee = false;
                    }
                }
                finally
                {
                    // Cleared in finally so a throwing setter cannot leave the guard stuck and
                    // block all later syncing.
                    progressBar._updatingIsMarquee = false;
                }
            }
        }

        private static void OnIsMarqueeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ELTERIXProgressBar progressBar = o as ELTERIXProgressBar;
            bool newvalue = (bool)e.NewValue;
            if (!progressBar._updatingIsMarquee)
            {
                try
                {
                    progressBar._updatingIsMarquee = true;

                    if (newvalue)
                    {
                        // A new settings object is made on every change, so settings assigned
                        // earlier are replaced, not reused.
                        progressBar.StyleSettings = new ProgressBarMarqueeStyleSettings();
                    }
                    else
                    {
                        progressBar.StyleSettings = new ProgressBarStyleSettings();
                    }
                    if (progressBar != null)
                    {
                        // The virtual hook runs only for changes made through IsMarquee, not for
                        // those that come from a StyleSettings change.
                        progressBar.OnIsMarqueeChanged((bool)e.OldValue, (bool)e.NewValue);
                    }
                }
                finally
                {
                    progressBar._updatingIsMarquee = false;
                }
            }
        }

        /// <summary>
        /// Override point for subclasses; the base does nothing.
        /// </summary>
        protected virtual void OnIsMarqueeChanged(bool oldValue, bool newValue)
        {
        }
    }
}
