/*
 * Converts text to java.util.Date and back. Without a pattern, text is parsed by trying every
 * DateFormat style combination and picking the last date in sort order, and dates are formatted
 * with a MEDIUM date-time format. With a pattern, one SimpleDateFormat does both directions. Both
 * formatters are cached per instance together with the locale they were built for, and are rebuilt
 * only when the locale changes. The static helpers go through ConverterRegistry and turn a
 * ConversionException into null.
 */
using com.soldetro.util;

namespace com.soldetro.common
{
	public class StringToDateConverter : ConverterBase
	{
		/// <summary>
		/// Built for one locale; the pattern is applied again on every call.
		/// </summary>
		private java.text.SimpleDateFormat patternFormat;

		private java.util.Locale patternLocale;

		private java.text.DateFormat dateTimeFormat;

		private java.util.Locale dateTimeLocale;

		private java.util.Date ParseDate(string text, java.util.Locale locale)
		{
			if (locale == null)
			{
				throw new java.lang.IllegalArgumentException("Null locale not allowed!");
			}
			text = java.lang.String.instancehelper_trim(text);
			java.util.LinkedList dates = new java.util.LinkedList();
			// Four styles give 4 date-only attempts plus 16 date-time attempts, 20 in all.
			int[] styles = new int[] { java.text.DateFormat.FULL, java.text.DateFormat.LONG, java.text.DateFormat.MEDIUM, java.text.DateFormat.SHORT };
			for (int dateStyle = 0; dateStyle < styles.Length; dateStyle++)
			{
				try
				{
					java.util.Date date = java.text.DateFormat.getDateInstance(styles[dateStyle], java.util.Locale.getDefault() == null ? locale : locale).parse(text);
					if (date != null)
					{
						((java.util.List)dates).add(date);
					}
				}
				catch (java.text.ParseException)
				{
				}
				// Parse failures are ignored; every successful parse is kept, duplicates included.
				for (int timeStyle = 0; timeStyle < styles.Length; timeStyle++)
				{
					try
					{
						java.util.Date dateTime = java.text.DateFormat.getDateTimeInstance(styles[dateStyle], styles[timeStyle], locale).parse(text);
						if (dateTime != null)
						{
							((java.util.List)dates).add(dateTime);
						}
					}
					catch (java.text.ParseException)
					{
					}
				}
			}
			// Only when all 20 attempts fail is an error thrown, quoting the trimmed text.
			if (((java.util.List)dates).isEmpty())
			{
				throw new InvalidInputTypeException(new java.lang.StringBuilder().append("Invalid date specified: ").append(text).toString(), ikvm.@internal.ClassLiteral<java.util.Date>.Value);
			}
			if (((java.util.List)dates).size() == 1)
			{
				return (java.util.Date)((java.util.List)dates).get(0);
			}
			// When several parses succeed, the list is sorted and its last entry is returned.
			TSSort.sort(dates);
			return (java.util.Date)((java.util.List)dates).get(((java.util.List)dates).size() - 1);
		}

		private java.text.DateFormat GetDateTimeFormat(java.util.Locale locale)
		{
			if (locale == null)
			{
				throw new java.lang.IllegalArgumentException("Null locale not allowed!");
			}
			// Rebuilt only if no formatter exists yet or the locale differs by TSUtils.equal.
			if (dateTimeFormat == null || !TSUtils.equal(locale, dateTimeLocale))
			{
				dateTimeFormat = java.text.DateFormat.getDateTimeInstance(java.text.DateFormat.MEDIUM, java.text.DateFormat.MEDIUM, locale);
				dateTimeLocale = locale;
			}
			return dateTimeFormat;
		}

		private java.text.SimpleDateFormat GetPatternFormat(string pattern, java.util.Locale locale)
		{
			if (locale == null)
			{
				throw new java.lang.IllegalArgumentException("Null locale not allowed!");
			}
			// A locale change builds a new formatter; otherwise the cached one just takes the new
			// pattern.
			if (patternFormat == null || !TSUtils.equal(locale, patternLocale))
			{
				patternFormat = new java.text.SimpleDateFormat(pattern, locale);
				patternLocale = locale;
			}
			else
			{
				patternFormat.applyPattern(pattern);
			}
			return patternFormat;
		}

		public StringToDateConverter()
		{
		}

		public override object Format(object obj, java.util.Locale locale)
		{
			object result = null;
			// A null input returns null with no exception.
			if (obj != null)
			{
				java.lang.Class type = java.lang.Object.instancehelper_getClass(obj);
				// Defaulting here means the private helpers never receive a null locale from this
				// path.
				if (locale == null)
				{
					locale = java.util.Locale.getDefault();
				}
				// The class must match exactly, so subclasses such as java.sql.Date fall through
				// to the exception.
				if (type == ikvm.@internal.ClassLiteral<java.lang.String>.Value)
				{
					result = ParseDate(java.lang.String.instancehelper_trim((string)obj), locale);
				}
				else if (type == ikvm.@internal.ClassLiteral<java.util.Date>.Value)
				{
					result = GetDateTimeFormat(locale).format((java.util.Date)obj);
				}
				else
				{
					throw new InvalidInputTypeException("Conversion is not defined for input class: ", type);
				}
			}
			return result;
		}

		public override object Format(object obj, object pattern, java.util.Locale locale)
		{
			object result = null;
			if (obj != null)
			{
				java.lang.Class type = java.lang.Object.instancehelper_getClass(obj);
				if (locale == null)
				{
					locale = java.util.Locale.getDefault();
				}
				if (type == ikvm.@internal.ClassLiteral<java.lang.String>.Value)
				{
					try
					{
						// A ParseException means the text does not fit the pattern; an
						// IllegalArgumentException means the pattern itself is bad. Both become
						// ConversionException.
						result = ((java.text.DateFormat)GetPatternFormat((string)pattern, locale)).parse(java.lang.String.instancehelper_trim((string)obj));
					}
					catch (java.text.ParseException)
					{
						throw new ConversionException(new java.lang.StringBuilder().append("Input string ").append(obj).append(" is not a valid date for format ").append(pattern).toString());
					}
					catch (java.lang.IllegalArgumentException ex)
					{
						throw new ConversionException(new java.lang.StringBuilder().append("Invalid date conversion pattern: ").append(pattern).append("\n").append(ex.getMessage()).toString());
					}
				}
				else if (type == ikvm.@internal.ClassLiteral<java.util.Date>.Value)
				{
					try
					{
						result = ((java.text.DateFormat)GetPatternFormat((string)pattern, locale)).format((java.util.Date)obj);
					}
					catch (java.lang.IllegalArgumentException ex)
					{
						throw new ConversionException(new java.lang.StringBuilder().append("Invalid date conversion pattern: ").append(pattern).append("\n").append(ex.getMessage()).toString());
					}
				}
				else
				{
					throw new InvalidInputTypeException("Conversion is not defined for input class: ", type);
				}
			}
			return result;
		}

		public static string DateToString(java.util.Date date)
		{
			try
			{
				// Any ConversionException from the registry yields null rather than propagating.
				return java.lang.Object.instancehelper_toString(ConverterRegistry.Convert(date, ikvm.@internal.ClassLiteral<java.lang.String>.Value));
			}
			catch (ConversionException)
			{
				return null;
			}
		}

		public static java.util.Date StringToDate(string text)
		{
			try
			{
				return (java.util.Date)ConverterRegistry.Convert(text, ikvm.@internal.ClassLiteral<java.util.Date>.Value);
			}
			catch (ConversionException)
			{
				return null;
			}
		}
	}
}
