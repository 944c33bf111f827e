namespace PelreVo.Converters
{
    /// <summary>
    /// Maps a behavior value to Visible when it equals the type fixed at construction, and
    /// Collapsed otherwise, so a control shows for exactly one behavior; the counterpart of
    /// NonVisbilityByBehaviorConverter.
    /// </summary>
    public class VisbilityByBehaviorConverter : System.Windows.Data.IValueConverter
    {
        protected VisbilityByBehaviorConverter(Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType curType)
        {
            this.curType = curType;
        }

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType)value == curType)
            {
                return System.Windows.Visibility.Visible;
            }

            return System.Windows.Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        private Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType curType;
    }
}
