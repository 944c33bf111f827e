/*
 * Resolves option values from a caller-supplied TSOptionData. A stored value wins, otherwise the
 * description's default is used, and a required option with neither raises the not-specified
 * error. Subclasses supply the description lookup and both throw methods. The typed getters add a
 * type check on top of getOption or getDefaultValue and return false, 0 or null when the resolved
 * value is null.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.util.option
{

	[Implements(new string[] { "com.soldetro.util.option.TSBaseOptionHelper" })]
	[SourceFile(null)]
	public abstract class TSOptionHelper : java.lang.Object, TSBaseOptionHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getDefaultValue(string name)
		{
			// The cast needs getDescription to return a TSConstrainedOptionItemDescription or
			// null; any other description type raises InvalidCastException.
			TSConstrainedOptionItemDescription description = (TSConstrainedOptionItemDescription)this.getDescription(name);
			if (description == null)
			{
				// throwNotSpecifiedException must not return, because the next line dereferences
				// description.
				this.throwNotSpecifiedException(name);
			}
			return description.getDefault();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getOption(TSOptionData optionData, object context, string name)
		{
			// Lookup order is stored value, then default. For example, with no stored value, a
			// null default and minArity 1, the call raises the not-specified error; with minArity
			// 0 it returns null.
			object value = optionData.getValue(context, name);
			if (value == null)
			{
				TSConstrainedOptionItemDescription description = (TSConstrainedOptionItemDescription)this.getDescription(name);
				if (description == null)
				{
					this.throwNotSpecifiedException(name);
				}
				value = description.getDefault();
				if (value == null && description.getMinArity() > 0)
				{
					this.throwNotSpecifiedException(name);
				}
			}
			return value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSOptionHelper()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getOptionAsBoolean(TSOptionData optionData, object context, string name)
		{
			object value = this.getOption(optionData, context, name);
			if (value != null)
			{
				if (!(value is java.lang.Boolean))
				{
					this.throwWrongTypeException(name);
				}
				return ((java.lang.Boolean)value).booleanValue();
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getOptionAsDouble(TSOptionData optionData, object context, string name)
		{
			object value = this.getOption(optionData, context, name);
			if (value != null)
			{
				// Integer values are accepted and widened, so a stored 3 yields 3.0; any other
				// type is a wrong-type error.
				if (value is java.lang.Double)
				{
					return ((java.lang.Double)value).doubleValue();
				}
				if (value is java.lang.Integer)
				{
					return ((java.lang.Integer)value).doubleValue();
				}
				this.throwWrongTypeException(name);
			}
			// Returned for a null value; the float literal converts to 0.0.
			return 0f;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getOptionAsInteger(TSOptionData optionData, object context, string name)
		{
			object value = this.getOption(optionData, context, name);
			if (value != null)
			{
				if (!(value is java.lang.Integer))
				{
					this.throwWrongTypeException(name);
				}
				return ((java.lang.Integer)value).intValue();
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getOptionAsString(TSOptionData optionData, object context, string name)
		{
			object value = this.getOption(optionData, context, name);
			if (value != null)
			{
				// Any non-null value is accepted and rendered with toString, so no wrong-type
				// error can arise here.
				return java.lang.Object.instancehelper_toString(value);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getDefaultValueAsBoolean(string name)
		{
			object value = this.getDefaultValue(name);
			if (value != null)
			{
				if (!(value is java.lang.Boolean))
				{
					this.throwWrongTypeException(name);
				}
				return ((java.lang.Boolean)value).booleanValue();
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getDefaultValueAsDouble(string name)
		{
			object value = this.getDefaultValue(name);
			if (value != null)
			{
				// Unlike getOptionAsDouble, this getter does not widen an Integer default and
				// treats it as a wrong type.
				if (!(value is java.lang.Double))
				{
					this.throwWrongTypeException(name);
				}
				return ((java.lang.Double)value).doubleValue();
			}
			return 0f;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getDefaultValueAsInteger(string name)
		{
			object value = this.getDefaultValue(name);
			if (value != null)
			{
				if (!(value is java.lang.Integer))
				{
					this.throwWrongTypeException(name);
				}
				return ((java.lang.Integer)value).intValue();
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDefaultValueAsString(string name)
		{
			object value = this.getDefaultValue(name);
			return value == null ? null : java.lang.Object.instancehelper_toString(value);
		}

		public abstract TSOptionItemDescription getDescription(string name);

		public abstract void throwNotSpecifiedException(string name);

		public abstract void throwWrongTypeException(string name);

		// Supplies the code that TSServiceHelper puts on not-specified exceptions. It is 0 here,
		// the value of ALL_CORRECT, unless a subclass overrides it.
		protected internal virtual int getNotSpecifiedErrorCode(string name)
		{
			return 0;
		}
	}

}
