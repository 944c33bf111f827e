/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 50 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule50 : NreValidationRuleAdapter
    {
        public SuggestNRERule50() : base()
        {
            HandledIndex = 50;
        }
    }
}
