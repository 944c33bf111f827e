/*
 * Adapter variant passing handled index 4 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule4 : NreValidationRuleAdapter
    {
        public SuggestNRERule4()
        {
            HandledIndex = 4;
        }
    }
}
