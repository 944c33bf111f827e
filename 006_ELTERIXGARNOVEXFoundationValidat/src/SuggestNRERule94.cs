/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 94 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule94 : NreValidationRuleAdapter
    {
        public SuggestNRERule94() : base()
        {
            HandledIndex = 94;
        }
    }
}
