/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 46 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule46 : NreValidationRuleAdapter
    {
        public SuggestNRERule46() : base()
        {
            HandledIndex = 46;
        }
    }
}
