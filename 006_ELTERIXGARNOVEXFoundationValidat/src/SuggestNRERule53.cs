/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 53 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule53 : NreValidationRuleAdapter
    {
        public SuggestNRERule53() : base()
        {
            HandledIndex = 53;
        }
    }
}
