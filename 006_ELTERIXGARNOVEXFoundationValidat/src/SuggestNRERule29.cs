/*
 * Adapter variant passing handled index 29 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule29 : NreValidationRuleAdapter
    {
        public SuggestNRERule29()
        {
            HandledIndex = 29;
        }
    }
}
