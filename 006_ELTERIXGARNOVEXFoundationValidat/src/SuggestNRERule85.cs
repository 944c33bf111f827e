/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 85 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule85 : NreValidationRuleAdapter
    {
        public SuggestNRERule85() : base()
        {
            HandledIndex = 85;
        }
    }
}
