namespace DxAPI
{
	/// <summary>The other half of ProjectSyncByPtrInfo: the release of its native id map.</summary>
	public partial class ProjectSyncByPtrInfo
	{
		private unsafe void OnFinalize()
		{
			m_pNIdToUIDCPP = null;
		}
	}
}
