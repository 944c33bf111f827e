/*
 * Holds the connected components option keys: a per-node component number, and a component list
 * under the none scope.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class ConnectedComponentsOptions : java.lang.Object
	{
		public const string ComponentNumber = "connectedComponents:node:componentNumber";

		public const string ComponentList = "connectedComponents:none:componentList";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConnectedComponentsOptions()
		{
		}
	}
}
