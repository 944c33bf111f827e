/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 83 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule83 : NreValidationRuleAdapter
    {
        public SuggestNRERule83() : base()
        {
            HandledIndex = 83;
        }
    }
}
