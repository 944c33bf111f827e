using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// This class carries a DataContract attribute, like its siblings, so its DataMember marks
    /// are applied through this type's own contract.
    /// </summary>
    [DataContract]
    public class AtomicChangeQuantityAction : AtomicAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AtomicChangeQuantityAction"/> class.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="status">The Status.</param>
        /// <param name="oldQuantity">The old quantity of current component being changed.</param>
        /// <param name="newQuantity">The new quantity of current component being changed.</param>
        public AtomicChangeQuantityAction(
            ConfigurationComponent component,ActionStatus status, double oldQuantity, double newQuantity)
            : base(status)
        {

            // Both quantities are kept so a consumer can compute the change, for example old 2 and
            // new 5 give a change of +3.
            ComponentToUpdate = component;
            OldQuantity = oldQuantity;
            NewQuantity = newQuantity;
        }
        #region Propreties
        /// <summary>
        /// Gets the Component that is being updated to the Solution.
        /// </summary>
        [DataMember]
        public ConfigurationComponent ComponentToUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the old quantity of current component being changed.
        /// </summary>
        /// <value>
        /// The old quantity.
        /// </value>
        [DataMember]
        public double OldQuantity
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the new quantity of current component being changed.
        /// </summary>
        /// <value>
        /// The new quantity.
        /// </value>
        [DataMember]
        public double NewQuantity
        {
            get;
            set;
        }
        #endregion
    }
}
