/*
 * WPF validation rule that accepts a non-empty string only if it is a dotted host name matching
 * the regex, or an address that Uri.CheckHostName reports as IPv4.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace UpdaterClientUI.ValidationRules
{
    public class UrlValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var url = value as string;
            if (string.IsNullOrEmpty(url))
            {
                return new ValidationResult(false, "URL is mandatory");
            }

            var regex = new Regex(@"^(([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\-]{0,61}[a-zA-Z0-9])\.)+([a-zA-Z0-9]{2,5})$");
            var isMatch = regex.IsMatch(url);
            var uriHostNameType = Uri.CheckHostName(url);

            if (!isMatch && uriHostNameType != UriHostNameType.IPv4) //validate RFC URL
            {
                return new ValidationResult(false, "String is not a valid URI");
            }

            return new ValidationResult(true, null);
        }
    }
}
