/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 45 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule45 : NreValidationRuleAdapter
    {
        public SuggestNRERule45() : base()
        {
            HandledIndex = 45;
        }
    }
}
