using System;
using System.Runtime.InteropServices;

namespace DxAPI
{
	/// <summary>
	/// The other half of NreDXLogicContextHolderImpl, the native holder through which the host's DX
	/// logic keeps its managed context: the logic it belongs to and a handle of the context.
	/// </summary>
	unsafe public partial struct NreDXLogicContextHolderImpl
	{
		public NreDXLogic* mp_logic;
		public IntPtr mp_logicContext;

		/// <summary>A holder in host memory with an empty context handle.</summary>
		public static NreDXLogicContextHolderImpl* CreateNative()
		{
			NreDXLogicContextHolderImpl* holder = (NreDXLogicContextHolderImpl*)Module1.@new((uint)sizeof(NreDXLogicContextHolderImpl));
			holder->mp_logic = null;
			holder->mp_logicContext = GCHandle.ToIntPtr(GCHandle.Alloc(null));
			return holder;
		}
	}
}
