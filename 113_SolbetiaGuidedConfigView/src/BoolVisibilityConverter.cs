/*
 * Converts between bool and Visibility for WPF bindings, with a converter parameter that can
 * invert the mapping. Both directions ask IsVisibilityInverted, which parses the parameter through
 * GetVisibilityMode. Only a parameter that resolves to Collapsed inverts; null, Visible or Hidden
 * leave the mapping as is.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Solbetia.Guided.Config.View
{
	public class BoolVisibilityConverter : IValueConverter
	{
	    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	    {
	        // The cast throws unless the bound value is a bool.
	        bool isTrue = (bool)value;
	        if (IsVisibilityInverted(parameter))
	            isTrue = !isTrue;

	        // False yields Collapsed, never Hidden, so with parameter "Collapsed" true gives
	        // Collapsed and false gives Visible.
	        return isTrue ? Visibility.Visible : Visibility.Collapsed;
	    }

	    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	    {
	        // Hidden and Collapsed both count as false before any inversion.
	        bool visible = (System.Windows.Visibility)value == System.Windows.Visibility.Visible;
	        if (IsVisibilityInverted(parameter))
	            visible = !visible;

	        return visible;
	    }

	    static Visibility GetVisibilityMode(object parameter)
	    {
	        Visibility visMode = Visibility.Visible;

	        if (parameter != null)
	        {
	            if (parameter is Visibility)
	                //Support either hidden or collapsed
	                visMode = (Visibility)parameter;
	            else
	            {
	                try
	                {
	                    //Convert string to Visibility
	                    visMode = (Visibility)Enum.Parse(typeof(Visibility), parameter.ToString(), true);
	                }
	                catch (FormatException ex)
	                {
	                    throw new FormatException("Invalid Visibility specified as the ConverterParameter.  Use Visible or Collapsed.", ex);
	                }
	            }
	        }

	        return visMode;
	    }

	    static bool IsVisibilityInverted(object parameter)
	    {
	        return GetVisibilityMode(parameter) == Visibility.Collapsed;
	    }
	}

}
