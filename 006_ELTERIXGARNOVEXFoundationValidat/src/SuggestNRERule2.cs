/*
 * Adapter variant passing handled index 2 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule2 : NreValidationRuleAdapter
    {
        public SuggestNRERule2()
        {
            HandledIndex = 2;
        }
    }
}
