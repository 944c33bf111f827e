/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 48 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule48 : NreValidationRuleAdapter
    {
        public SuggestNRERule48() : base()
        {
            HandledIndex = 48;
        }
    }
}
