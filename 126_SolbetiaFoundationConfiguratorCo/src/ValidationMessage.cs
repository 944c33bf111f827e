/*
 * Describes one validation finding: an ID, severity, text, display order, source, the base
 * component it concerns, and the logical actions that can fix it. Two auto-fix fields go with it,
 * a should-auto-fix switch and a priority. Every member apart from SetSourceID is a data member,
 * so the whole message travels with data-contract serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public class ValidationMessage
    {
        Guid id;

        [DataMember]
        public Guid ID
        {
            get { return id; }
            set { id = value; }
        }

        MessageSeverity serverity;

        [DataMember]
        public MessageSeverity Severity
        {
            get { return serverity; }
            set { serverity = value; }
        }

        string message;

        [DataMember]
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        MessageDisplayOrder displayOrder;

        [DataMember]
        public MessageDisplayOrder DisplayOrder
        {
            get { return displayOrder; }
            set { displayOrder = value; }
        }

        IEnumerable<LogicalAction> actions;

        [DataMember]
        public IEnumerable<LogicalAction> FixActions
        {
            get { return actions; }
            set { actions = value; }
        }

        ValidationMessageSource source;

        [DataMember]
        public ValidationMessageSource Source
        {
            get { return source; }
            set { source = value; }
        }

        ConfigurationComponent baseComponent;

        [DataMember]
        public ConfigurationComponent BaseComponent
        {
            get { return baseComponent; }
            set { baseComponent = value; }
        }

        bool canAutoFix;

        /// <summary>
        /// The property is named ShouldAutoFix but is stored in canAutoFix; both names refer to the
        /// same value.
        /// </summary>
        [DataMember]
        public bool ShouldAutoFix
        {
            get { return canAutoFix; }
            set { canAutoFix = value; }
        }

        int autoFixPriority;

        [DataMember]
        public int AutoFixPriority
        {
            get { return autoFixPriority; }
            set { autoFixPriority = value; }
        }

        /// <summary>
        /// Leaves every field at its type default, including ID, Severity, DisplayOrder and Source.
        /// </summary>
        public ValidationMessage()
        {
        }

        /// <summary>
        /// Sets only text and severity; ID, DisplayOrder, Source, FixActions and the auto-fix
        /// fields must be assigned separately.
        /// </summary>
        public ValidationMessage(string message, MessageSeverity severity)
        {
            this.Message = message;
            this.Severity = severity;
        }

        /// <summary>
        /// Each call replaces Source with a new object, so earlier references to the old source
        /// stop reflecting this message.
        /// </summary>
        public void SetSourceID(string sourceID)
        {
            this.Source = new ValidationMessageSource(sourceID);
        }
    }
}
