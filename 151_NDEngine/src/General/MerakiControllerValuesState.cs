/*
 * Requests one SNMP value under the controller's fixed OID. The next state is the controller table
 * state taken from StatesManager.
 */
using System.Collections.Generic;
using log4net;
using CSAWrapper.Cli;
using Newtonsoft.Json.Linq;
using NDEngine.General.Managers;
using NDEngine.SNMP;

namespace NDEngine.General
{
	public class MerakiControllerValuesState : SNMPValueInfoBaseState
	{
		public override string DisplayText	{ get { return "Collect Meraki Values Controller Info"; } }
		public override string Name			{ get { return "MerakiValueControllerState"; } }

		protected override IEnumerable<SNMPCommand> GetCommands(DiscoveryNode node)
		{
			return new List<SNMPCommand>()
			{
				new SNMPCommand()
				{
						OID = "1.3.6.1.4.1.29671.1.1.1"
				}
			};
		}

		public override State GetNextStateSimple(DiscoveryNode discoveryNode)
		{
			// Returns null when StatesManager.Instance is null.
			return StatesManager.Instance?.GetMerakiControllerState();
		}
	}
}
