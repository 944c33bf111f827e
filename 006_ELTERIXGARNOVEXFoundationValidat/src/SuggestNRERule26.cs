/*
 * Adapter variant passing handled index 26 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule26 : NreValidationRuleAdapter
    {
        public SuggestNRERule26()
        {
            HandledIndex = 26;
        }
    }
}
