/*
 * Holds the entities registered on one device context; the list starts empty.
 */
using System.Collections.Generic;

namespace NreAPI
{
	internal class BoundEntityCompound
	{
		internal List<BoundEntityBase> m_List;

		internal BoundEntityCompound()
		{
			m_List = new List<BoundEntityBase>();
		}
	}
}
