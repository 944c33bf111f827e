/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 82 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule82 : NreValidationRuleAdapter
    {
        public SuggestNRERule82() : base()
        {
            HandledIndex = 82;
        }
    }
}
