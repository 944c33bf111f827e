/*
 * Extends OperationResult with a validity flag and the validation messages found. It can be built
 * from actions and messages, from those plus validity and messages, or from an existing result.
 */
using System.Collections.Generic;

namespace Solbetia.Foundation.Configurator.Contract
{
    public class ValidationResult : OperationResult
    {
        /// <summary>
        /// Takes a List rather than any IEnumerable of actions and leaves ValidationMessages null
        /// and IsValid false.
        /// </summary>
        public ValidationResult(List<AtomicAction> actions, IEnumerable<OperationMessage> messages, OperationStatus status = OperationStatus.Completed)
            : base(actions, messages, status)
        {
        }

        /// <summary>
        /// IsValid is set independently of status, so a Completed status can still come with
        /// isValid false.
        /// </summary>
        public ValidationResult(OperationStatus status, bool isValid
            , IEnumerable<AtomicAction> actions, IEnumerable<OperationMessage> messages
            , IEnumerable<ValidationMessage> validationMessages)
            : base(actions, messages, status)
        {
            this.ValidationMessages = validationMessages;
            this.IsValid = isValid;
        }

        /// <summary>
        /// Passes the existing result to the base constructor, then adds the validation messages
        /// and validity.
        /// </summary>
        public ValidationResult(OperationResult result, bool isValid
            , IEnumerable<ValidationMessage> validationMessages)
            : base(result)
        {
            this.ValidationMessages = validationMessages;
            this.IsValid = isValid;
        }

        IEnumerable<ValidationMessage> validationMessages;

        public IEnumerable<ValidationMessage> ValidationMessages
        {
            get { return validationMessages; }
            set { validationMessages = value; }
        }

        bool isValid;

        public bool IsValid
        {
            get { return isValid; }
            set { isValid = value; }
        }
    }
}
