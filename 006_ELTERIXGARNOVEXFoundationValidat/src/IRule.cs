namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    /// Interface IRule
    /// </summary>
    public interface IRule
    {
        /// <summary>
        /// Initializes the rule instance.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns><c>true</c> if initialize rule instance is valid, <c>false</c> otherwise.</returns>
        bool InitializeRuleInstance(ValidationInputData input);

        /// <summary>
        /// Satisfies the rule.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="level">The level.</param>
        void SatisfyRule(ValidateableSKU device, int level);
    }
}
