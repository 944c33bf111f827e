/*
 * Accepts input whose text parses as an Int32 under the current culture, such as "-3" or "42". It
 * rejects "12.5", "abc" or numbers beyond the Int32 range with a warning message.
 */
using System.Globalization;
using System.Windows.Controls;

namespace PelreVo.ValidationRules
{
    public class NumericValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int result;
            
            bool success = int.TryParse(value.ToString(), out result);
            if (success)
            {
                return new ValidationResult(true, null);
            }
            else
            {
                return new ValidationResult(false, "Warning: Numbers only, can be entered for the Value field"); 
            }
        }
    }
}
