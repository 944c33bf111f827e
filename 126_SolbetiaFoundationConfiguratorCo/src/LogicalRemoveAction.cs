using System.Collections.Generic;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// A class representing a large order level Remove operation. This logical action for remove
    /// will have different behaviour based on ApplyMode and therefore the subactions can be 
    /// either AtomicRemoveActions
    /// </summary>
    public class LogicalRemoveAction : LogicalAction
    {
        #region Constructor      
        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalRemoveAction"/> class.
        /// </summary>
        public LogicalRemoveAction()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalRemoveAction"/> class.
        /// </summary>
        /// <param name="baseComponent">The base component.</param>
        /// <param name="componentToRemove">The component to remove.</param>
        /// <param name="quantity">The quantity.</param>
        /// <param name="mode">The mode.</param>
        public LogicalRemoveAction(
            ConfigurationComponent baseComponent,
            ContentItemID componentToRemove,
            double quantity,ApplyMode mode)
            : base(baseComponent, mode)
        {
            // Quantity is stored without a check that it is greater than zero.
            this.ContentIDToRemove = componentToRemove;
            this.Quantity = quantity;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalRemoveAction" /> class.
        /// </summary>
        /// <param name="baseComponent">The base component.</param>
        /// <param name="atomicActions">The atomic actions.</param>
        /// <param name="componentToRemove">The component to remove</param>
        /// <param name="quantity">The quantity.</param>
          public LogicalRemoveAction(
            ConfigurationComponent baseComponent,
            IEnumerable<AtomicAction> atomicActions,
            ContentItemID componentToRemove,
            double quantity, ApplyMode mode)
            : base(baseComponent, atomicActions, mode)
        {
            // The atomic actions go to the base constructor, which copies them into its own list.
            this.ContentIDToRemove = componentToRemove;
            this.Quantity = quantity;
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets the ContentItemID of the ConfigurationComponent to remove.
        /// </summary>
        public ContentItemID ContentIDToRemove
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the quantity of components to remove. Must be greater than 0.
        /// </summary>
        public double Quantity
        {
            get;
            set;
        }
        #endregion
    }
}
