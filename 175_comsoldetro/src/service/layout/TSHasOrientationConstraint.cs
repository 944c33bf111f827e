/*
 * Lets an object expose a readable and settable integer orientation.
 */
namespace com.soldetro.service.layout
{
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSHasOrientationConstraint
	{
		int getOrientation();

		void setOrientation(int i);
	}
}
