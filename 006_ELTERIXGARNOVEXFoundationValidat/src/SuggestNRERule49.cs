/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 49 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule49 : NreValidationRuleAdapter
    {
        public SuggestNRERule49() : base()
        {
            HandledIndex = 49;
        }
    }
}
