/*
 * Adapter variant passing handled index 3 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule3 : NreValidationRuleAdapter
    {
        public SuggestNRERule3()
        {
            HandledIndex = 3;
        }
    }
}
