/*
 * Adapter variant passing handled index 14 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule14 : NreValidationRuleAdapter
    {
        public SuggestNRERule14()
        {
            HandledIndex = 14;
        }
    }
}
