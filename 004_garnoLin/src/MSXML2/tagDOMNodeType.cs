/*
 * Lists the node kinds with the standard DOM nodeType numbering, from element 1 through notation
 * 12, with 0 kept for an invalid node.
 */
namespace MSXML2
{
	using System.Runtime.InteropServices;
	
	[TypeIdentifier("f5078f18-c551-11d3-89b9-0000f81fe221", "MSXML2.tagDOMNodeType")]
	public enum tagDOMNodeType
	{
		NODE_INVALID = 0,
		NODE_ELEMENT = 1,
		NODE_ATTRIBUTE = 2,
		NODE_TEXT = 3,
		NODE_CDATA_SECTION = 4,
		NODE_ENTITY_REFERENCE = 5,
		NODE_ENTITY = 6,
		NODE_PROCESSING_INSTRUCTION = 7,
		NODE_COMMENT = 8,
		NODE_DOCUMENT = 9,
		NODE_DOCUMENT_TYPE = 10,
		NODE_DOCUMENT_FRAGMENT = 11,
		NODE_NOTATION = 12
	}
}
