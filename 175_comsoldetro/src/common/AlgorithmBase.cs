namespace com.soldetro.common
{
	/// <summary>
	/// Base of the layout steps and solvers: a step is given its input (a GraphObjectBase holding
	/// the settings or data to work on), is run, and leaves its result as its output.
	/// The converted subclasses name their main step differently (Execute, ApplyLayout,
	/// ExecuteLayout, Run, RunLayout, Solve, ...), and their callers start a step under any of
	/// those names or c(); each of these names, when a subclass does not supply it, runs the step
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
		public virtual void c()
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
				this.a();
				this.Apply();
			}
			finally
			{
				this.running = false;
			}
		}

		protected internal virtual void Execute() { this.c(); }
		protected internal virtual void ApplyLayout() { this.c(); }
		protected internal virtual void ExecuteLayout() { this.c(); }
		protected internal virtual void RunLayout() { this.c(); }
		protected internal virtual void Run() { this.c(); }
		protected internal virtual void Solve() { this.c(); }
		protected internal virtual void Compute() { this.c(); }
		protected internal virtual void Optimize() { this.c(); }
		protected internal virtual void BuildIntersections() { this.c(); }
		protected internal virtual void BuildClusters() { this.c(); }
		protected internal virtual void BuildComponents() { this.c(); }
		protected internal virtual void LayoutRectangles() { this.c(); }
		protected internal virtual void ComputeSmallestCircle() { this.c(); }
		protected internal virtual void a() { this.c(); }
		protected internal virtual void Apply() { this.c(); }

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

		public void a(GraphObjectBase settings) { this.Initialize(settings); }
		public void SetInput(GraphObjectBase settings) { this.Initialize(settings); }
		public void SetLayoutInput(GraphObjectBase settings) { this.Initialize(settings); }
		public void SetPipeline(GraphObjectBase settings) { this.Initialize(settings); }

		public virtual GraphObjectBase GetInput()
		{
			return this.input;
		}

		public GraphObjectBase e() { return this.GetInput(); }

		/// <summary>Keeps the step's result.</summary>
		public virtual void SetOutput(GraphObjectBase result)
		{
			this.output = result;
		}

		public void b(GraphObjectBase result) { this.SetOutput(result); }

		/// <summary>Takes a result given from outside as this step's result.</summary>
		public virtual void ApplyResult(GraphObjectBase result)
		{
			this.SetOutput(result);
		}

		public void SetResult(GraphObjectBase result) { this.SetOutput(result); }

		public virtual GraphObjectBase GetOutput()
		{
			return this.output;
		}

		public GraphObjectBase d() { return this.GetOutput(); }
		public GraphObjectBase GetResult() { return this.GetOutput(); }
		public GraphObjectBase GetLayoutResult() { return this.GetOutput(); }
	}
}
