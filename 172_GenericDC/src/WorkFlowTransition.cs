/*
 * Holds one workflow edge: from state, to state, reason and its actions. The transition copies the
 * given actions into a list of its own, so the caller can keep changing its list without affecting
 * this transition.
 */
using System.Collections.Generic;

namespace GenericDC
{
	internal class WorkFlowTransition
	{
		private string m_CurrentState;
		private string m_NextState;
		private string m_Reason;
		private List<WorkFlowAction> m_Actions;


		public WorkFlowTransition(string currentState, string nextState, string reason, List<WorkFlowAction> actions)
		{
			m_CurrentState = currentState;
			m_NextState = nextState;
			m_Reason = reason;



			// m_Actions is always null at this point, so a new list is created on every
			// construction.
			if (m_Actions == null)
				m_Actions = new List<WorkFlowAction>();


			// The actions argument must not be null, or the foreach throws.
			foreach (WorkFlowAction i in actions)
			{
				m_Actions.Add(i);
			}

		}

		public string CurrentState
		{
			get { return m_CurrentState; }
		}

		public string NextState
		{
			get { return m_NextState; }
		}

		public string Reason
		{
			get { return m_Reason; }
		}

		public List<WorkFlowAction> Actions
		{
			get { return m_Actions; }
		}

	}

}
