/*
 * Holds the node groups produced by NodeGroupingLayout.
 */
namespace com.soldetro.common
{
	public class GroupResult : ItemListHolder3
	{
		public GroupResult()
		{
		}
	}
}
