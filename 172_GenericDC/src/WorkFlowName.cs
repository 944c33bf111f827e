/*
 * Key type for the workflow transition map, built from the from state, the to state and the
 * reason. Dictionary's default comparer uses this IEquatable implementation. So two keys match
 * only when all three strings are equal by ordinal comparison.
 */
using System;

namespace GenericDC
{
	internal class WorkFlowName : IEquatable<WorkFlowName>
	{
		private string m_CurrentState;
		private string m_NextState;
		private string m_Reason;


		public WorkFlowName(string currentState, string nextState, string reason)
		{
			m_CurrentState = currentState;
			m_NextState = nextState;
			m_Reason = reason;
		}


		public bool Equals(WorkFlowName other)
		{
			if (m_CurrentState != other.m_CurrentState)
				return false;

			if (m_NextState != other.m_NextState)
				return false;

			if (m_Reason != other.m_Reason)
				return false;

			return true;
		}

	public override int GetHashCode()
		{
			// Equal keys give equal sums. Any null part gives hash 0, which is still consistent
			// with Equals.
			if (m_CurrentState == null || m_NextState == null || m_Reason == null)
				return 0;

			return m_CurrentState.GetHashCode() + m_NextState.GetHashCode() + m_Reason.GetHashCode();
		}
	}

}
