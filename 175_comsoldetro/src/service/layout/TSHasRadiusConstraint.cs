/*
 * Lets an object expose a readable and settable double radius.
 */
namespace com.soldetro.service.layout
{
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSHasRadiusConstraint
	{
		double getRadius();

		void setRadius(double d);
	}
}
