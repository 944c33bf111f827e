namespace DxAPI
{
	/// <summary>The other half of QueryResultsWrapper: the release of the shape it points at.</summary>
	public partial class QueryResultsWrapper
	{
		private unsafe void DisposeNative()
		{
			m_pShapePtr = null;
		}
	}
}
