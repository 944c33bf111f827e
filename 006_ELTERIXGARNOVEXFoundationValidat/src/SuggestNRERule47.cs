/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 47 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule47 : NreValidationRuleAdapter
    {
        public SuggestNRERule47() : base()
        {
            HandledIndex = 47;
        }
    }
}
