/*
 * Lets an object expose a readable and settable double distance.
 */
namespace com.soldetro.service.layout
{
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSHasDistanceConstraint
	{
		double getDistance();

		void setDistance(double d);
	}
}
