/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 72 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule72 : NreValidationRuleAdapter
    {
        public SuggestNRERule72() : base()
        {
            HandledIndex = 72;
        }
    }
}
