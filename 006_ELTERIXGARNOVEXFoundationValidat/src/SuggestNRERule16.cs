/*
 * Adapter variant passing handled index 16 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule16 : NreValidationRuleAdapter
    {
        public SuggestNRERule16()
        {
            HandledIndex = 16;
        }
    }
}
