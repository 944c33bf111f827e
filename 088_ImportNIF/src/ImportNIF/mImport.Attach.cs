/*
 * Places library devices on drawings and connects or opens the pieces the import needs.
 * AddComponent hit-tests a point and attaches a device to whatever device lies there. FindLabel
 * leaves an attribute recordset positioned on a matching text row. OpenFirstDrawing opens drawing
 * 0 of the active project, and OpenMapDevicesSQLDB connects to the mapping database through
 * mUtils.Connect.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using NXDBIntfLib;
using NeteditLib;
using Microsoft.Office.Interop.Access.Dao;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using ImportNIF;
using System.Windows.Forms;

namespace ImportNIF
{
	internal static partial class mImport
	{
		//Adding component to a chasis.
		//pPinX and pPinY are the position that we check if we're inside the chasis or not
		private static bool AddComponent(ref double PinX, ref double PinY, ref NDevice pDeviceToConfig, ref string CompName, ref NDrawing pDrawing)
		{
			bool bResult = default;
			Information.Err().Clear();
			try
			{
				bResult = false;
				NDevice hitDevice;
				// A point outside every device gives null, and the method returns false without
				// attaching anything.
				hitDevice = pDrawing.HitDevice(PinX, PinY);
				if (hitDevice != null)
				{
					object isAtt = RuntimeHelpers.GetObjectValue(hitDevice.AttachDevice(ref pDeviceToConfig));
					// A Nothing result from AttachDevice, checked through TypeName, leaves bResult
					// false.
					if (Operators.CompareString(Information.TypeName(RuntimeHelpers.GetObjectValue(isAtt)), "Nothing", false) != 0)
						bResult = true;
				}
			}
			catch (Exception e1)
			{
				ProjectData.SetProjectError(e1);
				oGui.PrintMessage("Error: Add Component - " + Information.Err().Description);
				ProjectData.ClearProjectError();
			}
			return bResult;
		}

		private static void FindLabel(ref string label, ref Recordset AttrRst, ref string temp)
		{
			// The alias shares the caller's recordset, so the caller reads the cursor left here:
			// on the match, or at EOF when none matched.
			Recordset AttrRS = AttrRst;
			// Rewinds only when there are rows, because MoveFirst on an empty DAO recordset raises
			// an error.
			if (!(AttrRS.EOF & AttrRS.BOF))
				AttrRS.MoveFirst();

			while (!AttrRS.EOF)
			{
				// A row matches when Attribute Name equals temp plus "Text" (temp "Port" gives
				// "PortText") and the trimmed Attribute Value equals label, compared
				// case-sensitively.
				if (Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectEqual(AttrRS.Fields["Attribute Name"].Value, temp + "Text", false), Operators.CompareString(Strings.Trim(Conversions.ToString(AttrRS.Fields["Attribute Value"].Value)), label, false) == 0)))
				{
					break;
				}
				AttrRS.MoveNext();
			}
			AttrRS = null;
		}

		//This function open the first drawing in the DB!
		private static void OpenFirstDrawing(ref NXDBIntfLib.NDatabase DB)
		{
			Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();

			try
			{
				NProject poProj;
				poProj = mImport.oApplication.ActiveProject;
				if (poProj != null)
				{
					// Index 0 of the project is used as the drawings collection and item 0 as the
					// first drawing; any failure is swallowed and nothing opens.
					NCollection oDrawings = poProj[0];
					NDrawing oFirstDrawing;
					object oIndex = 0;
					oFirstDrawing = (NDrawing)oDrawings.Item(ref oIndex);
					if (oFirstDrawing != null)
						oFirstDrawing.Open();
				}
			}
			catch (Exception e1)
			{
				Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(e1);
				Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			}
		}

		//This function will open the Map Device Library database
		private static bool OpenMapDevicesSQLDB()
		{
			short db_result;
			int hEnv = 0;
			string db_driver = "";
			string db_source = "";

			//Adding the name of the DSN name to this string!!!!!!!!!!!!s
			ZenraFen.SQLConnectionHelper.GetConnectionString(ref db_driver, ref db_source);
			// Only a status of 0 counts as success; the status is logged with the time first.
			db_result = mUtils.Connect(ref hEnv, ref db_driver);
			oGui.PrintMessage(DateAndTime.TimeString + "after Connect" + Conversions.ToString(db_result));
			if (db_result == 0)
				return true;
			else
				return false;
		}
	}
}
