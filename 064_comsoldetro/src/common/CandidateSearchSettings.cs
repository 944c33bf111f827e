/*
 * Search settings that add a candidate node list to the path-search settings they extend. The list
 * is created empty in the constructor, and GetCandidateNodes hands out that same list object, so
 * callers fill it directly.
 */
using System.Runtime.CompilerServices;
using java.lang;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	internal class CandidateSearchSettings:PathSearchSettings
	{

		private TSDList candidateNodes;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CandidateSearchSettings(PrinoVan graph):base(graph)
		{

			InitializeCandidateNodes();

		}

		internal virtual TSDList GetCandidateNodes() {
			return candidateNodes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeCandidateNodes()
		{

			candidateNodes = new TSDList();

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			int count = 0;
			if (candidateNodes != null)
			{
				count = candidateNodes.size();
			}
			string baseText = base.GetDataName();
			// The capacity only presizes the builder. For example, with 3 candidates the result is
			// the base text, a line break, then "\tcandidate node list has 3 elements"; a null
			// list counts as 0.
			int capacity = baseText.Length + 4 * TSSystem.eol.Length + 30;
			StringBuilder builder = new StringBuilder(capacity);
			builder.append(baseText);
			builder.append(TSSystem.eol);
			builder.append("\tcandidate node list has ");
			builder.append(count);
			builder.append(" elements");
			return builder.toString();
		}
	}
}
