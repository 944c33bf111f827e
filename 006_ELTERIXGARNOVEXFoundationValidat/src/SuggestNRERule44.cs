/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 44 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule44 : NreValidationRuleAdapter
    {
        public SuggestNRERule44() : base()
        {
            HandledIndex = 44;
        }
    }
}
