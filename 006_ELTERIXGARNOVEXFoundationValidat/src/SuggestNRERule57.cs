/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 57 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule57 : NreValidationRuleAdapter
    {
        public SuggestNRERule57() : base()
        {
            HandledIndex = 57;
        }
    }
}
