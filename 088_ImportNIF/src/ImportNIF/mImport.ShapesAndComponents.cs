/*
 * Turns the records of an opened NIF database into drawing content. MakeChildrenDrawings walks the
 * Drawings table depth-first, creating a sub-drawing for each child row, sizing its page and
 * calling ProcessShapes on it before recursing. ProcessShapes reads that drawing's Devices rows
 * and resolves each row's type against the libraries through RemoveViewMode and
 * RecognizeDeviceType. It then creates devices, subnets, labels or picture shapes, with GetShape
 * extracting the pictures to disk, and queues blade components for InsertComponents after
 * MakeLinks. Module state such as DevMap, BackPageMap, ShapeFile, dblCounter and the NIFShapes
 * recordset is shared across these calls, and CloseProcess and CloseNIFfile end the run.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using NXDBIntfLib;
using NeteditLib;
using Microsoft.Office.Interop.Access.Dao;
using System.IO;
using ImportNIF;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Linq;

namespace ImportNIF
{
	internal static partial class mImport
	{
		/// <summary>
		/// Ends a run in a fixed order: log success, close the NIF and Visio mapping databases,
		/// stop the progress bar, open the first drawing, end the application action, re-enable the
		/// GUI and close the progress form, then report to the user.
		/// </summary>
		private static void CloseProcess()
		{
			string sShapes;
			MsgBoxStyle nConstant;
			string sInformation;
			
			string msgTitle = TITLE_DESC;
			
			oGui.PrintMessage(DateAndTime.DateString + " " + DateAndTime.TimeString + " - Import process was completed successfully.");
			
			CloseNIFfile();
			
			oGui.EndProgressBar();
			OpenFirstDrawing(ref DB);
			oApplication.ActionEnd();
			oGui.Enable(-1);
			
			My.MyProject.Forms.fProgBar.Close();
			
			// When the import came from the Visio export, the NIF file itself is deleted after
			// use.
			if (bComeFromVExport) FileSystem.Kill(NIFPath);
			
			if (ImportStencil == true)
			{
				// The plural wording is used only above one: a dblCounter of 1 gives "1  shape was
				// imported.", and 3 gives "3  shapes were imported.".
				sShapes = Conversions.ToString(Interaction.IIf(dblCounter > 1, "  shapes were imported.", "  shape was imported."));
				sInformation = "Import completed successfully, " + Conversions.ToString(dblCounter) + sShapes + "\r\nAll the imported stencils items can be found in the Library Browser under My Library folder.";
				nConstant = MsgBoxStyle.Information | MsgBoxStyle.MsgBoxSetForeground;
				mUtils.ShowMessage(ref sInformation, ref nConstant, ref msgTitle);
			}
			else
			{
				sInformation = "Import completed successfully.";
				nConstant = MsgBoxStyle.Information | MsgBoxStyle.MsgBoxSetForeground;
				mUtils.ShowMessage(ref sInformation, ref nConstant, ref msgTitle);
			}
		} //End CloseProcess
		
		/// <summary>
		/// Creates one sub-drawing for each Drawings row whose Parent ID equals ParentID, fills it
		/// and then recurses with that row's Drawing ID, so the tree is built depth-first; each
		/// level opens its own snapshot recordset.
		/// </summary>
		private static void MakeChildrenDrawings(ref NDrawing pDrawing, short ParentID)
		{
			Information.Err().Clear();
			string sDrawName;
			double nDrawSizeX;
			Recordset rs;
			NShape currShape;
			NDrawing oChildDrawing;
			try
			{
				rs = NIFDB.OpenRecordset("Drawings", RecordsetTypeEnum.dbOpenSnapshot, Missing.Value, Missing.Value);
				Recordset dbRecord2 = rs;
				for (; !dbRecord2.EOF; dbRecord2.MoveNext())
				{
					if (Operators.ConditionalCompareObjectEqual(dbRecord2.Fields["Parent ID"].Value, ParentID, false))
					{
						sDrawName = Conversions.ToString(Operators.ConcatenateObject("", dbRecord2.Fields["Drawing Name"].Value));
						oGui.PrintMessage(DateAndTime.TimeString + " - Processing Drawing..." + sDrawName);
						// The counter is shown before it is incremented, so the first child shows
						// the starting value of DrawingNumber.
						My.MyProject.Forms.fProgBar.txtDevicesCounter.Text = Conversions.ToString(DrawingNumber);
						DrawingNumber += 1;
						
						oChildDrawing = pDrawing.CreateSubDrawing(sDrawName);
						NCollection oForeground = pDrawing[layerType.FOREGROUND_LAYER];
						// The last shape of the parent's foreground layer is taken as the one
						// CreateSubDrawing just added; Item is 0-based here, hence Count - 1, and
						// nothing may be added to that layer in between.
						object oIndex = pDrawing[layerType.FOREGROUND_LAYER].Count - 1;
						currShape = (NShape)oForeground.Item(ref oIndex);
						// Y is flipped against the parent page: a PageSize.cy of 2970 gives 297,
						// so a Shape Position Y of 50 becomes 247.
						currShape.SetPosition(Conversions.ToDouble(dbRecord2.Fields["Shape Size X"].Value), Conversions.ToDouble(dbRecord2.Fields["Shape Size Y"].Value), Conversions.ToDouble(dbRecord2.Fields["Shape Position X"].Value), Conversions.ToDouble(Operators.SubtractObject(pDrawing.PageSize.cy / 10d, dbRecord2.Fields["Shape Position Y"].Value)), measurementUnits.UNITS_OF_MILLIMETERS);
						float nSizeX = Conversions.ToSingle(dbRecord2.Fields["Drawing Size X"].Value);
						nDrawSizeX = Measure(ref nSizeX);
						float nSizeY = Conversions.ToSingle(dbRecord2.Fields["Drawing Size Y"].Value);
						// Measure clamps each page dimension to at least 1; the height is kept in
						// the module field PageScaleY, which stays set after this call.
						PageScaleY = Measure(ref nSizeY);

						oChildDrawing.SetPageSize(nDrawSizeX, PageScaleY);
						// The child's own shapes are built before the recursion creates its
						// grandchildren.
						ProcessShapes(Conversions.ToShort(dbRecord2.Fields["Drawing ID"].Value), ref oChildDrawing);
						
						MakeChildrenDrawings(ref oChildDrawing, Conversions.ToShort(dbRecord2.Fields["Drawing ID"].Value));
					}
				}
				rs = null;
			}
			catch (Exception e1)
			{
				// An exception ends the loop at this level, skipping the remaining child rows, and
				// is swallowed without informing the caller.
				ProjectData.SetProjectError(e1);
				ProjectData.ClearProjectError();
			}
		} //End MakeChildrenDrawings

		/// <summary>
		/// Builds one drawing's content from the Devices rows whose Parent ID is pDrawingID; DevMap
		/// and oLinksCollection are recreated on each call, so at the end MakeLinks sees only this
		/// drawing's entries.
		/// </summary>
		private static void ProcessShapes(short pDrawingID, ref NDrawing drw)
		{
			string sLibDevName = string.Empty;
			string sSecondOption = string.Empty;
			string sThirdOption = string.Empty;
			string sSearchName;
			string sSymbolName;
			NDevice dev = null;
			NDevice LibDevSearch = null;
			NSubnet oSubNet;
			short ShapeProgress = 1;
			string sSearchShapeSql;
			bool bMaster;
			mUtils.eDeviceTypes deviceType;
			string sNifLibDevName;
			string sViewMode = string.Empty;
			NShape currShape;
			float angle = 0;
			object o = null;
			// o is the target drawing handed to CreateUserDevice in the Master case; it is left
			// null in stencil mode.
			if (!ImportStencil)
				o = drw;
			// bladeCollection stays null until the first blade or component is queued, and
			// InsertComponents runs only if it was created.
			Collection bladeCollection = null;
			object oKey;
			NDrawing oTargetDrawing;
			bool bShowText;
			float nSizeX, nSizeY, nPosX, nPosY, nAngle;
			int nRecordCount;
			Recordset rsDevices;

			oLinksCollection = new Collection();
			My.MyProject.Forms.fProgBar.lblActionDesc.Text = "Devices:";

			// Only the stencil query joins Drawings to add the Drawing Name column, which the
			// Master case reads.
			if (ImportStencil)
				sSearchShapeSql = "SELECT Drawings.[Drawing Name], Devices.* FROM Devices INNER JOIN Drawings ON Devices.[Parent ID] = Drawings.[Drawing ID] WHERE Devices.[Parent ID]= " + Conversions.ToString(pDrawingID) + ";";
			else
				sSearchShapeSql = "SELECT * FROM Devices WHERE ([Parent ID] = " + Conversions.ToString(pDrawingID) + ");";
			
			// ProcessShapes has no handler of its own, so an exception in any row propagates to
			// the caller; for sub-drawings, that is the catch in MakeChildrenDrawings.
			rsDevices = NIFDB.OpenRecordset(sSearchShapeSql, RecordsetTypeEnum.dbOpenDynaset, Missing.Value, Missing.Value);
			DevMap = new Collection();

			ComponentForChassis component;

			// MoveLast before MoveFirst makes DAO count the whole dynaset, since RecordCount is
			// only complete once the last record has been visited; an empty set skips this and
			// leaves the bars untouched.
			if (!(rsDevices.EOF & rsDevices.BOF))
			{
				rsDevices.MoveLast();
				rsDevices.MoveFirst();
				nRecordCount = rsDevices.RecordCount;
				// CheckPBValue keeps the maximum at 1 or more, so the percentage computed per row
				// never divides by zero.
				My.MyProject.Forms.fProgBar.ProgBarDevices.Maximum = Conversions.ToInteger(CheckPBValue(ref nRecordCount));
				My.MyProject.Forms.fProgBar.ProgBarDevices.Value = 0;
				My.MyProject.Forms.fProgBar.ProgBarLinks.Value = 0;
				My.MyProject.Forms.fProgBar.ProgBarAttribs.Value = 0;
				
				System.Windows.Forms.Application.DoEvents();
			}
			ShapeProgress = 50;
			
			while (!rsDevices.EOF)
			{
				// Each row advances the bar by one and shows the whole percentage: row 3 of 8
				// gives 37.5, shown as 37%.
				My.MyProject.Forms.fProgBar.ProgBarDevices.Value = My.MyProject.Forms.fProgBar.ProgBarDevices.Value + 1;
				My.MyProject.Forms.fProgBar.txtDevicesPercent.Text = Conversions.ToString(Conversion.Int(100 * My.MyProject.Forms.fProgBar.ProgBarDevices.Value / (double)My.MyProject.Forms.fProgBar.ProgBarDevices.Maximum)) + "%";
				System.Windows.Forms.Application.DoEvents();

				bMaster = false;
				ShapeProgress = 90;
				// A read-only snapshot of this device's attribute rows, passed to ProcessText for
				// its labels.
				Recordset Attr = NIFDB.OpenRecordset("SELECT * FROM Attributes WHERE (Attributes.[Device ID]=" + Conversions.ToString(Operators.ConcatenateObject(rsDevices.Fields["Device ID"].Value, ")")) + ";", RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Missing.Value);
				//Visio Symbol Name
				sNifLibDevName = Conversions.ToString(Operators.ConcatenateObject("", rsDevices.Fields["Device Name"].Value));
				sLibDevName = Conversions.ToString(Operators.ConcatenateObject("", rsDevices.Fields["Library Device Name"].Value));

				deviceType = (mUtils.eDeviceTypes)Conversions.ToInteger(rsDevices.Fields["Device Type"].Value);

				// Angle is read only when gVersion compares at or above "2.0" as a string; it is
				// negated, so 30 becomes -30, and otherwise angle keeps its initial 0.
				if (Operators.CompareString(gVersion, "2.0", false) >= 0)
				{
					angle = Conversions.ToSingle(Operators.SubtractObject(0, rsDevices.Fields["Angle"].Value));
				}

				// Both are cleared for each row, so a shape or library device from an earlier row
				// cannot reach this row's device creation or BackPageMap check.
				currShape = null;
				LibDevSearch = null;

				if (Operators.CompareString(gVersion, "2.0", false) >= 0)
				{
					// Only these four types are resolved against the libraries; all other types
					// keep the type stored in the row.
					if ((deviceType == mUtils.eDeviceTypes.DeviceTypeMappedDevice) | (deviceType == mUtils.eDeviceTypes.DeviceTypeComponent) | (deviceType == mUtils.eDeviceTypes.DeviceTypeCustomizedDevice) | (deviceType == mUtils.eDeviceTypes.DeviceTypeCustomizedComponent))
					{
						// The search name is the library name without its view suffix, so "Router
						// - Rear" is searched as "Router" with view mode "Rear".
						sSearchName = sLibDevName;
						
						//Remove the view mode and save it for later
						sViewMode = RemoveViewMode(ref sSearchName);
						
						//Programmatically add "Blade" to the viewMode if object is "DeviceTypeCustomizedComponent"
						if (deviceType == mUtils.eDeviceTypes.DeviceTypeCustomizedComponent)
						{
							// Customized components are handled as blades whatever suffix their
							// name had.
							sViewMode = "Blade";
						}
						
						//Its a device otherwise a "DeviceTypeCustomizedDevice" component!
						if ((sViewMode != "") | (deviceType == mUtils.eDeviceTypes.DeviceTypeCustomizedDevice))
						{
							// Non-blade view modes are looked up in the device library first. A
							// customized device missing there is tried in the components library,
							// and RecognizeDeviceType is the last resort.
							if ((sViewMode != "Blade") && (sViewMode != "autoblade"))
							{
								oKey = sSearchName;
								// Item takes its key by reference, and the key is copied back into
								// sSearchName after the call.
								LibDevSearch = (NDevice)DB.Devices.Item(ref oKey);
								sSearchName = Conversions.ToString(oKey);
								if ((Operators.CompareString(Information.TypeName(LibDevSearch), "Nothing", false) == 0) && (deviceType == mUtils.eDeviceTypes.DeviceTypeCustomizedDevice))
								{
									oKey = sSearchName;
									LibDevSearch = (NDevice)DB.Components.Item(ref oKey);
									sSearchName = Conversions.ToString(oKey);
									if (Operators.CompareString(Information.TypeName(LibDevSearch), "Nothing", false) == 0)
									{
										deviceType = RecognizeDeviceType(ref deviceType, ref rsDevices, ref sLibDevName, ref sSecondOption, ref sThirdOption, ref bladeCollection);
									}
								}
							}
							else
							{
								// Blade and autoblade names are looked up in the components
								// library first, and in the device library only if that fails.
								oKey = sSearchName;
								LibDevSearch = (NDevice)DB.Components.Item(ref oKey);
								sSearchName = Conversions.ToString(oKey);
								if (Operators.CompareString(Information.TypeName(LibDevSearch), "Nothing", false) == 0)
								{
									oKey = sSearchName;
									LibDevSearch = (NDevice)DB.Devices.Item(ref oKey);
									sSearchName = Conversions.ToString(oKey);
								}
							}
							
							// With no library match, RecognizeDeviceType decides the type from the
							// Visio mapping database and may queue the row as a component itself.
							if (Operators.CompareString(Information.TypeName(LibDevSearch), "Nothing", false) == 0)
							{
								deviceType = RecognizeDeviceType(ref deviceType, ref rsDevices, ref sLibDevName, ref sSecondOption, ref sThirdOption, ref bladeCollection);
							}
							else
							{
								// Only a found "Blade" is queued for InsertComponents; a found
								// "autoblade" or other mode keeps its row type and is handled by
								// the switch below.
								if (sViewMode == "Blade")
								{
									if (null == bladeCollection)
									{
										bladeCollection = new Collection();
									}
									component = new ComponentForChassis();
									// The component keeps the stripped search name, the row's
									// position and size, its Device ID and Shape ID, and the full
									// library name; InsertComponents uses these to draw it or
									// place a picture instead.
									component.CreateComponent(ref sSearchName, Conversions.ToSingle(rsDevices.Fields["Shape Position X"].Value), Conversions.ToSingle(rsDevices.Fields["Shape Position Y"].Value), Conversions.ToSingle(rsDevices.Fields["Shape Size X"].Value), Conversions.ToSingle(rsDevices.Fields["Shape Size Y"].Value), Conversions.ToInteger(rsDevices.Fields["Device ID"].Value), Conversions.ToInteger(rsDevices.Fields["Shape ID"].Value), Conversions.ToString(rsDevices.Fields["Library Device Name"].Value));
									if (component != null)
									{
										bladeCollection.Add(component);
									}
								}
							}
						}
						else
						{
							deviceType = RecognizeDeviceType(ref deviceType, ref rsDevices, ref sLibDevName, ref sSecondOption, ref sThirdOption, ref bladeCollection);
						}
					}
				}
				else
				{
					// Before version 2.0, link and line rows are drawn as plain symbols.
					if (deviceType == mUtils.eDeviceTypes.DeviceTypeLink | deviceType == mUtils.eDeviceTypes.DeviceTypeLine)
						deviceType = mUtils.eDeviceTypes.DeviceTypeSymbol;
				}

				//Proceed with import
				switch (deviceType)
				{
					// Master rows become user devices named after the cleaned device name;
					// dblCounter counts each one created for the closing message.
					case mUtils.eDeviceTypes.DeviceTypeMaster:
						oGui.PrintMessage(DateAndTime.TimeString + " - Processing Master..." + sNifLibDevName);
						if (GetShape(Conversions.ToInteger(rsDevices.Fields["Shape ID"].Value)))
						{
							oTargetDrawing = (NDrawing)o;
							dev = oApplication.CreateUserDevice(mImport.ValidateName(ref sNifLibDevName), ShapeFile, Conversions.ToString(rsDevices.Fields["Drawing Name"].Value), ref oTargetDrawing, null, null, null, null, null, null, null, 1);
							o = oTargetDrawing;
							if (dev != null)
								dblCounter++;
						}
						else
						{
							oGui.PrintMessage("Device conversion failed - " + sNifLibDevName);
						}
						break;
					// A link row contributes only its label text, passed with zero size, position
					// and angle.
					case mUtils.eDeviceTypes.DeviceTypeLink:
						oGui.PrintMessage(DateAndTime.TimeString + " - Processing Link Label...");
						bShowText = true;
						nSizeX = 0f;
						nSizeY = 0f;
						nPosX = 0f;
						nPosY = 0f;
						nAngle = 0f;
						ProcessText(ref drw, ref Attr, ref bShowText, ref nSizeX, ref nSizeY, ref nPosX, ref nPosY, ref nAngle);
						break;
					// With UseVisioSymbols, the extracted picture becomes a user device. Otherwise
					// the library device is created and placed, with a picture or a user device as
					// fallback.
					case mUtils.eDeviceTypes.DeviceTypeMappedDevice:
					case mUtils.eDeviceTypes.DeviceTypeCustomizedDevice:
						ShapeProgress = 100;
						oGui.PrintMessage(DateAndTime.TimeString + " - Processing Device..." + sLibDevName + " " + sNifLibDevName);

						// The return value is discarded; the call only strips the suffix from
						// sLibDevName, and the view applied below comes from sViewMode.
						RemoveViewMode(ref sLibDevName);
						if (UseVisioSymbols)
						{
							if (GetShape(Conversions.ToInteger(rsDevices.Fields["Shape ID"].Value)))
							{
								dev = drw.CreateUserDevice(mImport.ValidateName(ref sLibDevName), ShapeFile);
								if (dev != null)
								{
									dblCounter++;
									dev.Shape.SetPosition(Conversions.ToDouble(rsDevices.Fields["Shape Size X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Size Y"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position Y"].Value), measurementUnits.UNITS_OF_MILLIMETERS);
								}
							}
							else
							{
								oGui.PrintMessage("Device conversion failed - " + sNifLibDevName);
							}
						}		
						else
						{
							// LibDevSearch is cleared for each record, so a device is looked up
							// here when no earlier lookup for this shape found one.
							if (Operators.CompareString(Information.TypeName(LibDevSearch), "Nothing", false) == 0)
							{
								oKey = sLibDevName;
								LibDevSearch = (NDevice)DB.Devices.Item(ref oKey);
								sLibDevName = Conversions.ToString(oKey);
							}
							
							if (LibDevSearch != null)
							{
								// If the created library device has no shape, the extracted
								// picture is placed instead; otherwise its own shape is positioned
								// and switched to the saved view.
								dev = drw.CreateDevice(ref LibDevSearch);
								currShape = dev.Shape;
								if (currShape == null)
								{
									if (GetShape(Conversions.ToInteger(rsDevices.Fields["Shape ID"].Value)))
									{
										currShape = (NShape)drw.CreatePictureShape(ShapeFile);
										currShape.SetPosition(Conversions.ToDouble(rsDevices.Fields["Shape Size X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Size Y"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position Y"].Value), measurementUnits.UNITS_OF_MILLIMETERS);
									}
									else
									{
										oGui.PrintMessage("Device conversion failed - " + sNifLibDevName);
									}
								}
								else
								{
									dev.Shape.SetPosition(Conversions.ToDouble(rsDevices.Fields["Shape Size X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Size Y"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position Y"].Value), measurementUnits.UNITS_OF_MILLIMETERS);
									// GetView maps the saved mode to a view id, with the front
									// view as fallback.
									dev.ActiveView = (viewID)Conversions.ToInteger(GetView(ref sViewMode));
								}
							}
							else
							{
								//If no lib device is found, create a user device
								dev = drw.CreateUserDevice(mImport.ValidateName(ref sLibDevName), ShapeFile);
								if (dev != null)
								{
									dblCounter++;
									dev.Shape.SetPosition(Conversions.ToDouble(rsDevices.Fields["Shape Size X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Size Y"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position Y"].Value), measurementUnits.UNITS_OF_MILLIMETERS);
								}
							}
						}
						bShowText = true;
						nSizeX = 0f;
						nSizeY = 0f;
						nPosX = 0f;
						nPosY = 0f;
						nAngle = 0f;
						ProcessText(ref drw, ref Attr, ref bShowText, ref nSizeX, ref nSizeY, ref nPosX, ref nPosY, ref nAngle);
						// DevMap is keyed by Device ID; VB Collection.Add throws on a duplicate
						// key, so a repeated Device ID in one drawing raises out of this method.
						DevMap.Add(dev, Conversions.ToString(rsDevices.Fields["Device ID"].Value), null, null);
						break;
					// Components are not drawn here; the ones queued in bladeCollection are placed
					// after the loop by InsertComponents.
					case mUtils.eDeviceTypes.DeviceTypeComponent:
						ShapeProgress = 200;
						break;
					case mUtils.eDeviceTypes.DeviceTypeCustomizedComponent:
						//Should never reach here!!!
						break;
					case mUtils.eDeviceTypes.DeviceTypeSubnet:
						ShapeProgress = 300;
						oGui.PrintMessage(DateAndTime.TimeString + " - Processing Device..." + sNifLibDevName);
						
						//Devtype_subnet
						oSubNet = Proj.CreateSubnet("203.0.113.0", "255.255.255.0");
						// A zero return from AddSubnet skips the rest, so that subnet is neither
						// named, mapped nor positioned.
						if (drw.AddSubnet(ref oSubNet) != 0)
						{
							currShape = oSubNet.Shape;
							sNifLibDevName = Strings.Format(rsDevices.Fields["Device Name"].Value, "");
							// Formatting with an empty pattern turns the field into text; an empty
							// name is logged as a failed conversion.
							if (Operators.CompareString(sNifLibDevName, "", false) != 0)
							{
								oSubNet.Name = sNifLibDevName;
								DevMap.Add(oSubNet, Strings.Format(rsDevices.Fields["Device ID"].Value, ""));
								currShape.SetPosition(Conversions.ToDouble(rsDevices.Fields["Shape Size X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Size Y"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position Y"].Value), measurementUnits.UNITS_OF_MILLIMETERS);
								NCollection oSubnetShapes = currShape[shapeFilter.ALL_SHAPES];
								oKey = 0;
								// The first shape inside the subnet is laid out by late binding.
								// Its width is Size X times 2.5, its height 10, x comes from Shape
								// Position X, and y is Position Y plus half of Size Y plus 5. Size
								// X 40, Size Y 20 and Position Y 100 give width 100 and y 115.
								NewLateBinding.LateCall(oSubnetShapes.Item(ref oKey), null, "SetPosition", new object[] { Operators.MultiplyObject(rsDevices.Fields["Shape Size X"].Value, 2.5), 10, rsDevices.Fields["Shape Position X"], Operators.AddObject(Operators.AddObject(rsDevices.Fields["Shape Position Y"].Value, Operators.DivideObject(rsDevices.Fields["Shape Size Y"].Value, 2)), 5) }, null, null, null, true);
							}
							else
							{
								oGui.PrintMessage("Device conversion failed - " + sNifLibDevName);
							}
						}
						break;
					case mUtils.eDeviceTypes.DeviceTypeVlan:
						break;
					// Symbols and lines: with UseVisioSymbols, a user device named after the
					// library name, or after the device name when that is empty, is tried first,
					// and a picture shape is used if that fails. Otherwise the picture is placed
					// directly.
					case mUtils.eDeviceTypes.DeviceTypeSymbol:
					case mUtils.eDeviceTypes.DeviceTypeLine:
						ShapeProgress = 500;
						oGui.PrintMessage(DateAndTime.TimeString + " - Processing shape ..." + sNifLibDevName);
						if (UseVisioSymbols)
						{
							if (GetShape(Conversions.ToInteger(rsDevices.Fields["Shape ID"].Value)))
							{
								sSymbolName = Conversions.ToString(Interaction.IIf(Operators.CompareString(sLibDevName, "", false) == 0, sNifLibDevName, sLibDevName));
								dev = drw.CreateUserDevice(mImport.ValidateName(ref sSymbolName), ShapeFile);
								if (dev != null)
								{
									dblCounter++;
									dev.Shape.SetPosition(Conversions.ToDouble(rsDevices.Fields["Shape Size X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Size Y"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position Y"].Value), measurementUnits.UNITS_OF_MILLIMETERS);
								}
								else
								{
									currShape = (NShape)drw.CreatePictureShape(ShapeFile);
									if (currShape != null)
										currShape.SetPosition(Conversions.ToDouble(rsDevices.Fields["Shape Size X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Size Y"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position Y"].Value), measurementUnits.UNITS_OF_MILLIMETERS);
								}
							}
							else
							{
								oGui.PrintMessage("Device conversion failed - " + sNifLibDevName);
							}
						}
						else
						{
							if (GetShape(Conversions.ToInteger(rsDevices.Fields["Shape ID"].Value)))
							{
								currShape = (NShape)drw.CreatePictureShape(ShapeFile);
								if (currShape != null)
									currShape.SetPosition(Conversions.ToDouble(rsDevices.Fields["Shape Size X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Size Y"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position Y"].Value), measurementUnits.UNITS_OF_MILLIMETERS);
							}
							else
							{
								oGui.PrintMessage("Device conversion failed ");
							}
						}
						break;
					case mUtils.eDeviceTypes.DeviceTypeText:
						oGui.PrintMessage(DateAndTime.TimeString + " - Processing Label..." + sNifLibDevName);
						ShapeProgress = 600;
						bShowText = true;
						nSizeX = Conversions.ToSingle(rsDevices.Fields["Shape Size X"].Value);
						nSizeY = Conversions.ToSingle(rsDevices.Fields["Shape Size Y"].Value);
						nPosX = Conversions.ToSingle(rsDevices.Fields["Shape Position X"].Value);
						nPosY = Conversions.ToSingle(rsDevices.Fields["Shape Position Y"].Value);
						// Unlike link and device labels, a text row passes its own size, position
						// and the row angle to ProcessText.
						ProcessText(ref drw, ref Attr, ref bShowText, ref nSizeX, ref nSizeY, ref nPosX, ref nPosY, ref angle);
						break;
					case mUtils.eDeviceTypes.DeviceTypeFreeShape:
						ShapeProgress = 700;
						oGui.PrintMessage(DateAndTime.TimeString + " - Processing Device..." + sNifLibDevName);
						if (UseVisioSymbols)
						{
							if (GetShape(Conversions.ToInteger(rsDevices.Fields["Shape ID"].Value)))
							{
								dev = drw.CreateUserDevice(mImport.ValidateName(ref sLibDevName), ShapeFile);
								if (dev != null)
								{
									dblCounter++;
									dev.Shape.SetPosition(Conversions.ToDouble(rsDevices.Fields["Shape Size X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Size Y"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position Y"].Value), measurementUnits.UNITS_OF_MILLIMETERS);
								}
							}
							else
							{
								oGui.PrintMessage("Device conversion failed - " + sNifLibDevName);
							}
						}
						else
						{
							if (GetShape(Conversions.ToInteger(rsDevices.Fields["Shape ID"].Value)))
							{
								currShape = (NShape)drw.CreatePictureShape(ShapeFile);
								if (currShape != null)
									currShape.SetPosition(Conversions.ToDouble(rsDevices.Fields["Shape Size X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Size Y"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position Y"].Value), measurementUnits.UNITS_OF_MILLIMETERS);
							}
							else
							{
								oGui.PrintMessage("Device conversion failed ");
							}
						}
						break;
					case mUtils.eDeviceTypes.DeviceTypeDrwShortcut:
						ShapeProgress = 800;
						oGui.PrintMessage(DateAndTime.TimeString + " - Processing Device..." + sNifLibDevName);
						if (GetShape(Conversions.ToInteger(rsDevices.Fields["Shape ID"].Value)))
						{
							currShape = (NShape)drw.CreatePictureShape(ShapeFile);
							if (currShape != null)
								currShape.SetPosition(Conversions.ToDouble(rsDevices.Fields["Shape Size X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Size Y"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position Y"].Value), measurementUnits.UNITS_OF_MILLIMETERS);
						}
						else
						{
							oGui.PrintMessage("Device conversion failed ");
						}
						break;
					// Sub-drawing rows need no shape here; MakeChildrenDrawings creates the
					// sub-drawings.
					case mUtils.eDeviceTypes.DeviceTypeSubDrawing:
						//Nothing to handle. Recall MakeChildrenDrawings
						break;
					// Any other type is imported as a picture only.
					default:
						oGui.PrintMessage(DateAndTime.TimeString + " - Processing Device..." + sNifLibDevName);
						if (GetShape(Conversions.ToInteger(rsDevices.Fields["Shape ID"].Value)))
						{
							currShape = (NShape)drw.CreatePictureShape(ShapeFile);
							currShape.SetPosition(Conversions.ToDouble(rsDevices.Fields["Shape Size X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Size Y"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position X"].Value), Conversions.ToDouble(rsDevices.Fields["Shape Position Y"].Value), measurementUnits.UNITS_OF_MILLIMETERS);
						}
						else
						{
							oGui.PrintMessage("Device conversion failed ");
						}
						break;
				} //End select

				// Shapes on layer 0 are collected for ArrangeBackgroundShape; only rows whose case
				// set currShape take part.
				if (Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectEqual(rsDevices.Fields["Layer"].Value, 0, false), Operators.CompareString(Information.TypeName(currShape), "Nothing", false) != 0)))
					BackPageMap.Add(currShape);

				ShapeProgress = 1000;

				ShapeProgress = 1200;
				//Go to next record
				rsDevices.MoveNext();
			}
			rsDevices = null;

			// Links are made only after every device of the drawing is in DevMap, and queued
			// components are inserted after the links.
			MakeLinks(ref pDrawingID);

			if (!(bladeCollection is null))
			{
				InsertComponents(ref pDrawingID, ref drw, ref bladeCollection);
			}

			bladeCollection = null;
		} //End ProcessShapes

		/// <summary>
		/// Matching is case-insensitive through UCase; "Custom 2", "Blade", an empty mode and
		/// anything unknown all give the front view.
		/// </summary>
		private static object GetView(ref string ShapeView)
		{
			viewID aResult;
			switch (Strings.UCase(ShapeView))
			{
				case "FRONT":
					aResult = viewID.FRONT_VIEW_ID;
					break;
				case "REAR":
					aResult = viewID.REAR_VIEW_ID;
					break;
				case "SCHEMATIC":
					aResult = viewID.SCHEMATIC_VIEW_ID;
					break;
				case "CUSTOM 1":
					aResult = viewID.USER1_VIEW_ID;
					break;
				default:
					aResult = viewID.FRONT_VIEW_ID;
					break;
			}
			return aResult;
		} //GetView

		/// <summary>
		/// Strips apostrophes, CR, LF, hyphens and colons but keeps spaces, so "Sw-1: A" becomes
		/// "Sw1 A".
		/// </summary>
		private static string ValidateName(ref string ShapeName)
		{
			string sConvertedName = Strings.Replace(ShapeName, "'", "", 1, -1, CompareMethod.Binary);
			sConvertedName = Strings.Replace(sConvertedName, "\r", "", 1, -1, CompareMethod.Binary);
			sConvertedName = Strings.Replace(sConvertedName, "\n", "", 1, -1, CompareMethod.Binary);
			sConvertedName = Strings.Replace(sConvertedName, "-", "", 1, -1, CompareMethod.Binary);
			sConvertedName = Strings.Replace(sConvertedName, ":", "", 1, -1, CompareMethod.Binary);
			return sConvertedName;
		}

		//This function return the view mode of the current shape! (Front/Rear/Schematic)
		public static string RemoveViewMode(ref string pLibDeviceName)
		{
			// Cuts the first matching view suffix off the name in place and returns the mode it
			// maps to; with no match it returns "" and leaves the name unchanged.
			string sViewMode = "";
			// Patterns are tried in array order and matched case-insensitively anywhere in the
			// name. The loop stops at the first hit because len becomes non-zero. "(Vertical)" and
			// "- Blade" both map to "Blade".
			string[] aPatterns = { "- Front", "- Rear", "- Schematic", "- Custom 1", "- Custom 2", "(Front)", "(Rear)", "(Vertical)", "- Blade", "- autoblade" };
			string[] aModes = { "Front", "Rear", "Schematic", "Custom 1", "Custom 2", "Front", "Rear", "Blade", "Blade", "autoblade" };
			int len = 0;
			for (int k = 0; k < aPatterns.Length && len == 0; k++)
			{
				len = Strings.InStr(Strings.UCase(pLibDeviceName), Strings.UCase(aPatterns[k]), CompareMethod.Binary);
				if (len > 0)
					sViewMode = aModes[k];
			}
			if (len > 0)
				pLibDeviceName = Strings.Trim(Strings.Left(pLibDeviceName, len - 1));
			return sViewMode;
		} //RemoveViewMode
		
		
		//This function try to guess if the device is a shape (and hence convert it to LibDevice)
		//It uses the Visio symbols from NFChassis
		private static mUtils.eDeviceTypes RecognizeDeviceType(ref mUtils.eDeviceTypes pDeviceType, ref Recordset pDevicesRS, ref string pReturnedLibDeviceName, ref string pReturnedSecondOption, ref string pReturnedThirdOption, ref Collection CompCollection1)
	{
		// Resolves a device with no library match through the Visio mapping database, using the
		// module fields sLibDeviceName and sShapeTypeDesc as scratch. A mapped name with shape
		// type "1" becomes a queued component, any other mapped name a mapped device, and no
		// mapping a symbol.
		mUtils.eDeviceTypes aResult = pDeviceType;
			Recordset LibDevicesRecordset;
			mUtils.eDeviceTypes DevType = pDeviceType;
			sLibDeviceName = pReturnedLibDeviceName;
			ComponentForChassis component;
			Recordset rs = pDevicesRS;


			// A blank library name skips the lookup and leaves the NIF Library Devices table
			// untouched.
			if (Strings.Trim(sLibDeviceName) != "")
			{
				pReturnedSecondOption = "";
				sShapeTypeDesc = "";
				// SearchELTERIXShape returns the mapped library name, or "" when the shape is unknown,
				// and fills the second option and shape type.
				sLibDeviceName = mUtils.SearchELTERIXShape(ref VisioConDB, sLibDeviceName, ref pReturnedSecondOption, ref sShapeTypeDesc);
				//Visio symbol, store it!
				if (Operators.CompareString(sLibDeviceName, "", false) != 0)
				{
					//Note: NFChasis contains older devices used by both versions (logical devices and chassis)
					if (Strings.LCase(sShapeTypeDesc) == "1")
					{
						//It's a component !!!!!!!!!!
						if (null == CompCollection1)
						{
							CompCollection1 = new Collection();
						}
						// The component is built from the row's geometry and the mapped name, and
						// DevType becomes Component, so the caller's switch draws nothing for it.
						component = new ComponentForChassis();
						component.CreateComponent(ref sLibDeviceName, Conversions.ToSingle(rs.Fields["Shape Position X"].Value), Conversions.ToSingle(rs.Fields["Shape Position Y"].Value), Conversions.ToSingle(rs.Fields["Shape Size X"].Value), Conversions.ToSingle(rs.Fields["Shape Size Y"].Value), Conversions.ToInteger(rs.Fields["Device ID"].Value), Conversions.ToInteger(rs.Fields["Shape ID"].Value), Conversions.ToString(rs.Fields["Library Device Name"].Value));

						if (component != null)
						{
							CompCollection1.Add(component);
						}

						DevType = mUtils.eDeviceTypes.DeviceTypeComponent;
					}
				}
				// A second option from the mapping is written back into the NIF Library Devices
				// row that still has the original name, renaming that row to the mapped name.
				// Quotes are doubled for the SQL, so A'B is searched as A''B.
				if (Operators.CompareString(pReturnedSecondOption, "", false) != 0)
				{
					//Associate NFChassis shape with the logical device from the client
					LibDevicesRecordset = NIFDB.OpenRecordset("SELECT * FROM [Library Devices] WHERE([Library Device Name] = '" + Strings.Replace(pReturnedLibDeviceName, "'", "''", 1, -1, CompareMethod.Binary) + "');", RecordsetTypeEnum.dbOpenDynaset, Missing.Value, Missing.Value);
					if (!LibDevicesRecordset.EOF)
					{
						LibDevicesRecordset.Edit();
						LibDevicesRecordset.Fields["Library Device Name"].Value = sLibDeviceName;
						LibDevicesRecordset.Fields["Second Option"].Value = pReturnedSecondOption;
						LibDevicesRecordset.Update((int)UpdateTypeEnum.dbUpdateRegular, false);
					
					}
					mUtils.CloseRecordset(ref LibDevicesRecordset);
				}
			}
			// The caller's name is overwritten only when a mapping was found; a failed lookup
			// leaves it as it was read from the row.
			if (Operators.CompareString(sLibDeviceName, "", false) == 0)
				DevType = mUtils.eDeviceTypes.DeviceTypeSymbol;
			else
			{
				pReturnedLibDeviceName = sLibDeviceName;
				if (DevType != mUtils.eDeviceTypes.DeviceTypeComponent)
					DevType = mUtils.eDeviceTypes.DeviceTypeMappedDevice;
			}
			// A mapped device whose row Angle is not 0 is imported as a symbol instead; components
			// keep their type whatever the angle.
			if (Conversions.ToBoolean(Operators.AndObject(DevType == mUtils.eDeviceTypes.DeviceTypeMappedDevice, Operators.CompareObjectNotEqual(rs.Fields["Angle"].Value, 0, false))))
				DevType = mUtils.eDeviceTypes.DeviceTypeSymbol;
			rs = null;
			aResult = DevType;
			return aResult;
		} //RecognizeDeviceType
		
		//This function returns True if it succeed to find the pShapeID in the collection.
		//Otherwise - returns False
		private static bool CheckShapeInCollection(int pShapeID)
		{
			Information.Err().Clear();
			bool bResult = default;
			try
			{
				bResult = false;
				// Reading a missing key from a VB Collection throws, and the catch turns that into
				// false; a present key reaches the true assignment.
				object o = RuntimeHelpers.GetObjectValue(DevMap[Conversions.ToString(pShapeID)]);
				bResult = true;
			}
			catch (Exception e1)
			{
				ProjectData.SetProjectError(e1);
				ProjectData.ClearProjectError();
			}
			return bResult;
		} //CheckShapeInCollection

		//This function:
		//1. Search the shape and try to find it in the NFChassis table.
		//2. If found, it will save the shape picture in the file pointed by shpID.
		//3. It will return false if the shape is not found.
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		private static bool GetShape(int shpID)
	{
		bool bResult = default;
		Information.Err().Clear();
		try
		{
			bResult = false;
			string strType;
			int lngLen;
			int lngOffset;

			// Extracted pictures go to a fixed NIFPictures folder under the temp path; a trailing
			// backslash, if present, is removed so that file names can be appended with one.
			string sTmpPath = Path.GetTempPath() + "\\NIFPictures";
			if (Strings.Right(sTmpPath, 1) == "\\")
				sTmpPath = Strings.Left(sTmpPath, Strings.Len(sTmpPath) - 1);

			// A Shape ID of 0 returns false without touching any file.
			if (shpID == 0)
				return bResult;
			string sPath;
			if (bComeFromVExport == true)
			{
				sPath = Path.GetTempPath();
				// For a Visio export import, pictures are first sought as <id>.emf, then as
				// <id>.jpg, in the NIFPictures folder of the upper-cased temp path with
				// IMPORTFROMNIF replaced by VExportToNIF; that folder is remembered in
				// sPicturesFolder for CloseNIFfile.
				sPath = Strings.Replace(Strings.UCase(sPath), "IMPORTFROMNIF", "VExportToNIF", 1, -1, CompareMethod.Binary);
				if (FileSystem.Dir(sPath, FileAttribute.Directory) != "")
				{
					if (FileSystem.Dir(sPath + "\\NIFPictures", FileAttribute.Directory) != "")
					{
						sPicturesFolder = sPath + "\\NIFPictures\\";
						if (FileSystem.Dir(sPicturesFolder + Conversions.ToString(shpID) + ".emf", FileAttribute.Normal) != "")
						{
							ShapeFile = sPicturesFolder + Conversions.ToString(shpID) + ".emf";
							bResult = true;
							return bResult;
						}
						else
						{
							if (FileSystem.Dir(sPicturesFolder + Conversions.ToString(shpID) + ".jpg", FileAttribute.Normal) != "")
							{
								ShapeFile = sPicturesFolder + Conversions.ToString(shpID) + ".jpg";
								bResult = true;
								return bResult;
							}
						}
					}
				}
			}

			// Otherwise the shared NIFShapes recordset is rewound and scanned for the Shape ID, so
			// every call moves its cursor.
			Recordset dbRecord2 = NIFShapes;
			if (!(dbRecord2.EOF & dbRecord2.BOF))
				dbRecord2.MoveFirst();
			for (; !dbRecord2.EOF; dbRecord2.MoveNext())
			{
				if (Operators.ConditionalCompareObjectEqual(dbRecord2.Fields["Shape ID"].Value, shpID, false))
				{
					strType = Conversions.ToString(dbRecord2.Fields["Shape Type"].Value);
					// The extension follows Shape Type: "emf" and "jpg" are kept, and anything
					// else is written as .wmf. The file is overwritten on each call, so ShapeFile
					// is valid only until the next GetShape.
					ShapeFile = sTmpPath + "\\temp.wmf";
					if (Operators.CompareString(strType, "emf", false) == 0)
						ShapeFile = sTmpPath + "\\temp.emf";
					if (Operators.CompareString(strType, "jpg", false) == 0)
						ShapeFile = sTmpPath + "\\temp.jpg";
					if (FileSystem.Dir(ShapeFile, FileAttribute.Normal) != "")
						File.Delete(ShapeFile);
					lngOffset = 0;
					// The whole Shape blob is read in one GetChunk call and written through file
					// number 1, which must not be open elsewhere at that moment.
					lngLen = NIFShapes.Fields["Shape"].FieldSize;
					byte[] arr = new byte[10 + lngLen + 1];
					FileSystem.FileOpen(1, ShapeFile, OpenMode.Binary);
					arr = (byte[])NIFShapes.Fields["Shape"].GetChunk(lngOffset, lngLen);
					FileSystem.FilePut(1, arr);
					FileSystem.FileClose(1);
					bResult = true;
					break;
				}
			}
			dbRecord2 = null;
		}
		catch (Exception e1)
		{
			ProjectData.SetProjectError(e1);
			ProjectData.ClearProjectError();
		}
		return bResult;
		}
		
		//Clear all the Spaces from the string
		public static object ClearSpaces(ref string ST)
		{
			object aResult = null;
			short i;
			string s;
			// Removes every space and '#', so "A #1 B" gives "A1B"; the result is returned as an
			// object.
			if (!Information.IsDBNull(ST))
			{
				s = "";
				var loopTo = (short)Strings.Len(ST);
				for (i = 1; i <= loopTo; i++)
				{
					if (Operators.CompareString(Strings.Mid(ST, i, 1), " ", false) != 0 & Operators.CompareString(Strings.Mid(ST, i, 1), "#", false) != 0)
						s = s + Strings.Mid(ST, i, 1);
				}
				aResult = s;
			}
			return aResult;
		}

		public static float Measure(ref float n)
		{
			// Clamps values below 1 up to 1, so 0.4 gives 1 and 12.5 stays 12.5.
			float aResult = n;
			if (aResult < 1)
				aResult = 1;
			return aResult;
		}

		//This function will calc the shape's dimension in milimetr
		public static double MeasureInchMil(ref double n)
		{
			
			// Converts inches to millimetres: 2 gives 50.8.
			return n * 25.4;
		}
		
		public static object MeasureMilInch(ref float n)
		{
			// Converts millimetres to inches: 25.4 gives about 1.0.
			return n * 0.0393701;
		}

		private static object CheckPBValue(ref int s)
		{
			// Returns s when it is positive and 1 otherwise. For 7, the first term is (-7)*(-1) =
			// 7 and the second is 0. For 0, the first term is 0 and subtracting -1 gives 1.
			return ((0 - s)*(-(s > 0 ? 1 : 0)) - (-(s <= 0 ? 1 : 0)));
		}

		//This function will close the NIF file
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		private static bool CloseNIFfile()
		{
			bool bResult = default;
			Information.Err().Clear();
			try
			{
				bResult = false;
				// Each database is closed only while it is still set, and is then cleared, so a
				// second call leaves them alone.
				if (Operators.CompareString(Information.TypeName(NIFDB), "Nothing", false) != 0)
				{
					NIFDB.Close();
					NIFDB = null;
				}
				if (Operators.CompareString(Information.TypeName(VisioConDB), "Nothing", false) != 0)
				{
					VisioConDB.Close();
					VisioConDB = null;
				}
				// After a Visio export import, the files in the pictures folder used by GetShape
				// are deleted as well.
				if (bComeFromVExport == true & Operators.CompareString(sPicturesFolder, "", false) != 0)
					FileSystem.Kill(sPicturesFolder + "\\*.*");
				bResult = true;
			}
			catch (Exception e1)
			{
				ProjectData.SetProjectError(e1);
				ProjectData.ClearProjectError();
			}
			return bResult;
		} //CloseNIFfile

		//This function set all the background shape (in level 0) to the back
		private static void ArrangeBackgroundShape()
		{
			Information.Err().Clear();
			try
			{
				NShape currShape;
				var loopTo = BackPageMap.Count;
				// Runs from the last collected shape to the first, so after all the MoveToBack
				// calls the first collected shape is backmost and the collected shapes keep their
				// relative order.
				for (int lngCount = loopTo; lngCount >= 1; lngCount--)
				{
					currShape = (NShape)BackPageMap[lngCount];
					currShape.MoveToBack();
				}
			}
			catch (Exception e1)
			{
				ProjectData.SetProjectError(e1);
				ProjectData.ClearProjectError();
			}
		} //ArrangeBackgroundShape

		//This function:
		//1. Insert the components.
		private static void InsertComponents(ref short ParentDrw, ref NDrawing drw, ref Collection compcollection)
		{
			Information.Err().Clear();
			Recordset AttrRecordset;
			ComponentForChassis component;
			NShape currShape;
			string sLibDevName;
			short i;
			short NumOfComponents;
			int nCount;
			bool bShowText;
			float nSizeX, nSizeY, nPosX, nPosY, nAngle;
			AttrRecordset = null;
			try
			{
				// Items are read by 1-based index; the progress bar is switched to components and
				// reset on the first item only.
				NumOfComponents = Conversions.ToShort(compcollection.Count);
				for (i = 1; i <= NumOfComponents; i++)
				{
					if (i == 1)
					{
						My.MyProject.Forms.fProgBar.lblActionDesc.Text = "Components:";
						nCount = compcollection.Count;
						My.MyProject.Forms.fProgBar.ProgBarDevices.Maximum = Conversions.ToInteger(CheckPBValue(ref nCount));
						My.MyProject.Forms.fProgBar.ProgBarDevices.Value = 0;
					}
					My.MyProject.Forms.fProgBar.ProgBarDevices.Value = My.MyProject.Forms.fProgBar.ProgBarDevices.Value + 1;
					My.MyProject.Forms.fProgBar.txtDevicesPercent.Text = Conversions.ToString(Conversion.Int(100 * My.MyProject.Forms.fProgBar.ProgBarDevices.Value / (double)My.MyProject.Forms.fProgBar.ProgBarDevices.Maximum)) + "%";
					System.Windows.Forms.Application.DoEvents();
					object bResult = false;
					//Create the component
					component = (ComponentForChassis)compcollection[(int)i];
					//Visio Text
					sLibDevName = component.VisioName;
					// The stripped name is used only in the log message below.
					RemoveViewMode(ref sLibDevName);
					
					oGui.PrintMessage(DateAndTime.TimeString + " - Processing Component..." + sLibDevName);

					System.Windows.Forms.Application.DoEvents();
					
					// DrawComponent is tried first; only when it returns false is the extracted
					// picture placed at the component's stored size and position.
					bResult = component.DrawComponent(ref drw);
					if (Conversions.ToBoolean(Operators.NotObject(bResult)))
					{
						if (GetShape(component.ShapeID))
						{
							AttrRecordset = NIFDB.OpenRecordset("SELECT * FROM Attributes WHERE Attributes.[Device ID]=" + Conversion.Str(component.GetDeviceId), RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Missing.Value);
							//Load shape to drawing
							currShape = (NShape)drw.CreatePictureShape(ShapeFile);
							currShape.SetPosition(component.SizeToX, component.SizeToY, component.PosX, component.PosY, measurementUnits.UNITS_OF_MILLIMETERS);
							// Attribute text is added only when the device has attribute rows.
							if (!AttrRecordset.EOF)
							{
								bShowText = true;
								nSizeX = 0f;
								nSizeY = 0f;
								nPosX = 0f;
								nPosY = 0f;
								nAngle = 0f;
								ProcessText(ref drw, ref AttrRecordset, ref bShowText, ref nSizeX, ref nSizeY, ref nPosX, ref nPosY, ref nAngle);
							}
						}
						else
						{
							oGui.PrintMessage("Device conversion failed - " + sLibDevName);
						}
					}
				}
				mUtils.CloseRecordset(ref AttrRecordset);
			}
			catch (Exception e1)
			{
				ProjectData.SetProjectError(e1);
				object sError = "Process Shapes: " + Environment.NewLine + Information.Err().Description;
				string sModule = "mImport.bas";
				string sProcedure = "AddComponents";
				MsgBoxStyle nStyle = MsgBoxStyle.Critical;
				string sTitle = "Error While converting from NIF File";
				bool bShowError = true;
				short nLine = -1;
				string sPrefix = "Error Description  : ";
				string sLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref sError, ref sModule, ref sProcedure, ref nStyle, ref sTitle, ref bShowError, ref nLine, ref sPrefix, ref sLogFile);
				ProjectData.ClearProjectError();
			}
		} //InsertComponents

		/// <summary>
		/// Handles each row of the drawing whose Device Type equals 2. The library component named
		/// by the row, without its view suffix, is attached to the device hit at the row's
		/// position. When there is no such component, or no device is hit, a picture with its
		/// attribute text is placed instead.
		/// </summary>
		private static void AddComponents(ref short ParentDrw, ref NDrawing drw)
	{
			Information.Err().Clear();

			Recordset LibDevicesRs;
			Recordset AttrRecordset;
			Recordset rs;
			NDevice libDevice;

			NShape currShape;

			string sDevName;
			string sLibDevName;
			string sViewMode;
			double CompPosX = default, CompPosY = default;
			bool bResult;
			int nCount;
			object oKey;
			bool bShowText;
			float nSizeX, nSizeY, nPosX, nPosY, nAngle;

			LibDevicesRs = null;
			AttrRecordset = null;
			rs = null;
		try
		{
				rs = NIFDB.OpenRecordset("SELECT * FROM [Devices] WHERE (([Parent ID] = " + Conversions.ToString(ParentDrw) + ")) AND ([Device Type] = " + Conversions.ToString(2) + ");", RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Missing.Value);
				if (!(rs.EOF & rs.BOF))
				{
					My.MyProject.Forms.fProgBar.lblActionDesc.Text = "Components:";
					rs.MoveLast();
					rs.MoveFirst();
					nCount = rs.RecordCount;
					My.MyProject.Forms.fProgBar.ProgBarDevices.Maximum = Conversions.ToInteger(CheckPBValue(ref nCount));
					My.MyProject.Forms.fProgBar.ProgBarDevices.Value = 0;
				}
				while (!rs.EOF)
				{
					My.MyProject.Forms.fProgBar.ProgBarDevices.Value = My.MyProject.Forms.fProgBar.ProgBarDevices.Value + 1;
					My.MyProject.Forms.fProgBar.txtDevicesPercent.Text = Conversions.ToString(Conversion.Int(100 * My.MyProject.Forms.fProgBar.ProgBarDevices.Value / (double)My.MyProject.Forms.fProgBar.ProgBarDevices.Maximum)) + "%";
					System.Windows.Forms.Application.DoEvents();
					sDevName = Conversions.ToString(Operators.ConcatenateObject("", rs.Fields["Device Name"].Value));
					sLibDevName = Conversions.ToString(Operators.ConcatenateObject("", rs.Fields["Library Device Name"].Value));
					bResult = false;
					
					oGui.PrintMessage(DateAndTime.TimeString + " - Processing Component..." + sDevName);

					sViewMode = sLibDevName;
					RemoveViewMode(ref sViewMode);
					
					// The lookup key is this row's library name without its view mode.
					oKey = sViewMode;
					// The component is looked up by the stripped name, and the key read back
					// replaces that name before AddComponent is called.
					libDevice = (NDevice)DB.Components.Item(ref oKey);
					sViewMode = Conversions.ToString(oKey);
					// The position is taken only for rows with a library name; otherwise the
					// values from the previous row, or 0 on the first row, stay in place.
					if (Operators.CompareString(sLibDevName, "", false) != 0)
					{
						CompPosX = Conversions.ToDouble(rs.Fields["Shape Position X"].Value);
						CompPosY = Conversions.ToDouble(rs.Fields["Shape Position Y"].Value);
					}
					if (libDevice != null)
						bResult = AddComponent(ref CompPosX, ref CompPosY, ref libDevice, ref sViewMode, ref drw);

					System.Windows.Forms.Application.DoEvents();
					if (!bResult)
					{
						if (GetShape(Conversions.ToInteger(rs.Fields["Shape ID"].Value)))
						{
							AttrRecordset = NIFDB.OpenRecordset("SELECT * FROM Attributes WHERE (Attributes.[Device ID]=" + Conversions.ToString(Operators.ConcatenateObject(rs.Fields["Device ID"].Value, ")")) + ";", RecordsetTypeEnum.dbOpenSnapshot, RecordsetOptionEnum.dbReadOnly, Missing.Value);
							//Load shape to drawing
							currShape = (NShape)drw.CreatePictureShape(ShapeFile);
							currShape.SetPosition(Conversions.ToDouble(rs.Fields["Shape Size X"].Value), Conversions.ToDouble(rs.Fields["Shape Size Y"].Value), Conversions.ToDouble(rs.Fields["Shape Position X"].Value), Conversions.ToDouble(rs.Fields["Shape Position Y"].Value), measurementUnits.UNITS_OF_MILLIMETERS);
							if (!AttrRecordset.EOF)
							{
								bShowText = true;
								nSizeX = 0f;
								nSizeY = 0f;
								nPosX = 0f;
								nPosY = 0f;
								nAngle = 0f;
								ProcessText(ref drw, ref AttrRecordset, ref bShowText, ref nSizeX, ref nSizeY, ref nPosX, ref nPosY, ref nAngle);
							}
						}
						else
						{
							oGui.PrintMessage("Device conversion failed - " + sDevName);
						}
					}
					rs.MoveNext();
				}
				mUtils.CloseRecordset(ref AttrRecordset);
				mUtils.CloseRecordset(ref rs);
				mUtils.CloseRecordset(ref LibDevicesRs);
		}
		catch (Exception e1)
		{
			ProjectData.SetProjectError(e1);
			object sError = "Process Shapes: " + Environment.NewLine + Information.Err().Description;
			string sModule = "mImport.bas";
			string sProcedure = "AddComponents";
			MsgBoxStyle nStyle = MsgBoxStyle.Critical;
			string sTitle = "Error While converting from NIF File";
			bool bShowError = true;
			short nLine = -1;
			string sPrefix = "Error Description  : ";
			string sLogFile = "Errors.Txt";
			mUtils.ErrorMsgLog(ref sError, ref sModule, ref sProcedure, ref nStyle, ref sTitle, ref bShowError, ref nLine, ref sPrefix, ref sLogFile);
			ProjectData.ClearProjectError();
		}
	} //AddComponents
		
		/// <summary>
		/// Connects through a fixed DSN; a Connect status of 0 is reported as success.
		/// </summary>
		private static bool OpenMapDevicesAccessDB()
	{
		short db_result;

	    int hEnv = 0;
		string db_driver;

		//Adding the name of the DSN name to this string!!!!!!!!!!!!s
		db_driver = "DSN=NXLib;UID='';PWD=<password>";
		db_result = mUtils.Connect(ref hEnv, ref db_driver);
		oGui.PrintMessage(DateAndTime.TimeString + "after Connect" + Conversions.ToString(db_result));
		
		if (db_result == 0 )  return true;
		else return false;
	} //OpenMapDevicesAccessDB
		
		/// <summary>
		/// Logs the status and maps 0 to true.
		/// </summary>
		private static bool OpenMapDevicesSQLiteDB()
	{
		bool bResult;
		short db_result = 1;

	    int hEnv = 0;
		string db_driver;
		
		bResult = false;
		
		db_driver = "Driver={SQLite3 ODBC Driver};Database=c:\\lib.sqlite;Version=3;Cache Size=50000;" ;
		
		db_result = 0 ;
		
		oGui.PrintMessage(DateAndTime.TimeString + "after Connect" + Conversions.ToString(db_result));
		
		if (db_result == 0 ) bResult = true;
		else bResult = false ;
		return bResult;
	} //OpenMapDevicesSQLiteDB
		
		
	//This function will mach two instances of component in a blade (same shape id)!
	//It will return the matching component!
	private static ComponentForChassis Exist_item(ref Collection collect1, ref ComponentForChassis component1)
	{
		// Returns the passed component when the late-bound component.ShapeID of any item equals
		// its ShapeID, and null when none does or when collect1 is null.
		ComponentForChassis aResult;
		short i;
		ComponentForChassis is_exist;
		is_exist = null;
		aResult = null;
		if (collect1 != null)
		{
			var loopTo = Conversions.ToShort(collect1.Count);
			for (i = 1; i <= loopTo; i++)
			{
				if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(NewLateBinding.LateGet(collect1[i], null, "component", new object[] { }, null, null, null), null, "ShapeID", new object[] { }, null, null, null), component1.ShapeID, false))
				{
					aResult = component1;
					break;
				}
				else
					aResult = is_exist;
			}
		}
		return aResult;
	}
	
	#region Matching Connectors

	/// <summary>
	/// This function will find the point that should start first
	/// </summary>
	private static void FindStartPoint(ref bool bStartWithFirstPoint, ref Point pConFirst, ref Point pConSec)
	{
		// Orders the two points by X, then by Y: (1, 5) against (3, 0) starts with the first
		// point, and (1, 5) against (1, 3) with the second; equal points give false.
		if (pConFirst.X < pConSec.X)
			bStartWithFirstPoint = true;
		else if (pConFirst.X > pConSec.X)
			bStartWithFirstPoint = false;
		else
		{
			if (pConFirst.Y < pConSec.Y)
				bStartWithFirstPoint = true;
			else
			{
				bStartWithFirstPoint = false;
			}
		}
	}
	
	#endregion
    
	private static bool SetConnectionPoints(ref NPathShape ELTERIXPath, ref Point pConFirst, ref Point pConSec, ref NShape ConnectedDev1, ref NShape ConnectedDev2)
	{
		// Coordinates are rounded with banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4; the
		// checked cast throws OverflowException for values outside the int range.
		ELTERIXPath.MoveConnectionPoint(ref ConnectedDev1, checked((int)Math.Round(pConFirst.X)), checked((int)Math.Round(pConFirst.Y)));
		ELTERIXPath.MoveConnectionPoint(ref ConnectedDev2, checked((int)Math.Round(pConSec.X)), checked((int)Math.Round(pConSec.Y)));

		bool isSuccessful = default;
		return isSuccessful;
	}
}
}
