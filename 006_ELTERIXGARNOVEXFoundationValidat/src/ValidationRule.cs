using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    /// <summary>
    /// Top validation rule base-class containing useful methods, attributes - the well related to validation, relating to NRE business logic
    /// </summary>
    public abstract class ValidationRule : BaseRule
    {
        /// <summary>
        /// When true the wording cannot be null or empty, otherwise the rule's parameters are not valid
        /// </summary>        
        protected bool MustHaveWording { get; set; }
        /// <summary>
        /// Validation-related data for rule-error generation 
        /// </summary>    
        protected ValidationRuleErrorData ErrorData { get; set; }

        /// <summary>
        /// The actual (rule discriminative) device being validated - the one which triggers the rule and is being notified of an error
        /// </summary>
        public ValidateableSKU RuledDevice { get { return ErrorData.RuledDevice; } }
        /// <summary>
        /// By default a rule requires wording, and subclasses may clear this before validation
        /// runs.
        /// </summary>
        public ValidationRule()
        {
            MustHaveWording = true;
        }
        /// <summary>
        /// Initializes the base class: Sets rule's input parameters, data members and verifies their validity
        /// </summary>
        /// <param name="input">input object that contains classes and data needed to initialize rule itself</param>
        /// <returns>true if succeeded</returns>
        public override bool InitializeRuleInstance(ValidationInputData input)
        {
            // The base initialization must succeed before error data is built, and on failure no
            // error data is created.
            if (!base.InitializeRuleInstance(input))
                return false;

            CreateErrorData(input);
            return true;
        }

        /// <summary>
        /// Sets rule specific dat member and verify their validity. When Failes rule initialization fails
        /// </summary>
        /// <param name="input">input object that contains classes and data needed to initialize rule itself</param>
        /// <returns>true if succeeded</returns>
        protected override bool SetAndValidateParamters(ValidationInputData input)
        {
            if (!base.SetAndValidateParamters(input))
                return false;

            // Only applies when MustHaveWording is set. Wording that is only whitespace fails
            // validation.
            if (MustHaveWording && string.IsNullOrWhiteSpace(input.Wording?.Trim())) return false;

            return true;
        }
        /// <summary>
        /// Creates an errordata instance with the rule's specific info (Error Message, Trigger device and so on)
        /// </summary>
        /// <param name="input">input object that contains classes and data needed to initialize rule itself</param>
        protected virtual void CreateErrorData(ValidationInputData input)
        {
            ErrorData = new ValidationRuleErrorData(input);
        }

    }
}
