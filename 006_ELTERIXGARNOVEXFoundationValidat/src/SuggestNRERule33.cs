/*
 * Adapter variant passing handled index 33 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule33 : NreValidationRuleAdapter
    {
        public SuggestNRERule33()
        {
            HandledIndex = 33;
        }
    }
}
