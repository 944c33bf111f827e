/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 79 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule79 : NreValidationRuleAdapter
    {
        public SuggestNRERule79() : base()
        {
            HandledIndex = 79;
        }
    }
}
