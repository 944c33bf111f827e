/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 78 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule78 : NreValidationRuleAdapter
    {
        public SuggestNRERule78() : base()
        {
            HandledIndex = 78;
        }
    }
}
