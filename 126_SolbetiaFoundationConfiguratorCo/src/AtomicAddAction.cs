using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// atomic action to be performed on asset definition, where asset layouts are not considered and a state of asset definition is considered.
    /// for eg. after performing atomic action A, component c is added at sltot 1 of part number number p1. 
    /// Here asset definition is then considered a valid asset definition 
    /// </summary>
    [DataContract]
    public class AtomicAddAction : AtomicAction
    {
        #region Constructors
  

        /// <summary>
        /// Represents an unsaved, atomic add change to the configuration tree. 
        /// Client is responsible for generating/setting Guid for InstanceID on the ConfigurationComponent. 
        /// Client is responsible for calling Rules Engine's Re-Calculate and also update the solution's cost since 
        /// changes are to component's Quantity or ComponentSlot.OccupiedSize.
        /// </summary>
        /// <param name="component">The component to add to the Add action.</param>
        /// <param name="parentComponent">The parent component which is used to add.</param>
        /// <param name="status">The Continue status of the action.</param>
        /// <param name="quantity">The number of components to be added of this type.</param>
        public AtomicAddAction(
             ConfigurationComponent component,
            ConfigurationComponent parentComponent,
            ActionStatus status,
            double quantity)
            : base(status)
        {

            // No check is made here; a null component, a null parent or a quantity of zero or less
            // is stored as given.
            this.ComponentToAdd = component;
            this.Quantity = quantity;
            // OccupiedSlots starts as a concrete List so that AddOccupiedSlot can cast it and
            // append.
            this.OccupiedSlots = new List<ComponentSlot>();
            this.ParentComponent = parentComponent;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the Component that is being added to the Solution.
        /// </summary>
        [DataMember]
        public ConfigurationComponent ComponentToAdd
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the quantity of components to add. Must be greater than 0.
        /// </summary>
        [DataMember]
        public double Quantity
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a list of Occupied Slots.
        /// </summary>
        [DataMember]
        public IEnumerable<ComponentSlot> OccupiedSlots
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the Parent of the ComponentToAdd.
        /// </summary>
         [DataMember]
        public ConfigurationComponent ParentComponent
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Adds the occupied slot.
        /// </summary>
        /// <param name="componentSlot">The component slot.</param>
        /// <exception cref="ArgumentNullException">Parameter <c>componentSlot</c> is <c>null</c>.</exception>
        public void AddOccupiedSlot(ComponentSlot componentSlot)
        {
            // If a caller replaces OccupiedSlots with a non-List sequence, the cast below yields
            // null and Add throws NullReferenceException.
            if (componentSlot == null)
                throw new ArgumentNullException("componentSlot");

            (this.OccupiedSlots as List<ComponentSlot>).Add(componentSlot);
        }
    }
}
