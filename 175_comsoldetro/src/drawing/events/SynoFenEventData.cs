/*
 * Holds one layout event's payload: the service input and output data, which go to
 * TSSingleEventData, plus a layout operation command and an error code stored here. The
 * constructors chain, so any omitted argument defaults to a null command or an error code of 0.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.service;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace com.soldetro.drawing.events
{
	[SourceFile(null)]
	[Serializable]
	public class SynoFenEventData : com.soldetro.util.events.TSSingleEventData
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void RegisterLayoutEventDataMetadata()
		{
		}

		[HideFromJava]
		protected SynoFenEventData(SerializationInfo b, StreamingContext c) : base(b, c)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenEventData(object obj1, TSServiceInputData tssid, TSServiceOutputData tssod, object obj2) : base(obj1, tssid, tssod)
		{
			this.layoutOperationCommand = obj2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenEventData(object obj1, TSServiceInputData tssid, TSServiceOutputData tssod, object obj2, int i) : this(obj1, tssid, tssod, obj2)
		{
			this.layoutErrorCode = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenEventData(object obj, TSServiceInputData tssid, TSServiceOutputData tssod) : this(obj, tssid, tssod, (object)null)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenEventData(object obj, TSServiceInputData tssid, TSServiceOutputData tssod, int i) : this(obj, tssid, tssod, null, i)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSServiceInputData getInputData()
		{
			// Returns null rather than throwing when the stored old object is missing or is not a
			// TSServiceInputData; getOutputData does the same with the new object.
			return !(this.getOldObject() is TSServiceInputData) ? null : ((TSServiceInputData)this.getOldObject());
		}

		public virtual int getErrorCode()
		{
			return this.layoutErrorCode;
		}

		public virtual void setErrorCode(int i)
		{
			this.layoutErrorCode = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSServiceOutputData getOutputData()
		{
			return !(this.getNewObject() is TSServiceOutputData) ? null : ((TSServiceOutputData)this.getNewObject());
		}

		public virtual object getLayoutOperationCommand()
		{
			return this.layoutOperationCommand;
		}

		/// <summary>
		/// Stays 0 unless set through a constructor or setErrorCode; this class gives particular
		/// values no meaning.
		/// </summary>
		protected internal int layoutErrorCode;

		/// <summary>
		/// Null when the instance is built by a constructor without the command argument.
		/// </summary>
		protected internal object layoutOperationCommand;

		private const long serialVersion = 1L;
	}
}
