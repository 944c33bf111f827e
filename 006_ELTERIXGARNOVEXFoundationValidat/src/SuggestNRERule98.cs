/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 98 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule98 : NreValidationRuleAdapter
    {
        public SuggestNRERule98() : base()
        {
            HandledIndex = 98;
        }
    }
}
