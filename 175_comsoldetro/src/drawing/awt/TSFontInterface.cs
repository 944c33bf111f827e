/*
 * A serializable font contract exposing face name, style bits and size. It also has two scaledFont
 * overloads that return a font, and a query for the size needed to fit a given text.
 */
using System;

namespace com.soldetro.drawing.awt
{

	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "java.io.Serializable" })]
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSFontInterface : global::java.io.Serializable.__Interface
	{
		string getFaceName();

		int getFaceStyleBits();

		int getFontSize();

		global::com.soldetro.drawing.awt.TSFontInterface scaledFont(double d);

		global::com.soldetro.drawing.awt.TSFontInterface scaledFont(double d, string str, int i);

		global::com.soldetro.drawing.geometry.TSConstSize getSizeToFitText(string str);
	}
}
