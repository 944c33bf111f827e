/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 75 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule75 : NreValidationRuleAdapter
    {
        public SuggestNRERule75() : base()
        {
            HandledIndex = 75;
        }
    }
}
