/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 87 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule87 : NreValidationRuleAdapter
    {
        public SuggestNRERule87() : base()
        {
            HandledIndex = 87;
        }
    }
}
