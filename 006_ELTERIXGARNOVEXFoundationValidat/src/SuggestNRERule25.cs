/*
 * Adapter variant passing handled index 25 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule25 : NreValidationRuleAdapter
    {
        public SuggestNRERule25()
        {
            HandledIndex = 25;
        }
    }
}
