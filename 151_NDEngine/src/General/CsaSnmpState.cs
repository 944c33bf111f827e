/*
 * Builds and runs an SNMP table walk for a set of tables listed in an XML file under the resources
 * directory. The file is parsed once into static data when the class is first used. Each instance
 * turns those entries into table OIDs plus integer column indexes in ParamList. DoState sends that
 * list as one multi-table request, with two exceptions: a stored success is replayed without
 * querying, and a partial result is narrowed to the tables not yet in the database. MoveToNextTbl
 * steps a table request through ParamList by index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using static DiscoveryEngine.CsaXml;
using NDEngine.General.Managers;
using NDEngine.SNMP;

namespace NDEngine.General
{
	public class CsaSnmpState : State
	{
		/// <summary>
		/// Static fields initialise in textual order, so the directory must be set before the XML
		/// path is combined from it below.
		/// </summary>
		private static string _csaFilesDir = Path.Combine(Discovery.ResourcesDir, "CSA");
		private static readonly data _csaData = LoadCDWSCollectionInput(Path.Combine(_csaFilesDir, "CDWSCollectionInput-1.1.xml"));
		/// <summary>
		/// Shared by every instance; the constructor edits TableOid on these entries in place.
		/// </summary>
		private static readonly List<CsaSnmpTableDataToGet> _csaList = _csaData.GetSnmpData();
		public const string CsaSingleValuesPrefixOid = "1.3.6.1.4.1.9.3.6";

		public override string DisplayText
		{
			get
			{
				return (CliState.HasCLIDiData ? "CALTEVEX" : "CSA") + ": Running SNMP...";
			}
		}

		public override string Name
		{
			get
			{
				return "CsaSnmp";
			}
		}

		public List<SnmpTblCommandsParams> ParamList { get; set; }

		public CsaSnmpState()
		{
			// An exception in the loop stops it, so ParamList keeps only the entries added before
			// the failing one.
			ParamList = new List<SnmpTblCommandsParams>();

			try
			{
				foreach (CsaSnmpTableDataToGet csaData in _csaList)
				{
					if (csaData.ColumnsOids[0].Substring((csaData.TableOid.Length + 1)).Contains("."))
					{
						csaData.TableOid = csaData.TableOid + ".1";
					}
					ParamList.Add(new SnmpTblCommandsParams(csaData.TableOid, csaData.ColumnsOids.Select(colOid => int.Parse(colOid.Substring((csaData.TableOid.Length + 1)))).ToArray()));
				}
			}
			catch (Exception e)
			{
				_log.Error(e);
			}
		}

		public override void DoState(Device device)
		{
			// Commands starts as the ParamList reference itself. The partial branch replaces it
			// with a filtered copy, so ParamList stays whole.
			SnmpMultiTblRequest request = new SnmpMultiTblRequest(device, SnmpResponse.CsaTblResponse);
			request.Commands = ParamList;

			if (device.IsStateCompletedSuccessfully(this))
			{
				_log.InfoFormat("{0}: Simulating CSA state completion...", device.IP);
				DiscoveryManager.Inst.OnRequestCompleted(request);
				return;
			}

			if (device.IsStateCompletedWithStatus(this, AsyncResult.ResultValue.PartialResult))
			{
				try
				{
					List<string> requestList = request.Commands.Select(x => x.TblOid).ToList();
					// If this lookup fails, the error is logged and the full table list is queued.
					List<string> existList = Discovery.DbDal.GetExistingAttributes(device.Id, requestList);
					request.Commands = request.Commands.Where(x => !existList.Contains(x.TblOid)).ToList();
					_log.DebugFormat("{0}: Partial results were found, retrieving missing data (tables: {1})", device.IP, string.Join(", ", request.Commands.Select(x => x.TblOid)));
				}
				catch (Exception e)
				{
					_log.Error(e);
				}
			}
			DiscoveryManager.RequestQueue.Enqueue(request);
		}

		public bool MoveToNextTbl(SnmpTblRequest tblRequest)
		{
			// Indexes ParamList, not the request's Commands. With three tables, CommandId 1 moves
			// to 2 and returns true, while CommandId 2 returns false; a null request also returns
			// false.
			if (tblRequest != null && tblRequest.CommandId < (ParamList.Count - 1))
			{
				tblRequest.CommandId++;
				tblRequest.Command = ParamList[tblRequest.CommandId];
				return true;
			}
			else
			{
				return false;
			}
		}

		public override string GetErrorString(AsyncResult asyncResult)
		{
			if (asyncResult.Result == AsyncResult.ResultValue.Fail)
			{
				return ("Fail to get CSA data via SNMP (" + asyncResult.Description + ")");
			}

			// Any result other than Fail is reported as a partial-result warning.
			return "Warning: Partial result for CSA data via SNMP (" + asyncResult.Description + ")";
		}

		public override bool ShouldSkip(Device device)
		{
			if (base.ShouldSkip(device))
			{
				return true;
			}

			var ret = !DiscoveryManager.ShouldRunCsaOnDevice(device);
			if (ret)
			{
				_log.InfoFormat("{0}: The device is not a cisco device - skipping state. <StateName = {1}>", device.IP, Name);
			}

			return ret;
		}
	}
}
