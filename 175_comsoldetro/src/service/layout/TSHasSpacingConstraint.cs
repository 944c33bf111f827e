/*
 * Lets an object expose a readable and settable double spacing.
 */
namespace com.soldetro.service.layout
{
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSHasSpacingConstraint
	{
		double getSpacing();

		void setSpacing(double d);
	}
}
