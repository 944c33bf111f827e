/*
 * Turns an authentication status into a user-facing message for display, and works as an inline
 * XAML markup extension.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

using SyriVo;

namespace NDUIApp.WPF.Resources.Converters
{
    public class AuthStatusEnumToStringConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not an AuthStatus, or a status with no case below, yields an empty
            // string, never null.
            string str = string.Empty;
            if (value is SyriVo.Auth.AuthStatus)
            {
                SyriVo.Auth.AuthStatus authStatus = (SyriVo.Auth.AuthStatus)value;

                // The messages are grouped by where they appear: connection progress, login page
                // failures, and then license checks.
                switch (authStatus)
                {
                    case SyriVo.Auth.AuthStatus.Connecting:
                        str = "Connecting to Solbetia server";
                        break;

                    case SyriVo.Auth.AuthStatus.UserNameAsEmailNotValid:
                        str = "Email format is incorrect";
                        break;
                    // For login page
                    case SyriVo.Auth.AuthStatus.CredentialIncorrect:
                        // The escaped backslash in the literal appears on screen as a single
                        // backslash between the two words.
                        str = "User Name\\ email or password are incorrect. Please try others";
                        break;
                    case SyriVo.Auth.AuthStatus.AuthConnectivityIssue:
                        str = "System failed to access to Solbetia authentication service. Please check internet connectivity or try later";
                        break;
                    case SyriVo.Auth.AuthStatus.LicenseConnectivityIssue:
                        str = "System failed to access to Solbetia license service. Please check internet connectivity or try later";
                        break;
                    // For AssetXpet
                    case SyriVo.Auth.AuthStatus.LicenseMissing:
                        str = str = "User doesn't have AssetXpet license. Please contact your Solbetia account administrator for assistance";
                        break;
                    case SyriVo.Auth.AuthStatus.LicenseExpired:
                        str = "AssetXpet license is expired. Please contact your Solbetia account administrator for assistance";
                        break;
                    case SyriVo.Auth.AuthStatus.Connected:
                        str = "System is connected to Solbetia server";
                        break;
                    default:
                        break;
                }
            }
            return str;
        }

        /// <summary>
        /// Conversion works in one direction only, so any binding that uses this converter must be
        /// one-way or it will throw.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returning itself lets XAML use the converter inline without declaring it as a resource,
        /// so each such use creates its own instance.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
