/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 41 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule41 : NreValidationRuleAdapter
    {
        public SuggestNRERule41() : base()
        {
            HandledIndex = 41;
        }
    }
}
