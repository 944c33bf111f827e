/*
 * Adapter variant relying on the default handled index of 1.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class SuggestNRERule1 : NreValidationRuleAdapter
    {
        public SuggestNRERule1()
        {
        }
    }
}
