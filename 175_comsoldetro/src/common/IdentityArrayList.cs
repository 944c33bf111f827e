/*
 * Array list whose equality is reference identity, so two instances holding the same elements are
 * never equal. Its hash code comes from a private object made per instance rather than from the
 * contents, so it stays the same as elements change.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common{

[System.Serializable]
public class IdentityArrayList : com.soldetro.util.TSArrayList
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public IdentityArrayList() : base()
	{
		this.identity = new java.lang.Object();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IdentityArrayList(java.util.Collection collection) : base(collection)
	{
		this.identity = new java.lang.Object();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IdentityArrayList(int i) : base(i)
	{
		this.identity = new java.lang.Object();
	}

	public override bool equals(object obj)
	{
		return obj == (object)this;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override int hashCode()
	{
		return ((java.lang.Object)this.identity).hashCode();
	}

	/// <summary>
	/// Set in every constructor; only its hash code is used.
	/// </summary>
	private object identity;
	private const long serialVersionUID = 1L;
}
}
