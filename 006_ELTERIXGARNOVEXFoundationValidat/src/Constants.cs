/*
 * Character constants; Seperator splits one rule parameter into its list entries.
 */
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class Constants
    {
        public const char Delimiter = ';';
        public const char Seperator = '-';
    }
}
