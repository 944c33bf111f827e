/*
 * Adapter variant passing handled index 30 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule30 : NreValidationRuleAdapter
    {
        public SuggestNRERule30()
        {
            HandledIndex = 30;
        }
    }
}
