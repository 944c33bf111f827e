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
            // The checks run in order of priority. INIT or CANCELED wins over a failure. A
            // failure or a non-valid pre-status wins over SUCCEED_NOT_SUPPORTED or
            // SUCCEED_BUT_DIFFERENT. Only what remains is green.
            ApplyServicesItemActionStatus actionStatus = (ApplyServicesItemActionStatus)values[0];
            ApplyServicesItemStatus preStatus = (ApplyServicesItemStatus)values[1];

            if (actionStatus == ApplyServicesItemActionStatus.INIT || actionStatus == ApplyServicesItemActionStatus.CANCELED)
                return (SolidColorBrush)new BrushConverter().ConvertFrom("#00FFFFFF");
            if (actionStatus == ApplyServicesItemActionStatus.FAILED || preStatus != ApplyServicesItemStatus.VALID)
                return (SolidColorBrush)new BrushConverter().ConvertFrom("#FFC7CE"); // Red #FFC7CE -> (255, 199, 206)
            if (actionStatus == ApplyServicesItemActionStatus.SUCCEED_NOT_SUPPORTED || actionStatus == ApplyServicesItemActionStatus.SUCCEED_BUT_DIFFERENT)
                return (SolidColorBrush)new BrushConverter().ConvertFrom("#FFEB88"); // Yellow #FFEB88 -> (255, 235, 136)
            return (SolidColorBrush)new BrushConverter().ConvertFrom("#C6EFCE"); // Green #C6EFCE -> (198, 239, 206)
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
