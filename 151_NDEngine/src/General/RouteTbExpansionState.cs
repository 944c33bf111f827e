using System.Data;
using NDEngine.SNMP;
using NDEngine.General.Managers;
using NDEngine.Utils;

namespace NDEngine.General
{
	/// <summary>
	/// Queries a fixed SNMP table, columns 1, 2, 7, 8, 9 and 11, and marks itself as an expansion
	/// state. On a stored success, the saved "Route" table for the device is loaded from the
	/// database and replayed through the same response handler instead of being queried again.
	/// </summary>
	public class RouteTbExpansionState : State
	{
		public const string ROUTE_TABLE_NAME = "Route";
		
		public override string DisplayText { get { return "Expanding via RoutingTable..."; } }
		public override string Name { get { return "SnmpRoute"; } }
		public override bool IsExpansionState { get { return true; } }

		public override void DoState(Device device)
		{
			SnmpTblRequest request = new SnmpTblRequest(device, SnmpResponse.RouteTblResponse)
			{
				Command = new SnmpTblCommandsParams("1.3.6.1.2.1.4.21.1", new[] { 1, 2, 7, 8, 9, 11 })
			};

			if (device.IsStateCompletedSuccessfully(this))
			{
				_log.InfoFormat("{0}: Simulating RouteTb response...", device.IP);
				DataTable table = Discovery.DbDal.LoadExpansionTable(device.Id, ROUTE_TABLE_NAME);

				// The trailing true tells the handler the table came from storage, not from the
				// device.
				SnmpResponse.RouteTblResponse(new AsyncResult(AsyncResult.ResultValue.Success, ""), table, request, true);
				return;
			}
			DiscoveryManager.RequestQueue.Enqueue(request);
		}

        /// <summary>
        /// Reads column "7" as the address and returns it only when column "8" parses to 4;
        /// otherwise it returns null. A cell that is not a string makes the cast throw, and a
        /// non-numeric column "8" makes int.Parse throw.
        /// </summary>
        public static string ExtractIPAddress(DataRow dataRow)
        {
            string ipAddress = (string)dataRow["7"];
            // get only the ipv4
            if (int.Parse((string)dataRow["8"]) == 4)
            {
                return ipAddress;
            }
            return null;
        }
    }
}
