/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 84 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule84 : NreValidationRuleAdapter
    {
        public SuggestNRERule84() : base()
        {
            HandledIndex = 84;
        }
    }
}
