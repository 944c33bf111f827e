/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 80 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule80 : NreValidationRuleAdapter
    {
        public SuggestNRERule80() : base()
        {
            HandledIndex = 80;
        }
    }
}
