/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 54 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule54 : NreValidationRuleAdapter
    {
        public SuggestNRERule54() : base()
        {
            HandledIndex = 54;
        }
    }
}
