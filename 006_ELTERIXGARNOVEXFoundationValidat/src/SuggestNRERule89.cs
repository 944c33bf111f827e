/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 89 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule89 : NreValidationRuleAdapter
    {
        public SuggestNRERule89() : base()
        {
            HandledIndex = 89;
        }
    }
}
