/*
 * Adapter variant passing handled index 20 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule20 : NreValidationRuleAdapter
    {
        public SuggestNRERule20()
        {
            HandledIndex = 20;
        }
    }
}
