namespace com.soldetro.dotnet
{
	/// <summary>
	/// Result keys for the strongly-connected-components service.
	/// </summary>
	public class StronglyConnectedComponentsKeys : object
	{
		public const string NodeComponentNumber = "stronglyConnectedComponents:node:componentNumber";

		public const string ComponentList = "stronglyConnectedComponents:none:componentList";

		public const string EdgeComponentList = "stronglyConnectedComponents:none:edgeComponentList";

		public StronglyConnectedComponentsKeys()
		{
		}
	}
}
