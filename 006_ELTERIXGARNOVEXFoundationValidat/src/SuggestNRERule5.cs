/*
 * Adapter variant passing handled index 5 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule5 : NreValidationRuleAdapter
    {
        public SuggestNRERule5()
        {
            HandledIndex = 5;
        }
    }
}
