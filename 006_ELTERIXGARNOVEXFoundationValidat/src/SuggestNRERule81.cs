/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 81 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule81 : NreValidationRuleAdapter
    {
        public SuggestNRERule81() : base()
        {
            HandledIndex = 81;
        }
    }
}
