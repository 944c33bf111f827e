/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 86 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule86 : NreValidationRuleAdapter
    {
        public SuggestNRERule86() : base()
        {
            HandledIndex = 86;
        }
    }
}
