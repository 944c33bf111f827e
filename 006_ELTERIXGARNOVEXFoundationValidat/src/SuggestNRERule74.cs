/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 74 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule74 : NreValidationRuleAdapter
    {
        public SuggestNRERule74() : base()
        {
            HandledIndex = 74;
        }
    }
}
