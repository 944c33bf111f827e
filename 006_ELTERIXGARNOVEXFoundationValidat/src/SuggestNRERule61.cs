/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 61 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule61 : NreValidationRuleAdapter
    {
        public SuggestNRERule61() : base()
        {
            HandledIndex = 61;
        }
    }
}
