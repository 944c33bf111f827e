/*
 * Adapter variant passing handled index 28 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule28 : NreValidationRuleAdapter
    {
        public SuggestNRERule28()
        {
            HandledIndex = 28;
        }
    }
}
