/*
 * Lets an object expose a readable and settable double Y value.
 */
namespace com.soldetro.service.layout
{
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSHasYConstraint
	{
		double getY();

		void setY(double d);
	}
}
