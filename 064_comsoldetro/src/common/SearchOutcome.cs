using System.Runtime.CompilerServices;
using com.soldetro.util;

namespace com.soldetro.common
{
	/// <summary>
	/// Holds whether a search succeeded and the matches it found.
	/// </summary>
	public class SearchOutcome : DescribedBase
	{
		/// <summary>
		/// Returns whether the search was successful.
		/// </summary>
		public virtual bool IsSuccessful() => successful;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SearchOutcome()
		{
			// A new outcome is unsuccessful and holds an empty match list until a search fills it.
			Initialize();
		}

		internal virtual void SetSuccessful(bool value)
		{
			int num = (value ? 1 : 0);
			successful = num != 0;
		}

		/// <summary>
		/// Returns the live list, so callers see and can change the stored matches.
		/// </summary>
		public virtual java.util.List GetMatches() => matches;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Initialize()
		{
			matches = new TSDList();
			successful = false;
		}

		protected internal override string GetDataName()
		{
			if (successful)
			{
				return "\tSearch successful";
			}
			return "\tSearch not successful";
		}

		private bool successful;

		private TSDList matches;
	}
}
