/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 52 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule52 : NreValidationRuleAdapter
    {
        public SuggestNRERule52() : base()
        {
            HandledIndex = 52;
        }
    }
}
