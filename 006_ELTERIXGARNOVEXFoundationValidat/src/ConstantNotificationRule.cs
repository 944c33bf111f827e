using System;
using System.Linq;
using ELTERIX.GARNOVEX.Foundation.ValidationRules;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    ///     This rule notifies of its existence, but won't attempt to validate or do anything with the devices.
    /// </summary>
    public class ConstantNotificationRule : ValidationRule, IValidationRule
    {
        #region Constructors

        /// <summary>
        /// Constructs the rule.
        /// </summary>
        public ConstantNotificationRule()
        {
            MinParameters = 0;
            // Accepts any number of parameters, including none.
            MaxParameters = -1;
        }

        #endregion        

        #region Implementation of BaseRule

        /// <summary>
        ///     This rule won't do anything
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="level">The device's level in the tree structure.</param>
        protected sealed override void SatisfyRuleInternal(ValidateableSKU device, Int32 level)
        {
            //no need to do anything on this rule!
        }

        /// <summary>
        ///     Gathers the error data from the rule and returns it.
        /// </summary>
        /// <returns>The error data.</returns>
        public ValidationRuleErrorData GetErrorData()
        {
            return ErrorData;         
        }
        public bool EvaluateOption(Option option)
        {           
            // Never marks an option invalid.
            return true;
        }
        #endregion
    }
}
