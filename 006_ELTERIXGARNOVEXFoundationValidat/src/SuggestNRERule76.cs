/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 76 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule76 : NreValidationRuleAdapter
    {
        public SuggestNRERule76() : base()
        {
            HandledIndex = 76;
        }
    }
}
