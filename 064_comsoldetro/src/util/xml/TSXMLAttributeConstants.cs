/*
 * Names the shared XML attribute keys name, value and type, which subclasses extend with further
 * keys.
 */
using IKVM.Attributes;
using java.io;
using java.lang;
using System;

namespace com.soldetro.util.xml
{
	
	public class TSXMLAttributeConstants : java.lang.Object
	{
		public const string NAME = "name";

		public const string VALUE = "value";

		public const string TYPE = "type";

		public TSXMLAttributeConstants()
		{
		}
	}
}
