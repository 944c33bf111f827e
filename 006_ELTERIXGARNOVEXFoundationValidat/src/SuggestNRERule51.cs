/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 51 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule51 : NreValidationRuleAdapter
    {
        public SuggestNRERule51() : base()
        {
            HandledIndex = 51;
        }
    }
}
