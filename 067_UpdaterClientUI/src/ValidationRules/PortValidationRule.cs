/*
 * WPF validation rule that rejects a bound value unless it is a non-empty string holding an
 * integer port in the range 1–65535.
 */
using System.Globalization;
using System.Windows.Controls;

namespace UpdaterClientUI.ValidationRules
{
    public class PortValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A value that is not a string becomes null here and is reported as "Port is
            // mandatory".
            var port = value as string;
            if (string.IsNullOrEmpty(port))
            {
                return new ValidationResult(false, "Port is mandatory");
            }
            else
            {
                int portNumber;
                //check this is an int and valid 1-65535
                if (!int.TryParse(port, out portNumber) || portNumber > 65535 || portNumber < 1)
                {
                    // For example, "8080" passes, while "0", "70000" and "abc" all end here.
                    return new ValidationResult(false, "Invalid Port");
                }

                return ValidationResult.ValidResult;
            }
        }
    }
}
