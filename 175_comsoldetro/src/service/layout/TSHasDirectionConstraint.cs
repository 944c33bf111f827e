/*
 * Lets an object expose a readable and settable integer direction.
 */
namespace com.soldetro.service.layout
{
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSHasDirectionConstraint
	{
		int getDirection();

		void setDirection(int i);
	}
}
