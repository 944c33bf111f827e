/*
 * Exposes a service input data object to layout code through one object: the constructor stores
 * the input data, builds a SynoFenServiceHelper and a SynoFenInputTailor over it, and keeps the
 * graph manager the tailor returns. Later queries forward to the tailor for layout style,
 * constraints and the incremental and labeling flags, read the operation option through the
 * helper, or return the stored fields.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util.option;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class LayoutServiceBridge : GraphObjectBase
	{
		private TSServiceInputData inputData = null;

		private com.soldetro.drawing.TSDGraphManager graphManager = null;

		private TSServiceHelper serviceHelper;

		private SynoFenInputTailor inputTailor;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int GetLayoutStyle(com.soldetro.drawing.TSDGraph h)
		{
			return inputTailor.getLayoutStyle(h);
		}

		internal virtual com.soldetro.drawing.TSDGraphManager GetGraphManager()
		{
			return graphManager;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual TSConstraintManager GetConstraintManager()
		{
			return inputTailor.getConstraintManager();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int GetOperationCode()
		{
			// Reads the operation option as an integer through the helper, passing null where a
			// graph object would go.
			return serviceHelper.getOptionAsInteger(inputData, null, "all:all:none:operation");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool IsIncrementalLayout()
		{
			return inputTailor.getIncrementalLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool IsPerformLabeling()
		{
			return inputTailor.getPerformLabeling();
		}

		internal virtual TSServiceInputData GetInputData()
		{
			return inputData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutServiceBridge(TSServiceInputData tSServiceInputData)
		{
			inputData = null;
			graphManager = null;
			serviceHelper = new SynoFenServiceHelper();
			this.inputData = tSServiceInputData;
			// The tailor is built from the field, so this must come after the field is assigned.
			inputTailor = new SynoFenInputTailor(inputData);
			graphManager = inputTailor.getGraphManager();
			GC.KeepAlive(this);
		}
	}
}
