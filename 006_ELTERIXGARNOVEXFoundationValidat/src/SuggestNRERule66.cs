/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 66 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule66 : NreValidationRuleAdapter
    {
        public SuggestNRERule66() : base()
        {
            HandledIndex = 66;
        }
    }
}
