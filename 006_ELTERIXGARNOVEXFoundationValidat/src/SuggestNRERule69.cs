/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 69 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule69 : NreValidationRuleAdapter
    {
        public SuggestNRERule69() : base()
        {
            HandledIndex = 69;
        }
    }
}
