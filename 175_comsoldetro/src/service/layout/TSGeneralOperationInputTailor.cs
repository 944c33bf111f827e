/*
 * Keeps the graph manager an operation applies to, both in a field and in the input data under a
 * null owner, so a tailor built later from the same input data can recover it. It also reads and
 * writes the operation code and the labeling flag.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.service.layout;

[SourceFile(null)]
public class TSGeneralOperationInputTailor : TSBaseLayoutInputTailor
{
	/// <summary>
	/// Cached copy of the graph manager. The one-argument constructor fills it only from the input
	/// data, and setGraphManager keeps it in step with the stored option.
	/// </summary>
	private TSDGraphManager graphManager;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual bool getPerformLabeling()
	{
		return getOptionAsBoolean(graphManager, "all:all:graphManager:performLabeling");
	}

	public virtual TSDGraphManager getGraphManager()
	{
		return graphManager;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setGraphManager(TSDGraphManager tsdgm)
	{
		graphManager = tsdgm;
		// Stored with a null owner, so any tailor sharing this input data reads the same graph
		// manager.
		base.getInputData().setOption(null, "all:all:none:graphManager", graphManager);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public TSGeneralOperationInputTailor(TSServiceInputData tssid, TSDGraphManager tsdgm)
		: base(tssid)
	{
		setGraphManager(tsdgm);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public TSGeneralOperationInputTailor(TSServiceInputData tssid)
		: base(tssid)
	{
		// Reads back the value that an earlier setGraphManager stored; the cast accepts null when
		// none was stored.
		graphManager = (TSDGraphManager)base.getInputData().getValue(null, "all:all:none:graphManager");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setPerformLabeling(bool b)
	{
		base.getInputData().setOption(graphManager, "all:all:graphManager:performLabeling", (b ? 1 : 0) != 0);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual int getOperation()
	{
		return getOptionAsInteger(null, "all:all:none:operation");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal virtual void setLayoutServiceOperation(int i)
	{
		base.getInputData().setOption(null, "all:all:none:operation", i);
	}

	/// <summary>
	/// Empty hook. Subclasses override it to write their own operation code through
	/// setLayoutServiceOperation.
	/// </summary>
	public virtual void setAsCurrentOperation()
	{
	}
}
