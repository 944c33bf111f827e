using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
	/// <summary>
	/// Collects the status, actions and messages of a configuration operation so several steps can
	/// be merged with Combine.
	/// </summary>
	[DataContract()]
	public class OperationResult
	{

		#region Public Properties

		/// <summary>
		/// The status of the operation
		/// </summary>
		[DataMember()]
		public OperationStatus Status { get; set; }

		/// <summary>
		/// A list of the actions that the operation took during processing.
		/// </summary>
		[DataMember()]
		public IEnumerable<AtomicAction> AppliedActions { get; set; }

		/// <summary>
		/// Messages that are related to the operation.
		/// </summary>
		[DataMember()]
		public IEnumerable<OperationMessage> OperationMessages { get; set; }

		#endregion

		#region Constructors
		/// <summary>
		/// Constructor for the OperationResult
		/// </summary>
		/// <param name="actions">The list of actions applied the operation.</param>
		/// <param name="errors">The list of operation messages.</param>
		public OperationResult( IEnumerable<AtomicAction> actions, IEnumerable<OperationMessage> errors, OperationStatus status = OperationStatus.Completed)
		{
			this.Status = status;
			this.AppliedActions = actions;
			this.OperationMessages = errors;
		}

		/// <summary>
		/// Default constructor for the OperationResult
		/// </summary>
		public OperationResult ()
		{
			// Lists are created here for AddOperationMessages and AddAppliedActions to append to;
			// the other constructors take collections as given, and those methods copy a null or
			// non-List collection into a new List first.
			OperationMessages = new List<OperationMessage>();
			AppliedActions = new List<AtomicAction>();
		}

		/// <summary>
		/// Copy constructor for the operation result
		/// </summary>
		/// <param name="result"></param>
		public OperationResult(OperationResult result)
		{
			this.Status = result.Status;
			// The collections are shared with the source, so adding to either result changes both.
			this.AppliedActions = result.AppliedActions;
			this.OperationMessages = result.OperationMessages;
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// Adds the provided errors to the operation result if the OperationMessages aren't null
		/// </summary>
		/// <param name="newMessages"></param>
		public void AddOperationMessages(IEnumerable<OperationMessage> newMessages)
		{
			if (newMessages == null)
				return;
			if (!(OperationMessages is List<OperationMessage>))
				OperationMessages = OperationMessages == null ? new List<OperationMessage>() : new List<OperationMessage>(OperationMessages);
			(OperationMessages as List<OperationMessage>).AddRange(newMessages);
		}

		/// <summary>
		/// Adds the actions to the applied action list if the actions aren't null.
		/// </summary>
		/// <param name="appliedActions"></param>
		public void AddAppliedActions(IEnumerable<AtomicAction> appliedActions)
		{
			if (appliedActions == null)
				return;
			if (!(AppliedActions is List<AtomicAction>))
				AppliedActions = AppliedActions == null ? new List<AtomicAction>() : new List<AtomicAction>(AppliedActions);
			(AppliedActions as List<AtomicAction>).AddRange(appliedActions);
		}

		/// <summary>
		/// Combines this OperationResult with the provided operation result.
		/// </summary>
		/// <param name="operationResult"></param>
		public void Combine ( OperationResult operationResult )
		{
			if (operationResult == null)
				throw new ArgumentNullException("operationResult");
			// The first status other than Completed wins; later results cannot overwrite it.
			if (Status == OperationStatus.Completed)
				Status = operationResult.Status;
			this.AddAppliedActions(operationResult.AppliedActions);
			this.AddOperationMessages(operationResult.OperationMessages);
		}
		#endregion
	}
}
