/*
 * Adapter variant passing handled index 12 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule12 : NreValidationRuleAdapter
    {
        public SuggestNRERule12()
        {
            HandledIndex = 12;
        }
    }
}
