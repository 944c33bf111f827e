/*
 * Small extension helpers that turn strings into typed values, replace default values with a
 * fallback, and name configuration enum values.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Collections.Generic;
using JalreTix;

namespace Solbetia.DXHubDAL
{
    internal static class ExtensionMethods
    {
        internal static T ParseToType<T>(this string input)
        {
            try
            {
                var converter = TypeDescriptor.GetConverter(typeof(T));
                if (converter != null)
                {
                    // Any conversion failure is caught, logged and yields default(T); for example
                    // "abc" parsed as int returns 0.
                    return (T)converter.ConvertFromString(input);
                }
            }
            catch (Exception exception)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("HubDAL.ExtensionMethods.ParseToType, Exception: " + exception);
            }

            return default(T);
        }

        internal static T FirstOrDefault<T>(this T input, T defaultValue = default(T))
        {
            // A zero int or a null reference counts as missing, so 0.FirstOrDefault(5) gives 5,
            // and a real zero is replaced too.
            if (EqualityComparer<T>.Default.Equals(input, default(T)))
            {
                return defaultValue;
            }

            return input;
        }

        internal static string GetName(this HubConfigurationValue value)
        {
            // Returns null for a value that is not a defined member.
            return Enum.GetName(typeof(HubConfigurationValue), value);
        }
    }
}
