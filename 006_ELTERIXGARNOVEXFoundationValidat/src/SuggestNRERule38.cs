/*
 * Adapter variant passing handled index 38 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule38 : NreValidationRuleAdapter
    {
        public SuggestNRERule38()
        {
            HandledIndex = 38;
        }
    }
}
