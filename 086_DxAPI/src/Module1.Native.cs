/// <summary>The managed helpers of the module that the host's exports call back.</summary>
internal partial class Module1
{
	/// <summary>The managed context of the host's DX logic: the one its holder keeps, else a new one.</summary>
	internal static unsafe DxAPI.NreDXLogicContext NreDXLogicContextWrapper_Generate(NreDXLogic* pLogic)
	{
		CObject* holder = pLogic == null ? null : NreDXLogic.getHolderNative(pLogic);
		if (holder != null)
		{
			return ((DxAPI.NreDXLogicContextHolderImpl*)holder)->Context;
		}
		return DxAPI.NreDXLogicContext.GenerateFromLogic(pLogic);
	}
}
