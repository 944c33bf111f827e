using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// reult object from the logical action fulfillment. Logical action here is used to reffer to changes desired by the consuming application.
    /// for eg. if a consuming application was to add some IOT module to a configuration, it could create a logical change agianst a parent component,
    /// and call calculate against it. Here logical change means adding a module to configuration on a higher level and not specifying any atomic
    /// details about what slots to be occupied, what contraints are they dependent on how much quantity to be added to be valid etc.
    /// </summary>
    public abstract class LogicalAction
    {
        #region Propreties

        /// <summary>
        /// Gets Base Component the logical change being requested
        /// </summary>
        public ConfigurationComponent ActionRootComponent { get; set; }


        /// <summary>
        /// Gets AtomicActions
        /// </summary>
        public IEnumerable<AtomicAction> AtomicActions
        {
            get;set;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalAction"/> class.
        /// </summary>
        public LogicalAction()
        {
            // The parameterless form leaves ActionRootComponent null and defaults the mode to
            // UserApply.
            this.AtomicActions = new List<AtomicAction>();
            this.Mode = ApplyMode.UserApply;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalAction"/> class.
        /// </summary>
        /// <param name="baseComponent">The base component.</param>
        /// <param name="mode">The applicable Mode.</param>
        public LogicalAction(ConfigurationComponent baseComponent, ApplyMode mode)
        {
            this.AtomicActions = new List<AtomicAction>();
            this.ActionRootComponent = baseComponent;
            this.Mode = mode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalAction"/> class.
        /// </summary>
        /// <param name="baseComponent">The base component.</param>
        /// <param name="atomicActions">The atomic actions.</param>
        /// <param name="mode">The applicable Mode.</param>
        public LogicalAction(ConfigurationComponent baseComponent, 
            IEnumerable<AtomicAction> atomicActions, ApplyMode mode)
        {
            // The given actions are copied into a new List, so later changes to the caller's
            // sequence do not show here; a null sequence makes the List constructor throw
            // ArgumentNullException.
            this.AtomicActions = new List<AtomicAction>(atomicActions);
            this.ActionRootComponent = baseComponent;
            this.Mode = mode;
        }
        #endregion
       
        /// <summary>
        /// Gets the Status of the Atomic action.
        /// </summary>
        public ActionStatus Status
        {
            get
            {
                // An action with no atomic actions is still only a suggestion.
                if (!this.IsResolved)
                    return ActionStatus.SuggestedAction;

                // One suggested atomic action is enough to make the whole logical action a
                // suggestion; it is applied only when every atomic action is applied.
                foreach (AtomicAction action in this.AtomicActions)
                    if (action.Status == ActionStatus.SuggestedAction)
                        return ActionStatus.SuggestedAction;

                return ActionStatus.AppliedAction;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is resolved.
        /// </summary>
        public bool IsResolved
        {
            get
            {
                // The setter is public, so AtomicActions may be null; null and empty are treated
                // alike as unresolved.
                if(this.AtomicActions == null || 
                    this.AtomicActions.Count() == 0)
                    return false;

                return true;
            }
        }

        public ApplyMode Mode { get; set; }


        /// <summary>
        /// Adds an AtomicAction to -this- LogicalAction.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <exception cref="ArgumentNullException">Parameter <c>action</c> is <c>null</c>.</exception>
        public void AddAtomicAction(AtomicAction action)
        {
            // The cast assumes AtomicActions is still the List built by a constructor; if the
            // property was replaced with another sequence type, Add fails with
            // NullReferenceException.
            if (action == null)
                throw new ArgumentNullException("action");

            (this.AtomicActions as List<AtomicAction>).Add(action);
        }

        /// <summary>
        /// Adds multiple AtomicAction to -this- LogicalAction.
        /// </summary>
        /// <param name="actions">The actions.</param>
        /// <exception cref="ArgumentNullException">Parameter <c>actions</c> is <c>null</c>.</exception>
        public void AddAtomicActions(IEnumerable<AtomicAction> actions)
        {
            // AddRange keeps the given order, so atomic actions come after any already held.
            if (actions == null)
                throw new ArgumentNullException("actions");

            (this.AtomicActions as List<AtomicAction>).AddRange(actions);
        }
    }
}
