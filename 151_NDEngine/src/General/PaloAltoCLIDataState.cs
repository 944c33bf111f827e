/*
 * Chooses CLI commands for a device by its SysOID. Only devices under one fixed enterprise prefix
 * get the two "show" commands; all others get null.
 */
using System.Collections.Generic;
using NDCliClient;
using NDEngine.CLI;
using NDEngine.Utils;

namespace NDEngine.General
{
	public class PaloAltoCLIDataState : CliStateBase
	{
		public override string DisplayText	{ get { return "Collect Palo Alto CLI Data..."; } }
		public override string Name			{ get { return "PaloAltoCLIDataState"; } }

		protected override Dictionary<string, List<CliAttrNode>> GetFilteredCommands(Device device, ref CliRequestSession cliRequestSession)
		{
			// The trailing dot in the prefix makes the match stop at an arc boundary, so
			// "1.3.6.1.4.1.254610" does not match.
			if (!string.IsNullOrEmpty(device?.SysOID) && device.SysOID.StartsWith("1.3.6.1.4.1.25461."))
			{
				return new Dictionary<string, List<CliAttrNode>>()
				{
					{"show arp all", CliSmartState.GenerateNodeList("show arp all")},
					{"show interface all", CliSmartState.GenerateNodeList("show interface all")},
				};
			}

			// Null means this state has no commands for the device.
			return null;
		}
	}
}
