/*
 * Adapter variant passing handled index 32 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule32 : NreValidationRuleAdapter
    {
        public SuggestNRERule32()
        {
            HandledIndex = 32;
        }
    }
}
