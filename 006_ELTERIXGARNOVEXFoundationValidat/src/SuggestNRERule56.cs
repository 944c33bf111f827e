/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 56 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule56 : NreValidationRuleAdapter
    {
        public SuggestNRERule56() : base()
        {
            HandledIndex = 56;
        }
    }
}
