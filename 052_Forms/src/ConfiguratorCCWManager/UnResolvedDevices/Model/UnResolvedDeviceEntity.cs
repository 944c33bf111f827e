using Forms.Common.Model;

namespace Forms.ConfiguratorCCWManager.UnResolvedDevices.Model
{
	/// <summary>
	/// One device in the unresolved-devices list, with its conversion status and its index in the drawing.
	/// </summary>
	public class UnResolvedDeviceEntity : EntityBase
	{
		public bool Chassis { get; set; }
		public string CatalogNumber { get; set; }
		public string CustomGroup { get; set; }
		public string DrawingName { get; set; }
		public string Quantity { get; set; }
		public string UploadStatus { get; set; }
		public int DxDeviceIndex { get; set; }
	}
}
