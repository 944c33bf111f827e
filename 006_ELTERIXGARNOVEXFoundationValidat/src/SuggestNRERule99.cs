/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 99 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule99 : NreValidationRuleAdapter
    {
        public SuggestNRERule99() : base()
        {
            HandledIndex = 99;
        }
    }
}
