/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 59 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule59 : NreValidationRuleAdapter
    {
        public SuggestNRERule59() : base()
        {
            HandledIndex = 59;
        }
    }
}
