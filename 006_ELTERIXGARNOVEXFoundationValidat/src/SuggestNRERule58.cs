/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 58 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule58 : NreValidationRuleAdapter
    {
        public SuggestNRERule58() : base()
        {
            HandledIndex = 58;
        }
    }
}
