/*
 * Abstract GraphAlgorithmData layer whose default data name is empty; ComponentIndex overrides it.
 */
using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	public abstract class DescribedBase : GraphAlgorithmData
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DescribedBase() : base()
		{
		}

		protected internal override string GetDataName()
		{
			return "";
		}
	}
}
