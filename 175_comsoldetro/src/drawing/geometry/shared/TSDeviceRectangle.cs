/*
 * A serializable rectangle contract with getters for position, size, center and extents, and
 * setters for each position and size value. Two setBounds overloads take either four doubles or
 * another rectangle, and equalGeometry compares with another rectangle.
 */
using System;

namespace com.soldetro.drawing.geometry.shared
{

	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "java.io.Serializable" })]
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSDeviceRectangle : global::java.io.Serializable.__Interface
	{
		double getHeight();

		double getWidth();

		double getX();

		double getY();

		double getCenterX();

		double getCenterY();

		void setBounds(double d1, double d2, double d3, double d4);

		void setBounds(global::com.soldetro.drawing.geometry.shared.TSDeviceRectangle tsdr);

		void setHeight(double d);

		void setWidth(double d);

		double getMaxX();

		double getMaxY();

		double getMinX();

		double getMinY();

		void setX(double d);

		void setY(double d);

		bool equalGeometry(global::com.soldetro.drawing.geometry.shared.TSDeviceRectangle tsdr);
	}
}
