/*
 * Adapter variant passing handled index 36 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule36 : NreValidationRuleAdapter
    {
        public SuggestNRERule36()
        {
            HandledIndex = 36;
        }
    }
}
