/*
 * Adapter variant passing handled index 17 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule17 : NreValidationRuleAdapter
    {
        public SuggestNRERule17()
        {
            HandledIndex = 17;
        }
    }
}
