/*
 * Abstract base that gives subclasses typed access to preference values and their defaults, backed
 * by one TSPreferenceData and one helper chosen by the subclass's description file. Reads go
 * through getPreferenceHelper, which asks TSPreferenceHelper.getHelper for the helper keyed by
 * getDescriptionFilePath on first use and keeps it. The one-argument getters pass the stored
 * preference data and a null object to the three-argument forms. Writes go straight to the
 * preference data, and the bool, int and double setOption overloads box their value into the
 * matching java.lang wrapper first.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util.option;
using java.lang;
using java.util;

namespace com.soldetro.util.preference
{
	public abstract class TSPreferenceTailor : Object
	{
		
		/// <summary>
		/// Set only by the public constructor; after the parameterless constructor it stays null,
		/// and getPreferenceData returns null unless a subclass overrides it.
		/// </summary>
		private TSPreferenceData preferenceData;
		
		/// <summary>
		/// Filled by the first getPreferenceHelper call, so getDescriptionFilePath is consulted
		/// only once per instance.
		/// </summary>
		private TSBaseOptionHelper preferenceHelper;
		
		
		/// <summary>
		/// Used as the key for TSPreferenceHelper.getHelper, so tailors returning the same path
		/// share one cached helper.
		/// </summary>
		protected internal abstract string getDescriptionFilePath();
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool getOptionAsBoolean(TSOptionData tsod, object obj, string str)
		{
			return getPreferenceHelper().getOptionAsBoolean(tsod, obj, str);
		}
		
		public virtual TSPreferenceData getPreferenceData()
		{
			return preferenceData;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual TSBaseOptionHelper getPreferenceHelper()
		{
			// First call looks up or creates the shared helper; later calls return the stored one.
			if (preferenceHelper == null)
			{
				preferenceHelper = TSPreferenceHelper.getHelper(getDescriptionFilePath());
			}
			return preferenceHelper;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void setOption(string str, object obj)
		{
			// Stores under a null object, the same object the one-argument getters pass when
			// reading.
			getPreferenceData().setOption(null, str, obj);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSPreferenceTailor(TSPreferenceData tspd)
		{
			// A null argument is rejected here, so after this constructor getPreferenceData never
			// returns null unless overridden.
			if (tspd == null)
			{
				string text = "The preference data is null.";
				throw new IllegalArgumentException(text);
			}
			preferenceData = tspd;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal TSPreferenceTailor()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual object getDefaultValue(string str)
		{
			return getPreferenceHelper().getDefaultValue(str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool getDefaultValueAsBoolean(string str)
		{
			return getPreferenceHelper().getDefaultValueAsBoolean(str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual double getDefaultValueAsDouble(string str)
		{
			return getPreferenceHelper().getDefaultValueAsDouble(str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual int getDefaultValueAsInteger(string str)
		{
			return getPreferenceHelper().getDefaultValueAsInteger(str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual string getDefaultValueAsString(string str)
		{
			return getPreferenceHelper().getDefaultValueAsString(str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual TSOptionItemDescription getDescription(string str)
		{
			return getPreferenceHelper().getDescription(str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual object getOption(TSOptionData tsod, object obj, string str)
		{
			return getPreferenceHelper().getOption(tsod, obj, str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual object getOption(string str)
		{
			// Reads from this tailor's own preference data; the three-argument overload lets a
			// caller read from other data or another object.
			return getPreferenceHelper().getOption(getPreferenceData(), null, str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool getOptionAsBoolean(string str)
		{
			// Goes through the virtual three-argument overload instead of the helper directly, so
			// an override of that overload also applies here; the other one-argument getters call
			// the helper directly.
			return getOptionAsBoolean(getPreferenceData(), null, str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual double getOptionAsDouble(TSOptionData tsod, object obj, string str)
		{
			return getPreferenceHelper().getOptionAsDouble(tsod, obj, str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual double getOptionAsDouble(string str)
		{
			return getPreferenceHelper().getOptionAsDouble(getPreferenceData(), null, str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual int getOptionAsInteger(TSOptionData tsod, object obj, string str)
		{
			return getPreferenceHelper().getOptionAsInteger(tsod, obj, str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual int getOptionAsInteger(string str)
		{
			return getPreferenceHelper().getOptionAsInteger(getPreferenceData(), null, str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual string getOptionAsString(TSOptionData tsod, object obj, string str)
		{
			return getPreferenceHelper().getOptionAsString(tsod, obj, str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual string getOptionAsString(string str)
		{
			return getPreferenceHelper().getOptionAsString(getPreferenceData(), null, str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void setOption(object obj1, string str, object obj2)
		{
			getPreferenceData().setOption(obj1, str, obj2);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void setOption(object obj, Map m)
		{
			// Passes the whole map to the preference data for the given object in one call.
			getPreferenceData().setOption(obj, m);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void setOption(string str, bool b)
		{
			// true gives 1, and 1 != 0 gives true again, so the stored Boolean equals the
			// argument.
			int num = b ? 1 : 0;
            // The object cast selects setOption(string, object) rather than this overload, which
            // would call itself.
            setOption(str, (object)new java.lang.Boolean(num != 0));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void setOption(string str, int i)
		{
			// Boxes the int as a java.lang Integer so the preference data receives an object.
			setOption(str, (object)new Integer(i));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void setOption(string str, double d)
		{
			setOption(str, (object)new java.lang.Double(d));
		}
	}
}
