/*
 * Adapter variant passing handled index 18 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule18 : NreValidationRuleAdapter
    {
        public SuggestNRERule18()
        {
            HandledIndex = 18;
        }
    }
}
