/*
 * Adapter variant passing handled index 23 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule23 : NreValidationRuleAdapter
    {
        public SuggestNRERule23()
        {
            HandledIndex = 23;
        }
    }
}
