/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 77 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule77 : NreValidationRuleAdapter
    {
        public SuggestNRERule77() : base()
        {
            HandledIndex = 77;
        }
    }
}
