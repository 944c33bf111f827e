/*
 * Wraps a service input data object and an option helper, and reads and writes layout options
 * through them. The constructor stamps the input with the service name and chooses the helper.
 * Each getOptionAs call passes the input data to the helper, while getValue and
 * setValidEnumeration work on the input data directly. Enumeration values are checked against the
 * helper's option description, and a value missing from it is replaced by the helper's default.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.util.option;
using IKVM.Attributes;

namespace com.soldetro.service.layout
{
	[SourceFile(null)]
	public class TSBaseLayoutInputTailor : java.lang.Object
	{
		private TSServiceInputData inputData;

		private TSBaseOptionHelper optionHelper;

		public TSServiceInputData getInputData()
		{
			return inputData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal TSBaseLayoutInputTailor(TSServiceInputData tssid, TSBaseOptionHelper tsboh)
		{
			inputData = tssid;
			// A null input skips the service-name stamp and is kept as is.
			if (inputData != null)
			{
				inputData.setServiceName(SynoFenServiceName.TYPE);
			}
			TSBaseLayoutInputTailor tSBaseLayoutInputTailor2 = this;
			// A null helper is replaced by a new SynoFenServiceHelper. If the chosen object is not
			// a TSBaseOptionHelper, IncompatibleClassChangeError is thrown.
			object obj = ((tsboh == null) ? new SynoFenServiceHelper() : tsboh);
			TSBaseOptionHelper tSBaseOptionHelper = obj as TSBaseOptionHelper;
			if (!(obj is TSBaseOptionHelper) && obj != null)
			{
				throw new java.lang.IncompatibleClassChangeError();
			}
			tSBaseLayoutInputTailor2.optionHelper = tSBaseOptionHelper;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual int getOptionAsInteger(object obj, string str)
		{
			return optionHelper.getOptionAsInteger(inputData, obj, str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual int getValidEnumeration(int i, string str)
		{
			TSOptionItemDescription description = optionHelper.getDescription(str);
			// For example, if i is 7 and no value in the enums table equals 7, the option's
			// default integer is returned instead of 7.
			if (!description.getEnumsTable().containsValue(new java.lang.Integer(i)))
			{
				i = optionHelper.getDefaultValueAsInteger(str);
			}
			return i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSBaseLayoutInputTailor(TSServiceInputData tssid)
			: this(tssid, new SynoFenServiceHelper())
		{
		}

		protected internal TSBaseOptionHelper getLayoutHelper()
		{
			return optionHelper;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool getOptionAsBoolean(object obj, string str)
		{
			return optionHelper.getOptionAsBoolean(inputData, obj, str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual double getOptionAsDouble(object obj, string str)
		{
			return optionHelper.getOptionAsDouble(inputData, obj, str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual string getOptionAsString(object obj, string str)
		{
			return optionHelper.getOptionAsString(inputData, obj, str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual object getValue(object obj, string str)
		{
			return inputData.getValue(obj, str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual int getValidEnumeration(object obj, string str)
		{
			int optionAsInteger = getOptionAsInteger(obj, str);
			TSOptionItemDescription description = optionHelper.getDescription(str);
			// Unlike the int overload, this one returns the stored value unchanged when the option
			// has no description.
			if (description != null && !description.getEnumsTable().containsValue(new java.lang.Integer(optionAsInteger)))
			{
				return optionHelper.getDefaultValueAsInteger(str);
			}
			return optionAsInteger;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void setValidEnumeration(object obj, string str, int i)
		{
			// The value is checked before it is stored, so a value that is not in the table is
			// saved as the default.
			inputData.setOption(obj, str, getValidEnumeration(i, str));
		}
	}
}
