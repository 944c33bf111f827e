/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 92 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule92 : NreValidationRuleAdapter
    {
        public SuggestNRERule92() : base()
        {
            HandledIndex = 92;
        }
    }
}
