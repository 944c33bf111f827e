/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 96 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule96 : NreValidationRuleAdapter
    {
        public SuggestNRERule96() : base()
        {
            HandledIndex = 96;
        }
    }
}
