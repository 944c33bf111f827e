/*
 * Contract for a rule that has an orientation and accepts or rejects a spacing model with an
 * orientation.
 */
namespace com.soldetro.common
{
	public abstract class OrientationRule : java.lang.Object
	{
		public abstract bool Accepts(SpacingModel model, Orientation orientation);

		public abstract Orientation GetOrientation();

		public OrientationRule()
		{
		}
	}
}
