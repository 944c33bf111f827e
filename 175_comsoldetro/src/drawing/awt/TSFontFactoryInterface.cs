/*
 * Declares two ways to obtain a font from a string and two integers.
 */
namespace com.soldetro.drawing.awt
{
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSFontFactoryInterface
	{
		/// <summary>
		/// newFont declares reflection-related Java exceptions plus IllegalArgumentException and
		/// SecurityException, whereas createFont declares only TSRuntimeException.
		/// </summary>
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.IllegalArgumentException",
			"java.lang.InstantiationException",
			"java.lang.IllegalAccessException",
			"java.lang.reflect.InvocationTargetException",
			"java.lang.ClassNotFoundException",
			"java.lang.SecurityException",
			"java.lang.NoSuchMethodException"
		})]
		global::com.soldetro.drawing.awt.TSFontInterface newFont(string str, int i1, int i2);

		[global::IKVM.Attributes.Throws(new string[] { "com.soldetro.util.TSRuntimeException" })]
		global::com.soldetro.drawing.awt.TSFontInterface createFont(string str, int i1, int i2);
	}
}
