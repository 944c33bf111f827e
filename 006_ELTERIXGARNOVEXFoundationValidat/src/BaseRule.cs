using System;
using System.Diagnostics;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    /// Provide part of the overall base structure for all rules.
    /// </summary>
    public abstract class BaseRule
    {
        private Boolean _oneLevelDescendants;
        #region Internal Contracts

        /// <summary>
        /// A value of 0 or less skips the minimum check.
        /// </summary>
        protected Int32 MinParameters { get; set; }

        /// <summary>
        /// A value of -1 allows any number of parameters.
        /// </summary>
        protected Int32 MaxParameters { get; set; }

        #endregion

        #region Properties

        protected Boolean OneLevelDescendants
        {
            [DebuggerStepThrough]
            get
            {
                return _oneLevelDescendants;
            }
            [DebuggerStepThrough]
            set
            {
                _oneLevelDescendants = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Sets the and validate paramters, then call the concrete implementation.
        /// </summary>
        /// <param name="input">The input data.</param>
        /// <returns>False if the input is invalid.</returns>
        public virtual Boolean InitializeRuleInstance(ValidationInputData input)
        {
            if (!SetAndValidateParamters(input))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Sets the and validate paramters.
        /// </summary>
        /// <param name="input">The input data.</param>
        /// <returns>False if the input is invalid.</returns>
        [DebuggerStepThrough]
        protected virtual Boolean SetAndValidateParamters(ValidationInputData input)
        {
            // A rule that has no ruled device never initializes.
            if (input.RuledDevice == null)
            {
                return false;
            }
            if (
                input.Parameters == null
                || (MinParameters > 0 && input.Parameters.Length < MinParameters)
                || (MaxParameters != -1 && input.Parameters.Length > MaxParameters))
            {
                return false;
            }

            OneLevelDescendants = input.OneLevelDesccendants;

            return true;
        }

        /// <summary>
        ///     Satisfies the rule by the given input.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="level">The device's level in the tree structure.</param>
        public void SatisfyRule(ValidateableSKU device, Int32 level)
        {
            if (device == null)
            {
                return;
            }

            // With OneLevelDescendants set, only levels 0 and 1 reach the concrete rule. Deeper
            // devices are ignored.
            if (OneLevelDescendants && level > 1)
            {
                return;
            }

            SatisfyRuleInternal(device, level);
        }

        #endregion

        #region Private Methods

        protected abstract void SatisfyRuleInternal(ValidateableSKU device, Int32 level);

        #endregion
    }
}
