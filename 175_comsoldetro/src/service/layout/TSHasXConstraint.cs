/*
 * Lets an object expose a readable and settable double X value.
 */
namespace com.soldetro.service.layout
{
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSHasXConstraint
	{
		double getX();

		void setX(double d);
	}
}
