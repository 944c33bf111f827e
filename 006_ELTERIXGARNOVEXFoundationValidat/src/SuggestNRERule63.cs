/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 63 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule63 : NreValidationRuleAdapter
    {
        public SuggestNRERule63() : base()
        {
            HandledIndex = 63;
        }
    }
}
