/*
 * Adapter variant passing handled index 21 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule21 : NreValidationRuleAdapter
    {
        public SuggestNRERule21()
        {
            HandledIndex = 21;
        }
    }
}
