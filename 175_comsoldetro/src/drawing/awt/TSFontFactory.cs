using System.Runtime.CompilerServices;
using System;

namespace com.soldetro.drawing.awt
{
	using Class = java.lang.Class;



	/// <summary>
	/// TSFontFactory implements the <code>TSFontFactoryInterface</code>
	/// interface. <code>TSFontFactory</code> objects are used to create
	/// instances of the <code>TSFontInterface</code>.  Only the class
	/// with the name <code>com.soldetro.drawing.awt.TSFontFactory</code>
	/// can create an instance of <code>TSFontFactory</code>.
	/// </summary>
	/// <seealso cref= TSFontFactoryInterface </seealso>
	/// <seealso cref= TSFontInterface </seealso>
	public class TSFontFactory : java.lang.Object, TSFontFactoryInterface
	{

	/// <summary>
	/// One shared instance is created eagerly; getInstance always returns this same object.
	/// </summary>
	protected internal static TSFontFactoryInterface fontFactoryInstance = new TSFontFactory();


	  /// <summary>
	  /// This constructor is used to disallow object creation.
	  /// </summary>
	  protected internal TSFontFactory()
	  {
	  }

	  /// <summary>
	  /// Returns the name of the class that can support instances
	  /// of this interface.
	  /// </summary>
	  /// <returns> The name of the class. </returns>
	  protected internal virtual string getFontClassName()
	  {
			// The font class is located by name at run time. A subclass can override this to
			// supply a different implementation.
			return "com.soldetro.graphicaldrawing.awt.TSFont";
	  }

	  /// <summary>
	  /// Constructs TSFont from String.
	  /// </summary>
	  /// <param name="str">     Font's name. </param>
	  /// <param name="i1">    First integer value that defines weight of the font. </param>
	  /// <param name="i2">    Second integer value that defines weight of the font. </param>
	  public virtual TSFontInterface newFont(string str, int i1, int i2)
	  {
		// forName fails if the named class cannot be loaded. createFont wraps that failure.
		Class c = Class.forName(getFontClassName());

		Class[] apclass = new Class[3];
		object[] aobj = new object[3];

		// The signature must match a public (String, int, int) constructor exactly. Primitive int
		// types are used, not Integer.
		apclass[0] = ikvm.runtime.Util.getClassFromTypeHandle(typeof(string).TypeHandle);
		apclass[1] = java.lang.Integer.TYPE;
		apclass[2] = java.lang.Integer.TYPE;

		java.lang.reflect.Constructor constructor = c.getConstructor(apclass);

		aobj[0] = str;
		// Reflection takes boxed arguments; the constructor unboxes them to int.
		aobj[1] = java.lang.Integer.valueOf(i1);
		aobj[2] = java.lang.Integer.valueOf(i2);

		return (TSFontInterface) constructor.newInstance(aobj);
	  }

	public static TSFontFactoryInterface getInstance()
	{
			return fontFactoryInstance;
	}

	  /// <summary>
	  /// Creates a font with particular properties.
	  /// </summary>
	  /// <param name="s">   A <code>String</code> that represents this font's name. </param>
	  /// <param name="i1">  The weight of a font. </param>
	  /// <param name="i2">  The width of a font. </param>
	  /// <returns> The created <code>TSFontInterface</code>. </returns>
	  /// <exception cref="com.soldetro.util.TSRuntimeException"> </exception>
	  public virtual TSFontInterface createFont(string s, int i1, int i2)
	  {
		try
		{
		  return newFont(s, i1, i2);
		}
		catch (Exception exception)
		{
		  // Any reflection failure is rethrown as TSRuntimeException carrying the localized
		  // message, and the cause is kept as its original exception.
		  com.soldetro.util.TSRuntimeException tSRuntimeException = new com.soldetro.util.TSRuntimeException(java.lang.Throwable.instancehelper_getLocalizedMessage(exception));

		  tSRuntimeException.setOriginalException((java.lang.Exception) exception);

		  throw tSRuntimeException;
		}
	  }
	}

}
