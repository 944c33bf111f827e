/*
 * Turns a bound bool into a Visibility for WPF bindings. IsInvert flips the input, and IsCollapse
 * makes false give Collapsed instead of Hidden. Because ProvideValue returns the instance itself,
 * it can be created inline in a binding with its flags set there.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace UpdaterClientUI.Converters
{
    public class BooleanToVisibiltyConverter : MarkupExtension, IValueConverter
    {
        private readonly bool _isDesignMode;
        public bool IsCollapse { get; set; }
        public bool IsInvert { get; set; }

        public BooleanToVisibiltyConverter()
        {
            // Design mode is checked once, here, so every Convert call on a designer instance
            // returns Visible.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                _isDesignMode = true;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (_isDesignMode)
            {
                return Visibility.Visible;
            }

            if (value != null)
            {
                // Unboxes directly, so a non-bool value throws out of Convert. Example: true with
                // IsInvert set becomes false, and without IsCollapse the result is Hidden.
                var visibilityBoolean = (bool)value;

                if (IsInvert)
                {
                    visibilityBoolean = !visibilityBoolean;
                }

                if (visibilityBoolean)
                {
                    return Visibility.Visible;
                }

                if (IsCollapse)
                {
                    return Visibility.Collapsed;
                }
            }
            // Also reached for null, so null yields Hidden even when IsCollapse is set.
            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
