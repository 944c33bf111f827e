/*
 * Abstract converter whose locale-taking Format overloads ignore the locale and forward to the
 * one- and two-argument abstract overloads, so a subclass implements only those two.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public abstract class ConverterBase2 : java.lang.Object, IMessageFormatter
	{
		public abstract object Format(object obj);

		public abstract object Format(object obj1, object obj2);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConverterBase2()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object Format(object obj, java.util.Locale locale)
		{
			return this.Format(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object Format(object obj1, object obj2, java.util.Locale locale)
		{
			return this.Format(obj1, obj2);
		}
	}
}
