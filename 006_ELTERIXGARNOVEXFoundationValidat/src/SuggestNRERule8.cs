/*
 * Adapter variant passing handled index 8 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule8 : NreValidationRuleAdapter
    {
        public SuggestNRERule8()
        {
            HandledIndex = 8;
        }
    }
}
