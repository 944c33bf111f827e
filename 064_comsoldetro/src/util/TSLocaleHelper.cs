/*
 * Builds a lazily computed, sorted list of the available Java locales and a map from each locale's
 * US-English display name back to the locale. It also converts locales to and from
 * language_country strings. getAvailableLocales and getLocaleByDisplayName run
 * computeAvailableLocales on first use under a lock on the type, then share the same cached list
 * and map.
 */
using System;
namespace com.soldetro.util
{
	using Locale = java.util.Locale;
	
	internal sealed class LocaleNameComparer : System.Object, java.util.Comparator
	{
		internal LocaleNameComparer()
		{
		}
		
		/// <summary>
		/// Orders locales by US-English display name using ordinal, case-sensitive comparison; both
		/// arguments must be Locale instances.
		/// </summary>
		public int compare(Object a, Object b)
		{
			Locale l1 = (Locale) a;
			Locale l2 = (Locale) b;
			return String.CompareOrdinal(l1.getDisplayName(Locale.US), l2.getDisplayName(Locale.US));
		}
		
		bool java.util.Comparator.equals(Object a)
		{
			return base.Equals(a);
		}
	}
	
	public class TSLocaleHelper:Object
	{
		private static void  computeAvailableLocales()
		{
			Locale[] localeArray = Locale.getAvailableLocales();
			// First pass: for each ISO3 language, count how many available locales carry a
			// non-empty country.
			java.util.HashMap languageCountryCount = new java.util.HashMap();
			
			Locale[] localeArrayCopy = localeArray;
			int len = localeArrayCopy.Length;
			for (int i = 0; i < len; i++)
			{
				Locale l = localeArrayCopy[i];

				String c = l.getISO3Country();
				if (c != null && !c.Equals(""))
				{
					String lang = l.getISO3Language();
					
					java.lang.Integer count = (java.lang.Integer) languageCountryCount.get(lang);
					if (count == null)
						count = java.lang.Integer.valueOf(1);
					else
					{
						count = java.lang.Integer.valueOf(count.intValue() + 1);
					}
					languageCountryCount.put(lang, count);
				}
			}
			availableLocales = new java.util.LinkedList();
			localeHash = new java.util.HashMap();
			
			localeArrayCopy = localeArray;
			len = localeArrayCopy.Length;
			for (int i = 0; i < len; i++)
			{
				Locale l = localeArrayCopy[i];

				String lang = l.getISO3Language();
				String c = l.getISO3Country();

				java.lang.Integer countValue = (java.lang.Integer) languageCountryCount.get(lang);
				int count = countValue == null ? 0 : countValue.intValue();
				// Keeps country-specific locales when their language has at least two of them, and
				// otherwise keeps only the bare language locale. A language with two country
				// variants therefore lists both variants and not itself.
				if (count >= 2 && c != null && !TSUtils.equal(c, ""))
				{
					addAvailableLocale(l);
				}
				else if (count < 2)
				{
					if (c == null || TSUtils.equal(c, ""))
					{
						addAvailableLocale(l);
					}
				}
			}
			
			TSSort.sort(availableLocales, new LocaleNameComparer());
		}
		
		private static void  addAvailableLocale(Locale l)
		{
			availableLocales.add(l);
			// Locales with the same display name overwrite each other, so the map keeps the last
			// one added.
			localeHash.put(getLocaleDisplayName(l), l);
		}
		
		public static String getLocaleDisplayName(Locale l)
		{
			// A null locale gets SYSTEM_LOCALE_DISPLAY_NAME instead of a locale name.
			String pickOne = SYSTEM_LOCALE_DISPLAY_NAME;
			if (l != null)
			{
				pickOne = l.getDisplayName(Locale.US);
			}
			return pickOne;
		}
		
		public static java.util.List getAvailableLocales()
		{
			lock (typeof(TSLocaleHelper))
			{
				if (availableLocales == null)
					computeAvailableLocales();
				// Returns the cached list itself, so every caller shares one object.
				return availableLocales;
			}
		}
		
		public static Locale getLocaleByDisplayName(String str)
		{
			lock (typeof(TSLocaleHelper))
			{
				if (localeHash == null)
					computeAvailableLocales();
				return (Locale) localeHash.get(str);
			}
		}
		
		public static String getLocaleXMLString(Locale l)
		{
			String str = null;;
			if (l != null)
			{
				// Joins language and country codes, so English in the US gives "en_US" and a
				// locale without a country gives "en"; variants are dropped and null yields null.
				str = l.getLanguage();
				String c = l.getCountry();
				if (c != null && !c.Equals(""))
				{
					str = str + "_" + c;
				}
			}
			return str;
		}
		
		public static Locale getLocaleByXMLString(String str)
		{
			Locale l = null;
			if (str != null)
			{
				// One part gives a language-only locale; otherwise the first two parts become
				// language and country and any further parts are ignored, so getLocaleXMLString
				// output round-trips.
				String[] strs = str.Split('_');
				if (strs.Length == 1)
				{
					l = new Locale(strs[0]);
				}
				else
					l = new Locale(strs[0], strs[1]);
			}
			return l;
		}
		
		private static java.util.List availableLocales;
		private static java.util.Map localeHash;
		public const String SYSTEM_LOCALE_DISPLAY_NAME = "Same As Application";
	}
}
