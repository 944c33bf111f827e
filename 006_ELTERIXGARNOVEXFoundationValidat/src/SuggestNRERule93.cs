/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 93 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule93 : NreValidationRuleAdapter
    {
        public SuggestNRERule93() : base()
        {
            HandledIndex = 93;
        }
    }
}
