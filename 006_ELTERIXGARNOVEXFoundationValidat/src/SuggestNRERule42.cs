/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 42 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule42 : NreValidationRuleAdapter
    {
        public SuggestNRERule42() : base()
        {
            HandledIndex = 42;
        }
    }
}
