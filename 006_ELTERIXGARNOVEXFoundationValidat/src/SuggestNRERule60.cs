/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 60 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule60 : NreValidationRuleAdapter
    {
        public SuggestNRERule60() : base()
        {
            HandledIndex = 60;
        }
    }
}
