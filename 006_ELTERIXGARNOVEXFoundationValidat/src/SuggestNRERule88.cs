/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 88 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule88 : NreValidationRuleAdapter
    {
        public SuggestNRERule88() : base()
        {
            HandledIndex = 88;
        }
    }
}
