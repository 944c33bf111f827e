/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 64 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule64 : NreValidationRuleAdapter
    {
        public SuggestNRERule64() : base()
        {
            HandledIndex = 64;
        }
    }
}
