/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 65 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule65 : NreValidationRuleAdapter
    {
        public SuggestNRERule65() : base()
        {
            HandledIndex = 65;
        }
    }
}
