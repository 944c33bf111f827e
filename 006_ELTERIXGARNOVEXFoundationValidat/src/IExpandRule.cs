/*
 * Extends IRule with an ExpandDevices step, which ValidationRulesManager calls after rule
 * satisfaction.
 */
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    #region using

    #endregion

    /// <summary>
    /// Interface IExpandRule
    /// </summary>
    public interface IExpandRule : IRule
    {
        bool ExpandDevices();
    }
}
