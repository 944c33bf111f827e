/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 68 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule68 : NreValidationRuleAdapter
    {
        public SuggestNRERule68() : base()
        {
            HandledIndex = 68;
        }
    }
}
