/*
 * Holds a read-only pair of a field name and an action string, taken from one child of a
 * transition's "actions" element.
 */
namespace GenericDC
{
	internal class WorkFlowAction
	{
		private string m_field;
		private string m_action;

		public WorkFlowAction(string field, string action)
		{
			m_field = field;
			m_action = action;
		}

		public string Field
		{
		  get { return m_field; }
		}

		public string Action
		{
		  get { return m_action; }
		}
	}
}
