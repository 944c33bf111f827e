using System;
using System.Collections.Generic;
using System.ComponentModel;
using UpdaterUtils;

namespace UpdaterService
{
    /// <summary>
    /// The extension methods the service calls: an enum member's display name and the empty-list
    /// check of UpdaterUtils in extension form.
    /// </summary>
    internal static class ExtensionMethods
    {
        /// <summary>
        /// The member's Description attribute (e.g. "SalesXpert+"), else its name.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute != null ? attribute.Description : value.ToString();
        }

        /// <summary>
        /// A null collection counts as empty.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection) where T : class
        {
            return Utils.IsNullOrEmpty(collection);
        }
    }
}
