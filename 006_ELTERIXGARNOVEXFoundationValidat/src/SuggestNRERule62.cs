/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 62 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule62 : NreValidationRuleAdapter
    {
        public SuggestNRERule62() : base()
        {
            HandledIndex = 62;
        }
    }
}
