/*
 * Adapter variant passing handled index 11 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule11 : NreValidationRuleAdapter
    {
        public SuggestNRERule11()
        {
            HandledIndex = 11;
        }
    }
}
