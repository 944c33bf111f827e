/*
 * Converts an enum value to the text of its Description attribute for display, or to the member
 * name when its field has no attributes.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Markup;

namespace NDUIApp.WPF.Resources.Converters
{
    public class EnumToEnumDescriptionConverter : MarkupExtension, IValueConverter
    {
        private string GetEnumDescription(Enum enumObj)
        {
            // Finds the enum field whose name matches the value's name and reads the attributes
            // declared on that field.
            object[] attribArray = enumObj.GetType().GetField(enumObj.ToString()).GetCustomAttributes(false);

            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }

            // Only the first attribute is read, and it is taken to be a DescriptionAttribute.
            var attrib = attribArray[0] as DescriptionAttribute;

            return attrib.Description;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Enum myEnum = (Enum)value;
            string description = GetEnumDescription(myEnum);
            return description;
        }

        /// <summary>
        /// Converting back yields an empty string rather than an enum.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returning itself allows inline XAML use without declaring a resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
