/*
 * Adapter variant passing handled index 27 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule27 : NreValidationRuleAdapter
    {
        public SuggestNRERule27()
        {
            HandledIndex = 27;
        }
    }
}
