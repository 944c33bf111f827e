/*
 * Hashtable-backed map indexed by any key, with the indexer exposed as "Map". Missing keys read as
 * null, writes overwrite, and a null key throws.
 */
using System.Collections;
using System.Runtime.CompilerServices;

namespace NreAPI
{
	public class Variable
	{
		private Hashtable m_Table;

		[IndexerName("Map")]
		public virtual object this[object key]
		{
			get
			{
				return m_Table[key];
			}
			set
			{
				m_Table[key] = value;
			}
		}

		public Variable()
		{
			m_Table = new Hashtable();
		}
	}
}
