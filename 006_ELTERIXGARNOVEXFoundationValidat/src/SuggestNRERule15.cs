/*
 * Adapter variant passing handled index 15 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule15 : NreValidationRuleAdapter
    {
        public SuggestNRERule15()
        {
            HandledIndex = 15;
        }
    }
}
