/*
 * Adapter variant passing handled index 22 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule22 : NreValidationRuleAdapter
    {
        public SuggestNRERule22()
        {
            HandledIndex = 22;
        }
    }
}
