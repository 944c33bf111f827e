/*
 * Adapter variant passing handled index 10 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule10 : NreValidationRuleAdapter
    {
        public SuggestNRERule10()
        {
            HandledIndex = 10;
        }
    }
}
