/*
 * Lets an object expose a readable and settable integer alignment.
 */
namespace com.soldetro.service.layout
{
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSHasAlignmentConstraint
	{
		int getAlignment();

		void setAlignment(int i);
	}
}
