/*
 * Subclasses NreValidationRuleAdapter, setting HandledIndex to 55 after the base constructor;
 * everything else is inherited.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule55 : NreValidationRuleAdapter
    {
        public SuggestNRERule55() : base()
        {
            HandledIndex = 55;
        }
    }
}
