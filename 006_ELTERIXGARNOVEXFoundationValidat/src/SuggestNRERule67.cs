/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 67 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule67 : NreValidationRuleAdapter
    {
        public SuggestNRERule67() : base()
        {
            HandledIndex = 67;
        }
    }
}
