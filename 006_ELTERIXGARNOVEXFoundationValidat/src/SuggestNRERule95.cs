/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 95 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule95 : NreValidationRuleAdapter
    {
        public SuggestNRERule95() : base()
        {
            HandledIndex = 95;
        }
    }
}
