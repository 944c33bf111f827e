using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// Only the component reference is carried; removal applies to that whole component instance,
    /// with no quantity.
    /// </summary>
    [DataContract]
    public class AtomicRemoveAction : AtomicAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AtomicRemoveAction"/> class.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="status">The Status.</param>
        public AtomicRemoveAction(
            ConfigurationComponent component,ActionStatus status)
            : base(status)
        {

           // A null component is accepted and stored without a check.
           ComponentToRemove = component;
        }
        #region Propreties
        /// <summary>
        /// Gets the Component that is being removed to the Solution.
        /// </summary>
        [DataMember]
        public ConfigurationComponent ComponentToRemove
        {
            get;
            set;
        }
        #endregion
    }
}
