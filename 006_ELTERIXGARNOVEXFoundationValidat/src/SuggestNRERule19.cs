/*
 * Adapter variant passing handled index 19 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule19 : NreValidationRuleAdapter
    {
        public SuggestNRERule19()
        {
            HandledIndex = 19;
        }
    }
}
