/*
 * Adapter variant passing handled index 37 to the rules manager.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule37 : NreValidationRuleAdapter
    {
        public SuggestNRERule37()
        {
            HandledIndex = 37;
        }
    }
}
