/*
 * Adapter variant passing handled index 35 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule35 : NreValidationRuleAdapter
    {
        public SuggestNRERule35()
        {
            HandledIndex = 35;
        }
    }
}
