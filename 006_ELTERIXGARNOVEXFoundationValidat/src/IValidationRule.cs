namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    #region using

    using NreAPI;

    #endregion

    /// <summary>
    /// Interface IValidationRule
    /// </summary>
	public interface IValidationRule : IRule
    {
        /// <summary>
        /// Gets the error data.
        /// </summary>
        /// <returns>ValidationRuleData.</returns>
        ValidationRuleErrorData GetErrorData();

        /// <summary>
        /// Gets the ruled device.
        /// </summary>
        /// <value>The ruled device.</value>
        ValidateableSKU RuledDevice { get; }

		/// <summary>
		/// Evaluates the option.
		/// </summary>
		/// <param name="option">The option.</param>
		/// <returns><c>true</c> if if the rule refer the option is required, <c>false</c> otherwise.</returns>
		bool EvaluateOption(Option option);
	}
}
