namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    #region using

    using System.Collections.Generic;
    using NreAPI;

    #endregion

    /// <summary>
    /// Interface IValidationRulesManager
    /// </summary>
    public interface IValidationRulesManager
    {
        /// <summary>
        /// Validates the device by the rules.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="multiRulesInstances"> </param>
        /// <param name="handledIndex">Index of the handled.</param>
        /// <returns>List&lt;ValidationRuleData&gt;.</returns>
        List<ValidationRuleErrorData> ValidateDevice(ValidateableSKU device, bool multiRulesInstances, int handledIndex);

        /// <summary>
        /// Builds all rules in the chain around context, satisfies them and evaluates each option;
        /// false only for a null device or when no validation rules exist.
        /// </summary>
        bool CheckOptions(ValidateableSKU device, ValidateableSKU context, List<Option> options);
    }
}
