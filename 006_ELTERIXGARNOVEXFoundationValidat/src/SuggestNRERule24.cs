/*
 * Adapter variant passing handled index 24 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule24 : NreValidationRuleAdapter
    {
        public SuggestNRERule24()
        {
            HandledIndex = 24;
        }
    }
}
