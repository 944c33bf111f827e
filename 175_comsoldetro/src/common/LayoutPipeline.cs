namespace com.soldetro.common
{
	/// <summary>
	/// The input or the result of a graph algorithm run through a LayoutPipeline (the graph
	/// library's AlgorithmData objects, as the layout steps pass them).
	/// </summary>
	public interface IStepInput
	{
	}

	/// <summary>
	/// A graph algorithm of the graph library (a GraphProcessor) as the layout steps drive it:
	/// SetSource() gives the input, SetSink() the object that receives the result, Run() runs it
	/// and returns its status, GetParentOwner() gives the result object back.
	/// </summary>
	public interface LayoutPipeline
	{
		AlgorithmData GetParentOwner();

		void SetSource(IStepInput input);

		void SetSink(IStepInput output);

		int Run();
	}

	/// <summary>The same driving of a graph algorithm, as the clustering steps name it.</summary>
	public interface ClusterPipeline
	{
		void SetSource(IStepInput input);

		void SetSink(IStepInput output);
	}

	/// <summary>The LayoutPipeline calls on a GraphProcessor.</summary>
	internal static class LayoutPipelineSupport
	{
		internal static void SetInput(GraphProcessor processor, IStepInput input)
		{
			processor.SetOwner((AlgorithmData)input);
		}

		internal static void SetResult(GraphProcessor processor, IStepInput output)
		{
			processor.SetParentOwner((AlgorithmData)output);
		}
	}
}
