/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 90 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule90 : NreValidationRuleAdapter
    {
        public SuggestNRERule90() : base()
        {
            HandledIndex = 90;
        }
    }
}
