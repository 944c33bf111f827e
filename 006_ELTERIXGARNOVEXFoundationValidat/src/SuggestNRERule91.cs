/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 91 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule91 : NreValidationRuleAdapter
    {
        public SuggestNRERule91() : base()
        {
            HandledIndex = 91;
        }
    }
}
