/*
 * DependencyEXRule variant whose OnlyExistingComponents returns true.
 */
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    using NreAPI;

    internal class SiblingAmountRule : DependencyEXRule
    {
        public override bool OnlyExistingComponents { get { return true; } }
    }
}
