/*
 * Reads attributes from enum members by reflection. ToName returns a member's DescriptionAttribute
 * text, or the member name when the member has no such attribute.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Solbetia.WpfControls.Converters
{
    public static class EnumExtensions
    {
        public static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            Type type = value.GetType();
            // Finds the enum field by the value's name; the value must be a named member, because
            // the first entry of the result is read.
            var memInfo = type.GetMember(value.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            return attributes.Length > 0 ? (T)attributes[0] : null;
        }

        public static string ToName(this Enum value)
        {
            var description = GetAttribute<DescriptionAttribute>(value);
            return description == null ? value.ToString() : description.Description;
        }
    }
}
