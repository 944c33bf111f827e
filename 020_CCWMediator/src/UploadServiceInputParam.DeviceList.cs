using System.Collections.Generic;

namespace CCWMediator
{
	public partial class UploadServiceInputParam
	{
		/// <summary>The root devices of the host's project to prepare and upload.</summary>
		public IEnumerable<NreAPI.Device> DeviceList { get; set; }
	}
}
