/*
 * Adapter variant passing handled index 6 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule6 : NreValidationRuleAdapter
    {
        public SuggestNRERule6()
        {
            HandledIndex = 6;
        }
    }
}
