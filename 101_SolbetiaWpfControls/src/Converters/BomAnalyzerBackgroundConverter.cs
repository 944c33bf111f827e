/*
 * Picks a background brush for a row from a two-value binding, where the first value is an
 * enterprise flag and the second a ModuleType. Enterprise rows, an empty value array and any
 * failure fall back to the white default. Otherwise each of eight module types maps to its own
 * brush by exact equality. The brushes are built once per converter instance from hex strings
 * through one shared BrushConverter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls.Converters
{
    public class BomAnalyzerBackgroundConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // An empty array returns before any indexing. A one-element array with a false
                // flag still reaches values[1] and ends in the catch.
                if (values.Length == 0)
                    return _defaultColor;

                var isEnterprise = (bool)values[0];
                if (isEnterprise) return _defaultColor;

                // Each check below uses Equals, so only a value identical to a listed member
                // matches; anything else falls through to the default at the end.
                var moduleType = (ModuleType)values[1];

                if (moduleType.Equals(ModuleType.Alternates))
                    return _alternatesColor;
                if (moduleType.Equals(ModuleType.CiscoOne))
                    return _ciscoOneColor;
                if (moduleType.Equals(ModuleType.Eox))
                    return _exoColor;
                if (moduleType.Equals(ModuleType.Vip))
                    return _vipColor;
                if (moduleType.Equals(ModuleType.ServiceModule))
                    return _serviceModuleColor;
                if (moduleType.Equals(ModuleType.Services))
                    return _servicesColorColor;
                if (moduleType.Equals(ModuleType.Promotion))
                    return _promotionColor;
                return moduleType.Equals(ModuleType.Dna) ? _dnaColor : _defaultColor;
            }
            catch
            {
                // Invalid casts, such as an unset binding value cast to bool, and arrays that are
                // too short end here.
                return _defaultColor;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Static, so one parser serves every instance; it is initialized before any of the
        /// instance fields below read it.
        /// </summary>
        private static readonly BrushConverter BrushConverter = new BrushConverter();

        private readonly SolidColorBrush _defaultColor = (SolidColorBrush)BrushConverter.ConvertFrom("#ffffff");
        private readonly SolidColorBrush _alternatesColor = (SolidColorBrush)BrushConverter.ConvertFrom("#ecaa39");
        private readonly SolidColorBrush _ciscoOneColor = (SolidColorBrush)BrushConverter.ConvertFrom("#00ad8f");
        private readonly SolidColorBrush _exoColor = (SolidColorBrush)BrushConverter.ConvertFrom("#107899");
        private readonly SolidColorBrush _vipColor = (SolidColorBrush)BrushConverter.ConvertFrom("#7ea94d");
        private readonly SolidColorBrush _servicesColorColor = (SolidColorBrush)BrushConverter.ConvertFrom("#ef8c2c");
        private readonly SolidColorBrush _serviceModuleColor = (SolidColorBrush)BrushConverter.ConvertFrom("#7e1a75");
        private readonly SolidColorBrush _promotionColor = (SolidColorBrush)BrushConverter.ConvertFrom("#01a0ae");
        private readonly SolidColorBrush _dnaColor = (SolidColorBrush)BrushConverter.ConvertFrom("#05b8d1");
    }
}
