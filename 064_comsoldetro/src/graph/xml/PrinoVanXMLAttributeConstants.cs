/*
 * Adds the id, source, target, parent, graph and index attribute names to the inherited name,
 * value and type constants.
 */
using IKVM.Attributes;
using com.soldetro.util.xml;

namespace com.soldetro.graph.xml
{
	public class PrinoVanXMLAttributeConstants : TSXMLAttributeConstants
	{
		public const string ID = "id";

		public const string SOURCE = "source";

		public const string TARGET = "target";

		public const string PARENT = "parent";

		public const string GRAPH = "graph";

		public const string INDEX = "index";

		public PrinoVanXMLAttributeConstants()
		{
		}
	}
}
