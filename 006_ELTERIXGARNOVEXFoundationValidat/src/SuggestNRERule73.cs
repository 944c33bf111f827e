/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 73 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule73 : NreValidationRuleAdapter
    {
        public SuggestNRERule73() : base()
        {
            HandledIndex = 73;
        }
    }
}
