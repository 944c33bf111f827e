/*
 * Base for number converters. It builds locale-specific NumberFormat objects with grouping off and
 * caches a plain and a scientific one for the most recent locale. GetPlainFormat,
 * GetScientificFormat and ParseNumber all go through EnsureFormats, which rebuilds both whenever
 * the requested locale differs from the cached one. Format(obj, locale) is left abstract.
 */
using System;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.text;
using java.util;

namespace com.soldetro.common

{
	[SourceFile(null)]
	public abstract class NumberConverter : ConverterBase
	{
		private NumberFormat plainFormat;

		private NumberFormat scientificFormat;

		private Locale cachedLocale;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void DisableGrouping(NumberFormat nf)

		{
			nf.setGroupingUsed(false);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static NumberFormat CreateNumberFormat(Locale l)
		{
		    NumberFormat uRNumberFormat;
		    if (l != null)
		    {
		        uRNumberFormat = java.text.NumberFormat.getNumberInstance(l);
		    }
		    else
		    {
		        uRNumberFormat = java.text.NumberFormat.getNumberInstance();
		    }

		    DisableGrouping(uRNumberFormat);
		    return uRNumberFormat;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), Throws(new string[] { "com.soldetro.common.ConversionException" })]
		public override object Format(object obj1, object obj2, java.util.Locale l)

		{
		    string msg = "This converter is not customizable.";
		    throw new java.lang.UnsupportedOperationException(msg);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual NumberFormat GetPlainFormat(Locale l)

		{
		    this.EnsureFormats(l);
		    return plainFormat;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static NumberFormat GetDefaultFormat()

		{
		    return CreateNumberFormat(java.util.Locale.getDefault());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static DecimalFormat GetDefaultDecimalFormat()

		{
		    return CreateDecimalFormat(java.util.Locale.getDefault());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static DecimalFormat CreateDecimalFormat(Locale l)
		{
		    NumberFormat uRNumberFormat = CreateNumberFormat(l);
		    if (!(uRNumberFormat is DecimalFormat))
		    {
		        uRNumberFormat = new DecimalFormat();
		        DisableGrouping(uRNumberFormat);
		    }

		    return (DecimalFormat)uRNumberFormat;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal static NumberFormat ConfigureFractionDigits(NumberFormat nf)

		{
		    nf.setMinimumFractionDigits(1);
		    nf.setMaximumFractionDigits(31);
		    return nf;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal static double Truncate(Number n)
		{
		    double value = n.doubleValue();
		    if (value < 0)
		    {
		        return java.lang.StrictMath.ceil(value);
		    }

		    return java.lang.StrictMath.floor(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private NumberFormat GetScientificFormat(Locale l)
		{
		    this.EnsureFormats(l);
		    return scientificFormat;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void EnsureFormats(Locale l)
		{
		    if (l == null)
		    {
		        l = java.util.Locale.getDefault();
		    }

		    if (plainFormat == null || scientificFormat == null || !com.soldetro.util.TSUtils.equal((object)l, (object)cachedLocale))
		    {
		        plainFormat = CreateNumberFormat(l);
		        scientificFormat = CreateNumberFormat(l);
		        if (scientificFormat is DecimalFormat)
		        {
		            ((DecimalFormat)scientificFormat).applyPattern("##0.#####E0");
		        }

		        cachedLocale = l;
		    }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public NumberConverter()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), Throws(new string[] { "com.soldetro.common.ConversionException" })]
		protected internal virtual Number ParseNumber(string str, java.util.Locale l)

		{
		    ParsePosition parsePosition = new ParsePosition(0);
		    // Upper-casing with Locale.US turns a lower-case exponent "e" into the "E" the pattern
		    // expects, regardless of the default locale's casing rules.
		    string normalized = java.lang.String.instancehelper_toUpperCase(java.lang.String.instancehelper_trim(str), java.util.Locale.US);
		    // Drops a single leading '+' unless a '-' follows, so "+1.5e3" parses as 1.5E3 = 1500,
		    // while "+-5" is left as it is and fails.
		    if ((java.lang.String.instancehelper_length(normalized) > 1) && (java.lang.String.instancehelper_charAt(normalized, 0) == 43) && (java.lang.String.instancehelper_charAt(normalized, 1) != 45))
		    {
		        normalized = java.lang.String.instancehelper_substring(normalized, 1);
		    }

		    string message = new java.lang.StringBuilder().append("Input string ").append(str).append(" is not a number.").toString();
		    Number number;
		    try
		    {
		        number = GetScientificFormat(l).parse(normalized, parsePosition);
		    }
		    catch (System.Exception ex)
		    {
		        // Exceptions that map to java.lang.Exception become a ConversionException;
		        // anything else is rethrown unchanged.
		        if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
		        {
		            throw;
		        }

		        throw new ConversionException(message);
		    }

		    if (parsePosition.getIndex() != java.lang.String.instancehelper_length(normalized) || parsePosition.getErrorIndex() != -1)
		    {
		        throw new ConversionException(message);
		    }

		    return number;
		}
	}
}
