/*
 * Adapter variant passing handled index 34 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule34 : NreValidationRuleAdapter
    {
        public SuggestNRERule34()
        {
            HandledIndex = 34;
        }
    }
}
