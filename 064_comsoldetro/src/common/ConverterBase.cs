/*
 * Supplies default-locale convenience overloads of Format for the message formatter interface. The
 * one- and two-argument calls fetch Locale.getDefault() and forward to the locale-taking abstract
 * overloads, which subclasses must implement.
 */
using System;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.soldetro.common

{
	[Implements(new string[] { "com.soldetro.common.IMessageFormatter" }), SourceFile(null)]
	public abstract class ConverterBase : java.lang.Object, IMessageFormatter
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), Throws(new string[] { "com.soldetro.common.ConversionException" })]
		public virtual object Format(object obj) {
		    // The default locale is read on every call, so changing it between calls changes which
		    // locale the subclass sees.
		    return Format(obj, java.util.Locale.getDefault());
		}

		[HideFromReflection]
		public abstract object Format(object obj1, object obj2, Locale locale);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), Throws(new string[] { "com.soldetro.common.ConversionException" })]
		public virtual object Format(object obj1, object obj2) {
		    return Format(obj1, obj2, java.util.Locale.getDefault());
		}

		[HideFromReflection]
		public abstract object Format(object obj, Locale locale);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ConverterBase()
		{
		}
	}
}
