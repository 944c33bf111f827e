/*
 * Adapter variant passing handled index 7 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule7 : NreValidationRuleAdapter
    {
        public SuggestNRERule7()
        {
            HandledIndex = 7;
        }
    }
}
