/*
 * Adapter variant passing handled index 9 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule9 : NreValidationRuleAdapter
    {
        public SuggestNRERule9()
        {
            HandledIndex = 9;
        }
    }
}
