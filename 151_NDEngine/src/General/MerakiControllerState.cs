/*
 * Supplies one SNMP table command, columns 1–11, to the multi-table flow in the base class. Column
 * 1 is read as hex. A static helper resolves a fixed host name once and caches the first address
 * it returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using log4net;
using NDEngine.General.Managers;
using NDEngine.SNMP;

namespace NDEngine.General
{
	public class MerakiControllerState : SNMPTableInfoBaseState
	{
		private static object synObj = new object();
		/// <summary>
		/// Cached result of the lookup; stays null if resolution failed or returned nothing.
		/// </summary>
		private static IPAddress iPAddress = null;
		private static bool _set = false;
		public override string DisplayText	{ get { return "Collect Meraki Controller Info"; } }
		public override string Name			{ get { return "MerakiControllerState"; } }

		public override Dictionary<string, SnmpTblCommandsParams> GetCommands(DiscoveryNode node)
		{
			var dic = new Dictionary<string, SnmpTblCommandsParams>();

			dic["1.3.6.1.4.1.29671.1.1.4.1"] = new SnmpTblCommandsParams("1.3.6.1.4.1.29671.1.1.4.1", new[] {
				1,2,3,4,5,6,7,8,9,10,11
			},
			            new Dictionary<int, SnmpValueType>() {{1, SnmpValueType.Hex}});

			return dic;
		}

		public static IPAddress GetMerakiIPAddress()
		{
			// The lock ensures only one thread does the lookup.
			lock (synObj)
			{
				if (!_set)
				{
					try
					{
						IPAddress[] addr = System.Net.Dns.GetHostAddresses("snmp.meraki.com");
						iPAddress = addr?.FirstOrDefault();
					}
					catch
					{
					}
				}

				// Set even after a failed lookup, so a failure is cached as null and never
				// retried.
				_set = true;
			}

			return iPAddress;
		}
	}
}
