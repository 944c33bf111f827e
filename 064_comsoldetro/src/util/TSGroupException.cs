/*
 * A runtime exception that wraps one original exception and can collect more in a list. The list
 * is created only when the first extra exception is added. addGroupException flattens another
 * group by appending its original exception and then its extra ones, so nested groups end up as
 * one flat list.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.util
{

	[Serializable]
	public class TSGroupException : TSRuntimeException
	{

		protected internal java.util.List additionalExceptions;
		private const long serialVersionUID = 7014406842173838127L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSGroupException(Exception t) : base(t)
		{
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addAdditionalException(Exception t)
		{
			if (additionalExceptions == null)
			{
				additionalExceptions = new TSDList();
			}
			// There is no check for null or duplicates, so the same exception can be listed twice.
			additionalExceptions.add(t);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addGroupException(TSGroupException tsge)
		{
			if (additionalExceptions == null)
			{
				additionalExceptions = new TSDList();
			}
			additionalExceptions.add(tsge.getOriginalException());
			if (tsge.hasAdditionalExceptions())
			{
				additionalExceptions.addAll(tsge.getAdditionalExceptions());
			}
		}

		/// <summary>
		/// Returns null until something has been added. It returns the list itself, so changes made
		/// by callers show up in this exception.
		/// </summary>
		public virtual java.util.List getAdditionalExceptions()
		{
			return additionalExceptions;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasAdditionalExceptions()
		{
			return additionalExceptions == null || additionalExceptions.isEmpty() ? false : true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSGroupException()
		{
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSGroupException(string str) : base(str)
		{
        }

		protected TSGroupException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

	}

}
