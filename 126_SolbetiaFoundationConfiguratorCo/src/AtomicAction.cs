using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// The status is set only by the constructor or by code in this assembly, since the setter is
    /// internal; LogicalAction.Status reads it to decide whether the whole logical change is
    /// applied.
    /// </summary>
    [DataContract]
    public abstract class AtomicAction
    {

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AtomicAction"/> class.
        /// </summary>
        /// <param name="status">The status of the AtomicAction.</param>
        public AtomicAction(ActionStatus status)
        {
            this.Status = status;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the Status of the Atomic action.
        /// </summary>
        [DataMember]
        public ActionStatus Status
        {
            get; internal set;
        }
        #endregion
    }
}
