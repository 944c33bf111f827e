namespace DxAPI
{
	/// <summary>The other half of NreAPIDeviceContainer: the release of the device it holds.</summary>
	public unsafe partial class NreAPIDeviceContainer
	{
		private void DisposeNative()
		{
			m_pDevice = null;
		}
	}
}
