/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 97 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule97 : NreValidationRuleAdapter
    {
        public SuggestNRERule97() : base()
        {
            HandledIndex = 97;
        }
    }
}
