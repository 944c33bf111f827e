/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 71 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule71 : NreValidationRuleAdapter
    {
        public SuggestNRERule71() : base()
        {
            HandledIndex = 71;
        }
    }
}
