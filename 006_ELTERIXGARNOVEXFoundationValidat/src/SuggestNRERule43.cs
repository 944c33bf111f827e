/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 43 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule43 : NreValidationRuleAdapter
    {
        public SuggestNRERule43() : base()
        {
            HandledIndex = 43;
        }
    }
}
