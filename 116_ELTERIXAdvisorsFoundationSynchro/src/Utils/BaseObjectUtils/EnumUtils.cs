/*
 * Maps enum values to and from the text of their DescriptionAttribute.
 */
using System;

namespace ELTERIX.Advisors.Foundation.Synchronizer.Utils.BaseObjectUtils
{
    class EnumUtils
    {
        public static string StringValueOf(Enum value)
        {
            var fi = value.GetType().GetField(value.ToString());

            // Members without a description map to string.Empty.
            var descriptionAttributes = (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

            if (descriptionAttributes.Length > 0)
                return descriptionAttributes[0].Description;

            return string.Empty;
        }
        /// <summary>
        /// A linear scan returns the first member whose description equals value, or null if none
        /// matches. An empty string therefore matches the first member that has no description.
        /// </summary>
        public static Enum EnumValueOf(string value, Type enumType)
        {
            String[] names = Enum.GetNames(enumType);
            foreach (string name in names)
            {
                if (StringValueOf((Enum)Enum.Parse(enumType, name)).Equals(value))
                    return (Enum)Enum.Parse(enumType, name);
            }

            return null;
        }

    }
}
