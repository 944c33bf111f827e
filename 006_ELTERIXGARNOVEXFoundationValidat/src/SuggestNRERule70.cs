/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 70 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule70 : NreValidationRuleAdapter
    {
        public SuggestNRERule70() : base()
        {
            HandledIndex = 70;
        }
    }
}
