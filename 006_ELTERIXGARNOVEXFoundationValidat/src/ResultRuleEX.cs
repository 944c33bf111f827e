/*
 * DependencyEXRule variant whose OnlyExistingComponents returns false.
 */
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    using NreAPI;
    public class ResultRuleEX : DependencyEXRule
    {
        
        public override bool OnlyExistingComponents { get { return false; } }
    }
}
