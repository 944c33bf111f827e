namespace DxAPI
{
	/// <summary>The other half of TabularViewModelItem: the release of its safe pointer.</summary>
	public partial class TabularViewModelItem
	{
		private unsafe void Cleanup()
		{
			m_pSafePtr = null;
		}
	}
}
