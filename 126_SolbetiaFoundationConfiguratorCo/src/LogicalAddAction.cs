using System.Collections.Generic;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// A class representing a large order level Add operation. This logical action for Add
    /// will have different behaviour based on ApplyMode and therefore the subactions can be 
    /// either AtomicAddActions or LogicalAddActions
    /// </summary>
    public class LogicalAddAction : LogicalAction
    {
        #region Constructor      
        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalAddAction"/> class.
        /// </summary>
        public LogicalAddAction()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalAddAction"/> class.
        /// </summary>
        /// <param name="baseComponent">The base component.</param>
        /// <param name="componentToAdd">The component to add.</param>
        /// <param name="quantity">The quantity.</param>
        /// <param name="mode">The mode.</param>
        public LogicalAddAction(
            ConfigurationComponent baseComponent,
            ContentItemID componentToAdd,
            double quantity,
            ApplyMode mode)
            : base(baseComponent, mode)
        {
            // Quantity is stored without a check that it is greater than zero.
            this.ContentIDToAdd = componentToAdd;
            this.Quantity = quantity;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalAddAction" /> class.
        /// </summary>
        /// <param name="baseComponent">The base component.</param>
        /// <param name="atomicActions">The atomic actions.</param>
        /// <param name="componentToAdd">The origination.</param>
        /// <param name="quantity">The quantity.</param>
        public LogicalAddAction(
            ConfigurationComponent baseComponent,
            IEnumerable<AtomicAction> atomicActions,
            ContentItemID componentToAdd, 
            double quantity,
            ApplyMode mode)
            : base(baseComponent, atomicActions, mode)
        {

            // The atomic actions are handed to the base constructor, which copies them; the add
            // target and quantity are kept beside them.
            this.ContentIDToAdd = componentToAdd;
            this.Quantity = quantity;
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets the ContentItemID of the ConfigurationComponent to add.
        /// </summary>
        public ContentItemID ContentIDToAdd
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the quantity of components to add. Must be greater than 0.
        /// </summary>
        public double Quantity
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the source of the component to add.
        /// </summary>
        public ComponentSource Source
        {
            // Source is set by no constructor here and stays null until a caller assigns it.
            get;
            set;
        }
        #endregion
    }
}
