/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 40 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule40 : NreValidationRuleAdapter
    {
        public SuggestNRERule40() : base()
        {
            HandledIndex = 40;
        }
    }
}
