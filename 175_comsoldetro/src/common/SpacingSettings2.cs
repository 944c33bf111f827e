/*
 * Holds one integer spacing value, which starts at 3 until SetSpacing replaces it and is read back
 * through the internal GetSpacing2.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFileAttribute(null)]
	public class SpacingSettings2 : global::com.soldetro.common.LayoutSpecification
	{
		private int spacing;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SpacingSettings2()
			: base()
		{
			this.spacing = 3;
			global::System.GC.KeepAlive(this);
		}

		public virtual void SetSpacing(int spacing)
		{
			this.spacing = spacing;
		}

		internal virtual int GetSpacing2()
		{
			return this.spacing;
		}
	}
}
