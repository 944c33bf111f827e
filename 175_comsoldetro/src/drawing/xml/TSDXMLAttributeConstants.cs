/*
 * String constants for the attribute names of the drawing XML format: point coordinates, width and
 * height, the four sides of a box, and a resource reference. Being const, their values are copied
 * into calling code at compile time.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.drawing.xml
{
	[SourceFile("TSDXMLAttributeConstants.java")]
	public class TSDXMLAttributeConstants : Object
	{
		public const string X = "x";

		public const string Y = "y";

		public const string WIDTH = "width";

		public const string HEIGHT = "height";

		public const string LEFT = "left";

		public const string RIGHT = "right";

		public const string TOP = "top";

		public const string BOTTOM = "bottom";

		public const string RESOURCE = "resource";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSDXMLAttributeConstants()
		{
		}
	}
}
