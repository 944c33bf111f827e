using System;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// Represents an exception that has been caused by the ConfiguratorEngine.
    /// </summary>
    [Serializable()]
    [DataContract]
    public class ConfiguratorException : System.ApplicationException
    {
        /// <summary>
        /// Holds custom engine message
        /// </summary>
        public string EngineMessage
        {
            get
            {
                return this.engineMessage;
            }

            set
            {
                this.engineMessage = value;
            }
        }

        private string engineMessage;

        /// <summary>
        /// Holds custom Module message
        /// </summary>
        public string ModuleMessage
        {
            get
            {
                return this.moduleMessage;
            }

            set
            {
                this.moduleMessage = value;
            }
        }

        private string moduleMessage;

        /// <summary>
        /// Initializes a new instance 
        /// </summary>
        public ConfiguratorException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance 
        /// </summary>
        /// <param name="message"></param>
        public ConfiguratorException(string message)
            : base(message)
        {
            // EngineMessage keeps the same text as Message; ModuleMessage stays null.
            EngineMessage = message;
        }

        /// <summary>
        /// Initializes a new instance 
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public ConfiguratorException(string message, Exception innerException)
            : base(message, innerException)
        {
            EngineMessage = message;
            // Only the first two levels of inner messages are gathered, joined by a newline;
            // deeper ones are left out.
            if (innerException != null)
                ModuleMessage = innerException.Message;
            if (innerException != null && innerException.InnerException != null)
                ModuleMessage = ModuleMessage + Environment.NewLine + innerException.InnerException.Message;
        }

        /// <summary>
        /// Initializes a new instance 
        /// </summary>
        /// <param name="message"></param>
        /// <param name="moduleMessage"></param>
        /// <param name="innerException"></param>
        public ConfiguratorException(string message, string moduleMessage, Exception innerException)
            : base(message, innerException)
        {
            // The module message is taken as given and is not built from the inner exception.
            EngineMessage = message;
            ModuleMessage = moduleMessage;
        }
    }
}
