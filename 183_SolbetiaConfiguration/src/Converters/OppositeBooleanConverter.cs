using System;
using System.Windows.Data;

namespace Solbetia.Configuration.Converters
{
   /// <summary>
   /// This class is will flip around boolean values coming in and out of the
   /// OppositeBooleanConverter.  Try to name your properties in a manner that
   /// will make this make sense. 
   /// 
   /// This may save you from having to to add a property to your view model's 
   /// server that is the opposite of an existing property on that view model.
   /// </summary>
   public class OppositeBooleanConverter : IValueConverter
   {
      public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         // The cast throws for null or non-bool values; both directions negate, so a TwoWay
         // binding round-trips unchanged.
         return !((bool)value);
      }

      public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         return !((bool)value);
      }
   }
}
