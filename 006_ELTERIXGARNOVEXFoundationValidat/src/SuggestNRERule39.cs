/*
 * Adapter variant passing handled index 39 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule39 : NreValidationRuleAdapter
    {
        public SuggestNRERule39()
        {
            HandledIndex = 39;
        }
    }
}
