namespace com.soldetro.common
{
	/// <summary>
	/// Base of the layout steps and solvers: a step is given its input (a GraphObjectBase holding
	/// the settings or data to work on), is run, and leaves its result as its output.
	/// The converted subclasses name their main step differently (Execute, ApplyLayout,
	/// ExecuteLayout, Run, RunLayout, Solve, ...), and their callers start a step under any of
	/// those names or RunStep(); each of these names, when a subclass does not supply it, runs the step
	/// once: every main-step hook in turn, of which the subclass overrides one.
	/// The Reset/ResetState/ClearState/ClearCaches/ReleaseResources overrides only empty a step's
	/// working maps; the base has nothing of its own to release.
	/// </summary>
	public abstract class AlgorithmBase : java.lang.Object
	{
		private GraphObjectBase input;

		private GraphObjectBase output;

		private bool running;

		/// <summary>Runs the step once, whichever main-step hook the subclass supplies.</summary>
		public virtual void RunStep()
		{
			if (this.running)
			{
				return;
			}
			this.running = true;
			try
			{
				this.Execute();
				this.ApplyLayout();
				this.ExecuteLayout();
				this.RunLayout();
				this.Run();
				this.Solve();
				this.Compute();
				this.Optimize();
				this.BuildIntersections();
				this.BuildClusters();
				this.BuildComponents();
				this.LayoutRectangles();
				this.ComputeSmallestCircle();
				this.PlaceLabelBoxes();
				this.Apply();
			}
			finally
			{
				this.running = false;
			}
		}

		protected internal virtual void Execute() { this.RunStep(); }
		protected internal virtual void ApplyLayout() { this.RunStep(); }
		protected internal virtual void ExecuteLayout() { this.RunStep(); }
		protected internal virtual void RunLayout() { this.RunStep(); }
		protected internal virtual void Run() { this.RunStep(); }
		protected internal virtual void Solve() { this.RunStep(); }
		protected internal virtual void Compute() { this.RunStep(); }
		protected internal virtual void Optimize() { this.RunStep(); }
		protected internal virtual void BuildIntersections() { this.RunStep(); }
		protected internal virtual void BuildClusters() { this.RunStep(); }
		protected internal virtual void BuildComponents() { this.RunStep(); }
		protected internal virtual void LayoutRectangles() { this.RunStep(); }
		protected internal virtual void ComputeSmallestCircle() { this.RunStep(); }
		protected internal virtual void PlaceLabelBoxes() { this.RunStep(); }
		protected internal virtual void Apply() { this.RunStep(); }

		protected internal virtual void Reset() { }
		protected internal virtual void ResetState() { }
		protected internal virtual void ClearState() { }
		protected internal virtual void ClearCaches() { }
		protected internal virtual void ReleaseResources() { }

		/// <summary>Gives the step its input.</summary>
		public virtual void Initialize(GraphObjectBase settings)
		{
			this.input = settings;
		}

		public virtual GraphObjectBase GetInput()
		{
			return this.input;
		}

		/// <summary>Keeps the step's result.</summary>
		public virtual void SetOutput(GraphObjectBase result)
		{
			this.output = result;
		}

		/// <summary>Takes a result given from outside as this step's result.</summary>
		public virtual void ApplyResult(GraphObjectBase result)
		{
			this.SetOutput(result);
		}

		public virtual GraphObjectBase GetOutput()
		{
			return this.output;
		}
	}
}
