using System;
using System.Diagnostics;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    /// Holds the ruled device, the wording and the one-level flag shared by validation data.
    /// </summary>
    public abstract class BaseValidationData
    {
        #region Properties

        public ValidateableSKU RuledDevice { get; set; }

        private Boolean _oneLevelDescendants;

        #endregion

        public virtual string Wording
        {
            [DebuggerStepThrough]
            get { return wording; }
            [DebuggerStepThrough]
            set { wording = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseValidationData"/> class.
        /// </summary>
        /// <param name="input">The input.</param>
        protected BaseValidationData(ValidationInputData input) :
            this(input.RuledDevice, input.Wording, input.OneLevelDesccendants)
        {
        }

        /// <summary>
        /// Holds the wording that should be associated with validations.
        /// </summary>
        protected string wording = String.Empty;

        /// <summary>
        /// Wording goes through the virtual setter, so an override in a derived class runs during
        /// this base constructor.
        /// </summary>
        protected BaseValidationData(ValidateableSKU ruledDevice, string wording, bool oneLevelDescendants)
        {
            RuledDevice = ruledDevice;
            Wording = wording;
            OneLevelDesccendants = oneLevelDescendants;
        }

        /// <summary>
        ///     Gets whether only the direct descendants of the ruled device are considered.
        /// </summary>
        public Boolean OneLevelDesccendants
        {
            [DebuggerStepThrough]
            get
            {
                return _oneLevelDescendants;
            }
            [DebuggerStepThrough]
            private set
            {
                _oneLevelDescendants = value;
            }
        }
    }
}
