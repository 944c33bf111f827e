using CCWMediator;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;


namespace CcwServices.Converters
{
    public class ApplyStateColorConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts the action status and the item status to a background brush
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Both values must be these enum types. An unset binding value makes the cast throw.
            // The checks run in order of priority. STARTED or NOTEXECUTED wins over an error. An
            // error or a non-success pre-status wins over READ or UPDATE. Only what remains is
            // green.
            ApplyServicesItemActionStatus actionStatus = (ApplyServicesItemActionStatus)values[0];
            ApplyServicesItemStatus preStatus = (ApplyServicesItemStatus)values[1];

            if (actionStatus == ApplyServicesItemActionStatus.STARTED || actionStatus == ApplyServicesItemActionStatus.NOTEXECUTED)
                return (SolidColorBrush)new BrushConverter().ConvertFrom("#00FFFFFF");
            if (actionStatus == ApplyServicesItemActionStatus.ERROR || preStatus != ApplyServicesItemStatus.SUCCESS)
                return (SolidColorBrush)new BrushConverter().ConvertFrom("#FFC7CE"); // Red #FFC7CE -> (255, 199, 206)
            if (actionStatus == ApplyServicesItemActionStatus.READ || actionStatus == ApplyServicesItemActionStatus.UPDATE)
                return (SolidColorBrush)new BrushConverter().ConvertFrom("#FFEB88"); // Yellow #FFEB88 -> (255, 235, 136)
            return (SolidColorBrush)new BrushConverter().ConvertFrom("#C6EFCE"); // Green #C6EFCE -> (198, 239, 206)
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
