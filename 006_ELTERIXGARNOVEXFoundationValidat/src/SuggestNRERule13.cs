/*
 * Adapter variant passing handled index 13 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule13 : NreValidationRuleAdapter
    {
        public SuggestNRERule13()
        {
            HandledIndex = 13;
        }
    }
}
