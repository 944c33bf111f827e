/*
 * Adapter variant passing handled index 31 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule31 : NreValidationRuleAdapter
    {
        public SuggestNRERule31()
        {
            HandledIndex = 31;
        }
    }
}
