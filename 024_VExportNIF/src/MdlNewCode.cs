/*
 * Turns the text of Visio shapes into label attribute rows in a DAO recordset, and supplies
 * helpers that classify shapes and read their geometry. GetTreatmentShapeText takes a control-type
 * code from GetControlType and uses GetControlRow to pick the control handle or text pin that
 * locates the label. It passes that offset to GetTextSizePos, which returns a page position and
 * size in millimetres, scaled by the page scale. InsertTextDataToDataBase then writes one row per
 * text attribute. The code shares the Visio application, page scale, page height, shape number,
 * recordset and text-format fields held in mVExport.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Office.Interop.Access.Dao;
using Microsoft.Office.Interop.Visio;
using Microsoft.VisualBasic;
using ImportNIF;
namespace VExportNIF
{
	internal static class MdlNewCode
	{
		/// <summary>
		/// Mutable value pair used for offsets and positions; methods take it by ref so they can
		/// overwrite X and Y in place.
		/// </summary>
		public struct Point
		{
			public double X;

			public double Y;
		}

		/// <summary>
		/// Same text that IsTreatmentShape compares, in quotes, against the
		/// User.visEquipType.Prompt formula.
		/// </summary>
		private const string VISVNETYPE = "VNE Equipment Type.";

		/// <summary>
		/// Matches the LableType value 1 that GetControlRow uses for the equipment-label control;
		/// GetControlType instead counts a label control as 2.
		/// </summary>
		private const short REPOZITIONLABEL = 1;

		/// <summary>
		/// Matches the LableType value 2 that GetControlRow uses for the reposition-text control.
		/// </summary>
		private const short REPOZITIONTEXT = 2;

		/// <summary>
		/// Finds where SonShape's text sits on the page and writes it as label rows for the current
		/// device. ControlType follows GetControlType: 1 means a text control, 2 a label control, 3
		/// both. Values above 1 try the label control, and 1 or 3 try the text control. Otherwise
		/// the shape's own text pin or a "textblock" sub-shape's pin is used.
		/// </summary>
		public static void GetTreatmentShapeText(ref Shape ContainingShape, ref Shape SonShape, ref short ControlType)
		{
			object objControlRow = null;
			Point TextPin = default(Point);
			double TxtWidth = default(double);
			double TxtHieght = default(double);
			double Dx = default(double);
			double Dy = default(double);
			short LableType;
			string strAxes;
			// Label path: only runs for codes 2 and above, so a shape with only a text control
			// (code 1) skips it.
			if (ControlType > 1)
			{
				LableType = 1;
				// Returns 1 or 2 only when a "Hide Equipment Label" action exists and a control
				// row carries the label prompt; otherwise it returns 0 or -1 and the block below
				// is skipped.
				objControlRow = GetControlRow(ref ContainingShape, ref LableType);
				// The label is exported only for foreign type 16 or 3, non-empty text, a found
				// control row, and text that differs from the containing shape's own text.
				if ((SonShape.ForeignType == 16 || SonShape.ForeignType == 3) && Operators.CompareString(SonShape.Text, "", TextCompare: false) != 0 && Operators.ConditionalCompareObjectGreater(objControlRow, 0, TextCompare: false) && Operators.CompareString(SonShape.Text, ContainingShape.Text, TextCompare: false) != 0)
				{
					// The row number is appended to the cell name. For example, row 2 reads
					// Controls.X2 and Controls.Y2 in inches as the offset inside the containing
					// shape.
					string sz = "Controls.X" + Strings.Trim(Conversion.Str(objControlRow));
					Dx = ContainingShape[sz][(short)VisUnitCodes.visInches];
					sz = "Controls.Y" + Strings.Trim(Conversion.Str(objControlRow));
					Dy = ContainingShape[sz][(short)VisUnitCodes.visInches];
					GetTextSizePos(ref ContainingShape, ref SonShape, ref Dx, ref Dy, ref TxtWidth, ref TxtHieght, ref TextPin);
					// InsertTextDataToDataBase takes the pin and text as ref object, so the
					// doubles are boxed here and converted back afterwards.
					object objPinX = TextPin.X;
					object objPinY = TextPin.Y;
					object objText = SonShape.Text;
					InsertTextDataToDataBase(ref SonShape, ref TxtWidth, ref TxtHieght, ref objPinX, ref objPinY, ref objText);
					TextPin.Y = Conversions.ToDouble(objPinY);
					TextPin.X = Conversions.ToDouble(objPinX);
				}
			}
			// Text path for codes 1 and 3, taken only when the sub-shape shows the same text as
			// the containing shape.
			if ((ControlType == 1 || ControlType == 3) && Operators.CompareString(ContainingShape.Text, SonShape.Text, TextCompare: false) == 0)
			{
				LableType = 2;
				// LableType 2 looks only at Controls.Prompt and Controls.Prompt[2] for "Reposition
				// Text", giving row 1, row 2 or 0.
				objControlRow = GetControlRow(ref ContainingShape, ref LableType);
				if (Operators.CompareString(Strings.Trim(SonShape.Text), "", TextCompare: false) != 0 && Operators.ConditionalCompareObjectGreater(objControlRow, 0, TextCompare: false))
				{
					string sz = "Controls.X" + Strings.Trim(Conversion.Str(objControlRow));
					Dx = ContainingShape[sz][(short)VisUnitCodes.visInches];
					sz = "Controls.Y" + Strings.Trim(Conversion.Str(objControlRow));
					Dy = ContainingShape[sz][(short)VisUnitCodes.visInches];
					GetTextSizePos(ref ContainingShape, ref SonShape, ref Dx, ref Dy, ref TxtWidth, ref TxtHieght, ref TextPin);
					object objPinX = TextPin.X;
					object objPinY = TextPin.Y;
					object objText = SonShape.Text;
					InsertTextDataToDataBase(ref SonShape, ref TxtWidth, ref TxtHieght, ref objPinX, ref objPinY, ref objText);
					TextPin.Y = Conversions.ToDouble(objPinY);
					TextPin.X = Conversions.ToDouble(objPinX);
				}
			}
			else if (Operators.CompareString(ContainingShape.Text, SonShape.Text, TextCompare: false) == 0 && Operators.CompareString(SonShape.Text, "", TextCompare: false) != 0)
			{
				// No controls path: the text is placed from the sub-shape's own TxtPinX/TxtPinY,
				// and only when it has a TxtWidth cell.
				if (SonShape.get_CellExists("TxtWidth", 0) != 0)
				{
					Dx = SonShape["TxtPinX"][(short)VisUnitCodes.visInches];
					Dy = SonShape["TxtPinY"][(short)VisUnitCodes.visInches];
					// A text pin at Y = 0 is moved by TxtLocPinY: up when the containing shape is
					// flipped vertically, down otherwise. For example, TxtLocPinY 0.25 gives Dy =
					// 0.25 or -0.25.
					if (Dy == 0.0)
					{
						strAxes = "FlipY";
						if (IsAxisFliped(ref ContainingShape, ref strAxes))
						{
							Dy = Dy + SonShape["TxtLocPinY"][(short)VisUnitCodes.visInches];
						}
						else
						{
							Dy = Dy - SonShape["TxtLocPinY"][(short)VisUnitCodes.visInches];
						}
					}
					GetTextSizePos(ref ContainingShape, ref SonShape, ref Dx, ref Dy, ref TxtWidth, ref TxtHieght, ref TextPin);
					object objPinX = TextPin.X;
					object objPinY = TextPin.Y;
					object objText = SonShape.Text;
					InsertTextDataToDataBase(ref SonShape, ref TxtWidth, ref TxtHieght, ref objPinX, ref objPinY, ref objText);
					TextPin.Y = Conversions.ToDouble(objPinY);
					TextPin.X = Conversions.ToDouble(objPinX);
				}
			}
			else if (Operators.CompareString(SonShape.Name, "textblock", TextCompare: false) == 0 && Operators.CompareString(Strings.Trim(SonShape.Text), "", TextCompare: false) != 0 && SonShape.get_CellExists("TxtWidth", 0) != 0)
			{
				// Last fallback, for a sub-shape named "textblock": its PinX/PinY is used as the
				// offset, with the same Y = 0 adjustment as above.
				Dx = SonShape["PinX"][(short)VisUnitCodes.visInches];
				Dy = SonShape["PinY"][(short)VisUnitCodes.visInches];
				if (Dy == 0.0)
				{
					strAxes = "FlipY";
					if (IsAxisFliped(ref ContainingShape, ref strAxes))
					{
						Dy = Dy + SonShape["TxtLocPinY"][(short)VisUnitCodes.visInches];
					}
					else
					{
						Dy = Dy - SonShape["TxtLocPinY"][(short)VisUnitCodes.visInches];
					}
				}
				GetTextSizePos(ref ContainingShape, ref SonShape, ref Dx, ref Dy, ref TxtWidth, ref TxtHieght, ref TextPin);
				object objPinX = TextPin.X;
				object objPinY = TextPin.Y;
				object objText = SonShape.Text;
				InsertTextDataToDataBase(ref SonShape, ref TxtWidth, ref TxtHieght, ref objPinX, ref objPinY, ref objText);
				TextPin.Y = Conversions.ToDouble(objPinY);
				TextPin.X = Conversions.ToDouble(objPinX);
			}
		}

		/// <summary>
		/// True when any of four independent tests passes: the equipment-type prompt, a non-empty
		/// Prop.Manufacturer formula, a Prop.Product_Part_Number cell, or a master whose name
		/// GetElterixRTDeviceType recognises.
		/// </summary>
		public static bool IsTreatmentShape(ref Shape pShape)
		{
			bool result = default(bool);
			string Attr = string.Empty;
			if (pShape.get_CellExists("User.visEquipType.Prompt", 0) != 0 && Operators.CompareString(pShape["User.visEquipType.Prompt"].Formula, "\"" + "VNE Equipment Type." + "\"", TextCompare: false) == 0)
			{
				result = true;
			}
			// A formula of "" (two quote characters) is an empty string literal, so it counts as
			// no manufacturer.
			if (pShape.get_CellExists("Prop.Manufacturer", 0) != 0 && !result)
			{
				Attr = pShape["Prop.Manufacturer"].Formula;
				if (Operators.CompareString(Attr, "", TextCompare: false) != 0 && Operators.CompareString(Attr, "\"\"", TextCompare: false) != 0)
				{
					result = true;
				}
			}
			if (pShape.get_CellExists("Prop.Product_Part_Number", 0) != 0)
			{
				result = true;
			}
			// Master is checked first because GetElterixRTDeviceType reads pShape.Master.Name
			// without a null test.
			if (pShape.Master != null && GetElterixRTDeviceType(ref pShape) > 0)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Builds a code from the first two control prompts: "Reposition Text" adds 1 and
		/// "Reposition Equipment Label" adds 2. For example, label then text gives 2 + 1 = 3, and
		/// text alone gives 1. Any other prompt in either row returns -1 at once.
		/// </summary>
		public static short GetControlType(ref Shape pShape)
		{
			short result = 0;
			if (pShape.get_CellExists("Controls.Prompt", 0) != 0)
			{
				if (Operators.CompareString(pShape["Controls.Prompt"].Formula, "\"Reposition Equipment Label\"", TextCompare: false) == 0)
				{
					result = 2;
				}
				else if (Operators.CompareString(pShape["Controls.Prompt"].Formula, "\"Reposition Text\"", TextCompare: false) == 0)
				{
					result = 1;
				}
				else
				{
					result = -1;
					return result;
				}
			}
			// Row 2 is added to whatever row 1 gave. Two text prompts therefore give 2 and two
			// label prompts give 4.
			if (result > -1 && pShape.get_CellExists("Controls.Prompt[2]", 0) != 0)
			{
				if (Operators.CompareString(pShape["Controls.Prompt[2]"].Formula, "\"Reposition Text\"", TextCompare: false) == 0)
				{
					result = checked((short)(result + 1));
				}
				else
				{
					if (Operators.CompareString(pShape["Controls.Prompt[2]"].Formula, "\"Reposition Equipment Label\"", TextCompare: false) != 0)
					{
						result = -1;
						return result;
					}
					result = checked((short)(result + 2));
				}
			}
			// A Controls section with neither recognised prompt in its first two rows is marked
			// -1.
			if (pShape.get_SectionExists((short)VisSectionIndices.visSectionControls, 0) != 0 && result == 0)
			{
				result = -1;
			}
			else
			{
				// A third control row forces -1. Otherwise a Prop.Product_Part_Number cell sets 3,
				// replacing any code found above; for example, a label-only shape with a part
				// number becomes 3.
				if (pShape.get_CellExists("Controls.Prompt[3]", 0) != 0)
				{
					result = -1;
				}
				else if (pShape.get_CellExists("Prop.Product_Part_Number", 0) != 0)
				{
					result = 3;
				}
			}
			return result;
		}

		/// <summary>
		/// True when the Angle cell exists and the angle in degrees is more than 0.5 away from 0,
		/// 90 and -90. So 45 or 180 gives true, while 90.2 or -0.3 gives false.
		/// </summary>
		public static bool DeviceHasAngle(ref Shape pShape)
		{
			bool result = default(bool);
			if (pShape.get_CellExists("Angle", 0) != 0 && (pShape["Angle"][(short)VisUnitCodes.visDegrees] > 0.5 || pShape["Angle"][(short)VisUnitCodes.visDegrees] < -0.5) && (pShape["Angle"][(short)VisUnitCodes.visDegrees] > 90.5 || pShape["Angle"][(short)VisUnitCodes.visDegrees] < 89.5) && (pShape["Angle"][(short)VisUnitCodes.visDegrees] > -89.5 || pShape["Angle"][(short)VisUnitCodes.visDegrees] < -90.5))
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Angle in radians, or 0 when the shape has no Angle cell.
		/// </summary>
		public static double GetDeviceAngle(ref Shape pShape)
		{
			if (pShape.get_CellExists("Angle", 0) != 0)
			{
				return pShape["Angle"][(short)VisUnitCodes.visRadians];
			}
			return 0.0;
		}

		/// <summary>
		/// Returns the control row (1 or 2) whose prompt matches the requested label type. The
		/// result is 0 when nothing matches; for the label type it can also be -1 when a hide
		/// action exists but no prompt matches. Callers proceed only on a result above 0.
		/// </summary>
		public static short GetControlRow(ref Shape pShape, ref short LableType)
		{
			short result = 0;
			// For the label, a control row is looked up only after some Actions.Menu row reads
			// exactly "Hide Equipment Label".
			if (LableType == 1)
			{
				string prompt = "\"" + "Reposition Equipment Label" + "\"";
				short MenuRow = 1;
				// Walks Actions.Menu[1], [2], and so on until a row does not exist, stopping at
				// the first match.
				while (pShape.get_CellExists("Actions.Menu[" + Strings.Trim(Conversion.Str(MenuRow)) + "]", 0) != 0)
				{
					if (Operators.CompareString(pShape["Actions.Menu[" + Strings.Trim(Conversion.Str(MenuRow)) + "]"].get_ResultStr(0), "Hide Equipment Label", TextCompare: false) == 0)
					{
						result = -1;
						break;
					}
					MenuRow = checked((short)(MenuRow + 1));
				}
				// The -1 from the menu scan stays as the result if neither control row carries the
				// label prompt.
				if (result < 0)
				{
					if (pShape.get_CellExists("Controls.prompt", 0) != 0 && Operators.CompareString(pShape["Controls.Prompt"].Formula, prompt, TextCompare: false) == 0)
					{
						result = 1;
					}
					else if (pShape.get_CellExists("Controls.prompt[2]", 0) != 0 && Operators.CompareString(pShape["Controls.Prompt[2]"].Formula, prompt, TextCompare: false) == 0)
					{
						result = 2;
					}
				}
			}
			else if (LableType == 2)
			{
				string prompt = "\"" + "Reposition Text" + "\"";
				if (pShape.get_CellExists("Controls.Prompt", 0) != 0 && Operators.CompareString(pShape["Controls.Prompt"].Formula, prompt, TextCompare: false) == 0)
				{
					result = 1;
				}
				else if (pShape.get_CellExists("Controls.Prompt[2]", 0) != 0 && Operators.CompareString(pShape["Controls.Prompt[2]"].Formula, prompt, TextCompare: false) == 0)
				{
					result = 2;
				}
			}
			return result;
		}

		/// <summary>
		/// Rotates pt counter-clockwise about the origin by angle radians. For example, π/2 turns
		/// (1, 0) into (0, 1).
		/// </summary>
		public static void GetRotationPoints(ref double angle, ref Point pt)
		{
			double vecX = pt.X;
			double vecY = pt.Y;
			pt.X = vecX * Math.Cos(angle) - vecY * Math.Sin(angle);
			pt.Y = vecX * Math.Sin(angle) + vecY * Math.Cos(angle);
		}

		/// <summary>
		/// Width and Height in internal units, each defaulting to 1.0 when its cell is absent.
		/// </summary>
		public static void GetShapeSheetWidthHight(ref Shape pShape, ref double Width, ref double Height)
		{
			Width = (pShape.get_CellExists("Width", 0) != 0) ? pShape["Width"].ResultIU : 1.0;
			Height = (pShape.get_CellExists("Height", 0) != 0) ? pShape["Height"].ResultIU : 1.0;
		}

		/// <summary>
		/// Both branches read PinX and PinY in internal units, so the angle only takes part in the
		/// test and does not change the result.
		/// </summary>
		public static void GetShapePinXY(ref Shape pShape, ref Point Pin, ref double angle)
		{
			Microsoft.Office.Interop.Visio.Application application = mVExport.appVisio;
			if (application.ConvertResult(angle, (short)VisUnitCodes.visRadians, (short)VisUnitCodes.visDegrees) != 0.0 && application.ConvertResult(angle, (short)VisUnitCodes.visRadians, (short)VisUnitCodes.visDegrees) != 90.0 && application.ConvertResult(angle, (short)VisUnitCodes.visRadians, (short)VisUnitCodes.visDegrees) != -90.0 && application.ConvertResult(angle, (short)VisUnitCodes.visRadians, (short)VisUnitCodes.visDegrees) != -180.0 && application.ConvertResult(angle, (short)VisUnitCodes.visRadians, (short)VisUnitCodes.visDegrees) != 180.0)
			{
				Pin.X = pShape["PinX"].ResultIU;
				Pin.Y = pShape["PinY"].ResultIU;
			}
			else
			{
				Pin.X = pShape["PinX"].ResultIU;
				Pin.Y = pShape["PinY"].ResultIU;
			}
			application = null;
		}

		/// <summary>
		/// Turns an offset (Dx, Dy) inside ContainingShape into a page position in millimetres, and
		/// fills the text size. The offset is shifted by LocPin, rotated by the shape angle, then
		/// added to PinX/PinY. Results are multiplied by PageScale unless it is 0 or 1.
		/// </summary>
		public static void GetTextSizePos(ref Shape ContainingShape, ref Shape SonShape, ref double Dx, ref double Dy, ref double TxtWidth, ref double TxtHieght, ref Point TextPin)
		{
			double angle = GetDeviceAngle(ref ContainingShape);
			Point ShapePinPageXY = default(Point);
			GetShapePinXY(ref ContainingShape, ref ShapePinPageXY, ref angle);
			// LocPin is negated on a flipped axis so that subtracting it moves the offset the
			// right way from the pin.
			double locaX = ContainingShape["LocPinX"][(short)VisUnitCodes.visInches];
			double locaY = ContainingShape["LocPinY"][(short)VisUnitCodes.visInches];
			string strAxes = "FlipY";
			if (IsAxisFliped(ref ContainingShape, ref strAxes))
			{
				locaY = 0.0 - locaY;
			}
			strAxes = "FlipX";
			if (IsAxisFliped(ref ContainingShape, ref strAxes))
			{
				locaX = 0.0 - locaX;
			}
			// Worked example at angle 0: LocPin (1, 0.5) and offset (2, 1) give (1, 0.5); with the
			// pin at (5, 5), the text pin becomes (6, 5.5).
			TextPin.X = Dx - locaX;
			TextPin.Y = Dy - locaY;
			// Rotation must happen before the pin is added, because GetRotationPoints turns the
			// point about the origin.
			if (angle != 0.0)
			{
				GetRotationPoints(ref angle, ref TextPin);
			}
			TextPin.X = ShapePinPageXY.X + TextPin.X;
			TextPin.Y = ShapePinPageXY.Y + TextPin.Y;
			// A text right of LocPinX + PinX gets LeftMargin added. A negative X, or a right-side
			// text on a shape flipped horizontally, gets RightMargin subtracted. In the example
			// above, X = 6 equals the edge, so neither margin applies.
			if (SonShape.get_CellExists("LeftMargin", 0) != 0)
			{
				strAxes = "FlipX";
				if (TextPin.X < 0.0 || (TextPin.X > ContainingShape["LocPinX"][(short)VisUnitCodes.visInches] + ShapePinPageXY.X && IsAxisFliped(ref ContainingShape, ref strAxes)))
				{
					TextPin.X -= SonShape["RightMargin"][(short)VisUnitCodes.visInches];
				}
				else if (TextPin.X > ContainingShape["LocPinX"][(short)VisUnitCodes.visInches] + ShapePinPageXY.X || (TextPin.X < 0.0 && IsAxisFliped(ref ContainingShape, ref strAxes)))
				{
					TextPin.X += SonShape["LeftMargin"][(short)VisUnitCodes.visInches];
				}
			}
			if (SonShape.get_CellExists("TopMargin", 0) != 0)
			{
				strAxes = "FlipY";
				// The Y threshold rounds Height to a whole number and halves it with integer
				// division. Height 3 gives 1, and Height 1 gives 0. A negative Y, or a Y above
				// that threshold plus PinY on a vertically flipped shape, gets TopMargin
				// subtracted.
				if (TextPin.Y < 0.0 || (TextPin.Y > checked((long)Math.Round(ContainingShape["Height"][(short)VisUnitCodes.visInches])) / 2L + ShapePinPageXY.Y && IsAxisFliped(ref ContainingShape, ref strAxes)))
				{
					TextPin.Y -= SonShape["TopMargin"][(short)VisUnitCodes.visInches];
				}
				else if ((TextPin.Y > checked((long)Math.Round(ContainingShape["Height"][(short)VisUnitCodes.visInches])) / 2L + ShapePinPageXY.Y && IsAxisFliped(ref ContainingShape, ref strAxes)) || (TextPin.Y < 0.0 && IsAxisFliped(ref ContainingShape, ref strAxes)))
				{
					TextPin.Y += SonShape["BottomMargin"][(short)VisUnitCodes.visInches];
				}
			}
			if (SonShape.get_CellExists("TxtWidth", 0) != 0 && SonShape.get_CellExists("TxtHeight", 0) != 0)
			{
				TxtWidth = SonShape["TxtWidth"][(short)VisUnitCodes.visInches];
				TxtHieght = SonShape["TxtHeight"][(short)VisUnitCodes.visInches];
			}
			else
			{
				// This branch fills TxtWidth and TxtHieght from the text bounding box.
				GetTextBBWidthHeight(ref SonShape, ref TxtWidth, ref TxtHieght);
			}
			// Cells were read in inches, so all four values are converted to millimetres before
			// scaling.
			TxtWidth = mVExport.appVisio.ConvertResult(TxtWidth, "in", "mm");
			TxtHieght = mVExport.appVisio.ConvertResult(TxtHieght, "in", "mm");
			TextPin.X = mVExport.appVisio.ConvertResult(TextPin.X, "in", "mm");
			TextPin.Y = mVExport.appVisio.ConvertResult(TextPin.Y, "in", "mm");
			// PageScale values of 0 and 1 both leave the millimetre values as they are. For
			// example, a scale of 2 doubles a 10 mm width to 20.
			if (mVExport.PageScale != 1.0 && mVExport.PageScale != 0.0)
			{
				TxtWidth *= mVExport.PageScale;
				TxtHieght *= mVExport.PageScale;
				TextPin.X *= mVExport.PageScale;
				TextPin.Y *= mVExport.PageScale;
			}
		}

		/// <summary>
		/// Alternative placement: adds the offset to LocPin and lets XYToPage map the point from
		/// SonShape's coordinate system to the page. TxtWidth and TxtHeight are read directly, so
		/// SonShape must have those cells. Unit conversion and scaling match GetTextSizePos.
		/// </summary>
		public static void GetTextSizePosVis2000(ref Shape ContainingShape, ref Shape SonShape, ref double Dx, ref double Dy, ref double TxtWidth, ref double TxtHieght, ref Point TextPin)
		{
			double LocPinX = ContainingShape["LocPinX"].ResultIU;
			double LocPinY = ContainingShape["LocPinY"].ResultIU;
			TextPin.X = LocPinX + Dx;
			TextPin.Y = LocPinY + Dy;
			SonShape.XYToPage(TextPin.X, TextPin.Y, out TextPin.X, out TextPin.Y);
			TxtWidth = SonShape["TxtWidth"].ResultIU;
			TxtHieght = SonShape["TxtHeight"].ResultIU;
			TxtWidth = mVExport.appVisio.ConvertResult(TxtWidth, "in", "mm");
			TxtHieght = mVExport.appVisio.ConvertResult(TxtHieght, "in", "mm");
			TextPin.X = mVExport.appVisio.ConvertResult(TextPin.X, "in", "mm");
			TextPin.Y = mVExport.appVisio.ConvertResult(TextPin.Y, "in", "mm");
			if (mVExport.PageScale != 1.0 && mVExport.PageScale != 0.0)
			{
				TxtWidth *= mVExport.PageScale;
				TxtHieght *= mVExport.PageScale;
				TextPin.X *= mVExport.PageScale;
				TextPin.Y *= mVExport.PageScale;
			}
		}

		/// <summary>
		/// Writes one recordset row per text attribute, each keyed by the current shape number and
		/// named "Label &lt;attribute&gt;". The attributes are text, font, style flags, height,
		/// colour, optional alignment, size and position.
		/// </summary>
		public static void InsertTextDataToDataBase(ref Shape pShape, ref double TxtWidth, ref double TxtHeight, ref object TxtPinX, ref object TxtPinY, ref object TextValue)
		{
			object FillForegnd = null;
			string strTextTag = "Label ";
			// checked conversion: a ShapeNumber above 32767 throws OverflowException before
			// anything is written.
			short ShapeID = checked((short)mVExport.ShapeNumber);
			// Runs before the rows that read mVExport.txtBold, txtUnderline, txtItalic and
			// txtColor, which are used as they stand after this call.
			mVExport.ProcessTextFormat(ref pShape);
			Recordset rs = mVExport.NIFAttributes;
			rs.AddNew();
			rs.Fields["Device ID"].Value = ShapeID;
			rs.Fields["Attribute Name"].Value = strTextTag + "Text";
			// The text is cut to its first 254 characters, and the shortened value also goes back
			// to the caller through the ref parameter.
			TextValue = Strings.Left(Conversions.ToString(TextValue), 254);
			rs.Fields["Attribute Value"].Value = TextValue;
			rs.Update();
			rs.AddNew();
			rs.Fields["Device ID"].Value = ShapeID;
			rs.Fields["Attribute Name"].Value = strTextTag + "Font Name";
			// GetFont receives the rounded Char.Font index by ref, and the index it leaves is
			// written back into the shape's Char.Font cell. This export step therefore can change
			// the drawing.
			Field FontField = rs.Fields["Attribute Value"];
			Cell FontCell = pShape["Char.Font"];
			int FontIndex = checked((int)Math.Round(FontCell.ResultIU));
			string FontName = mVExport.GetFont(ref FontIndex);
			FontCell.ResultIU = FontIndex;
			FontField.Value = FontName;
			rs.Update();
			rs.AddNew();
			rs.Fields["Device ID"].Value = ShapeID;
			rs.Fields["Attribute Name"].Value = strTextTag + "Bold";
			rs.Fields["Attribute Value"].Value = mVExport.txtBold;
			rs.Update();
			rs.AddNew();
			rs.Fields["Device ID"].Value = ShapeID;
			rs.Fields["Attribute Name"].Value = strTextTag + "Underline";
			rs.Fields["Attribute Value"].Value = mVExport.txtUnderline;
			rs.Update();
			rs.AddNew();
			rs.Fields["Device ID"].Value = ShapeID;
			rs.Fields["Attribute Name"].Value = strTextTag + "Italic";
			rs.Fields["Attribute Value"].Value = mVExport.txtItalic;
			rs.Update();
			rs.AddNew();
			rs.Fields["Device ID"].Value = ShapeID;
			rs.Fields["Attribute Name"].Value = strTextTag + "Height";
			// Char.Size in internal units is divided by 0.01389. For example, 0.125 gives about
			// 9.0.
			rs.Fields["Attribute Value"].Value = pShape["Char.Size"].ResultIU / 0.01389;
			rs.Update();
			rs.AddNew();
			rs.Fields["Device ID"].Value = ShapeID;
			rs.Fields["Attribute Name"].Value = strTextTag + "Color";
			rs.Fields["Attribute Value"].Value = mVExport.txtColor;
			rs.Update();
			// FillForegnd stays null, which the late-bound multiply treats as zero. In effect the
			// alignment row is written when Para.HorzAlign exists and TxtWidth is positive.
			if (Conversions.ToBoolean(Operators.AndObject(pShape.get_CellExists("Para.HorzAlign", 0), Operators.CompareObjectLess(Operators.MultiplyObject(FillForegnd, 1.5), TxtWidth, TextCompare: false))))
			{
				rs.AddNew();
				rs.Fields["Device ID"].Value = ShapeID;
				rs.Fields["Attribute Name"].Value = strTextTag + "Alignment";
				rs.Fields["Attribute Value"].Value = pShape["Para.HorzAlign"].ResultIU;
				rs.Update();
			}
			rs.AddNew();
			rs.Fields["Device ID"].Value = ShapeID;
			rs.Fields["Attribute Name"].Value = strTextTag + "Size X";
			rs.Fields["Attribute Value"].Value = TxtWidth;
			rs.Update();
			rs.AddNew();
			rs.Fields["Device ID"].Value = ShapeID;
			rs.Fields["Attribute Name"].Value = strTextTag + "Size Y";
			rs.Fields["Attribute Value"].Value = TxtHeight;
			rs.Update();
			rs.AddNew();
			rs.Fields["Device ID"].Value = ShapeID;
			rs.Fields["Attribute Name"].Value = strTextTag + "Position X";
			rs.Fields["Attribute Value"].Value = TxtPinX;
			rs.Update();
			rs.AddNew();
			rs.Fields["Device ID"].Value = ShapeID;
			rs.Fields["Attribute Name"].Value = strTextTag + "Position Y";
			// Y is stored as mVExport.PageHeight minus the pin. For example, a height of 297 and
			// pin 50 give 247.
			rs.Fields["Attribute Value"].Value = Operators.SubtractObject(mVExport.PageHeight, TxtPinY);
			rs.Update();
			rs = null;
		}

		/// <summary>
		/// Always returns 0.
		/// </summary>
		public static short GetVisioVersion()
		{
			short result = default(short);
			return result;
		}

		/// <summary>
		/// Reads the cell named by strAxes ("FlipX" or "FlipY") without an existence check; any
		/// non-zero value counts as flipped.
		/// </summary>
		public static bool IsAxisFliped(ref Shape pShape, ref string strAxes)
		{
			if (pShape[strAxes].ResultIU != 0.0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Classifies the master by name: 2 for "- blade" or "- autoblade", 1 for the other listed
		/// suffixes, and otherwise 14 if the shape has Prop.Product_Part_Number, else 0.
		/// pShape.Master must not be null.
		/// </summary>
		public static short GetElterixRTDeviceType(ref Shape pShape)
		{
			short result = default(short);
			// A master name of 31 or more characters that differs from the master's Prompt is
			// replaced by the Prompt for matching.
			string strMatchRTDevice = (Strings.Len(pShape.Master.Name) >= 31 && Operators.CompareString(pShape.Master.Name, pShape.Master.Prompt, TextCompare: false) != 0) ? pShape.Master.Prompt : pShape.Master.Name;
			// Every test is a case-insensitive substring search, since both sides are upper-cased
			// before InStr.
			if (Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- custom")) > 0 || Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- front")) > 0 || Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- rear")) > 0 || Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- schematic")) > 0 || Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- blade")) > 0 || Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- Custom 1")) > 0 || Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- Custom 2")) > 0 || Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- autoblade")) > 0)
			{
				if (Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- blade")) <= 0 && Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- autoblade")) <= 0)
				{
					result = 1;
				}
				else
				{
					result = 2;
				}
			}
			else
			{
				result = 0;
				// 14 is returned for part-numbered shapes only when no name suffix matched.
				if (pShape.get_CellExists("Prop.Product_Part_Number", 0) != 0)
				{
					result = 14;
				}
			}
			return result;
		}

		/// <summary>
		/// Sets TxtWidth and TxtHeight from the shape's bounding box with flag 2. When the test
		/// below holds, the message in EmptyStr is logged instead, and the two sizes keep their
		/// incoming values.
		/// </summary>
		public static void GetTextBBWidthHeight(ref Shape pShape, ref double TxtWidth, ref double TxtHeight)
		{
			object EmptyStr = " try to convert uncomformal shape that contain more than one control text that notcontain Transform Text Section";
			pShape.BoundingBox(2, out var Left, out var Bottom, out var Right, out var top);
			// The test takes bitwise NOT of the rounded Left and Bottom. With Left = Bottom = 0
			// and Right = top = 1.0, it passes and the error is logged.
			if (checked(~(long)Math.Round(Left) & ~(long)Math.Round(Bottom)) != 0 && Right == 1.0 && top == 1.0)
			{
				string strModule = "MdlNewCode.bas";
				string strProcedure = "GetTextBBWidthHeight";
				MsgBoxStyle MsgStyle = MsgBoxStyle.Critical;
				string strTitle = "";
				bool ShowMessage = false;
				short LogMode = 2;
				string strPrefix = "Error Description  : ";
				string strLogFile = "Errors.Txt";
				short tmpRetVal2 = Conversions.ToShort(mUtils.ErrorMsgLog(ref EmptyStr, ref strModule, ref strProcedure, ref MsgStyle, ref strTitle, ref ShowMessage, ref LogMode, ref strPrefix, ref strLogFile));
			}
			else
			{
				// Otherwise the size is the box extent. For example, left 1, right 3, bottom 0.5
				// and top 1 give width 2 and height 0.5.
				TxtWidth = Right - Left;
				TxtHeight = top - Bottom;
			}
		}

		/// <summary>
		/// Swaps Width and Height when the device angle is between 1 and 2 radians in either
		/// direction. For example, 90° is 1.571 rad, which swaps, while 45° is 0.785 rad, which
		/// does not.
		/// </summary>
		public static void FlipTextAxisIfAngle(ref Shape pShape, ref double Height, ref double Width)
		{
			double TempWidthOrHeight = default(double);
			double angle = GetDeviceAngle(ref pShape);
			if ((angle > 1.0 && angle < 2.0) || (angle < -1.0 && angle > -2.0))
			{
				TempWidthOrHeight = Width;
				Width = Height;
				Height = TempWidthOrHeight;
			}
		}

		/// <summary>
		/// Always returns false.
		/// </summary>
		public static bool IsChangedFromMaster(ref Shape pShape)
		{
			return false;
		}

		/// <summary>
		/// Widens the box l, b, r, t so BeginX/EndX and BeginY/EndY of a one-dimensional shape fit.
		/// For example, l = 2 with BeginX = 1.5 lowers l to 1.5. Only BeginX and FlipX are checked
		/// for existence; EndX, the FlipY cell and the Y cells are read directly.
		/// </summary>
		public static void UpdateBBox(ref Shape pShape, ref double l, ref double b, ref double r, ref double t)
		{
			if (pShape.get_CellExists("BeginX", 0) != 0 && pShape.get_CellExists("FlipX", 0) != 0)
			{
				// The test is on the bitwise NOT of the rounded flip value; for FlipX 0 it is -1,
				// so the X bounds are updated.
				if (checked(~(long)Math.Round(pShape["FlipX"].ResultIU)) != 0)
				{
					if (pShape["BeginX"].ResultIU < l)
					{
						l = pShape["BeginX"].ResultIU;
					}
					if (pShape["EndX"].ResultIU > r)
					{
						r = pShape["EndX"].ResultIU;
					}
				}
				if (checked(~(long)Math.Round(pShape["FlipY"].ResultIU)) != 0)
				{
					if (pShape["BeginY"].ResultIU < b)
					{
						b = pShape["BeginY"].ResultIU;
					}
					if (pShape["EndY"].ResultIU > t)
					{
						t = pShape["EndY"].ResultIU;
					}
				}
			}
		}

		/// <summary>
		/// True when the master name, or its Prompt under the same 31-character rule as
		/// GetElterixRTDeviceType, contains any listed suffix. These are the cases where that
		/// method returns 1 or 2.
		/// </summary>
		public static bool IsElterixRTDeviceType(ref Shape pShape)
		{
			string strMatchRTDevice = (Strings.Len(pShape.Master.Name) >= 31 && Operators.CompareString(pShape.Master.Name, pShape.Master.Prompt, TextCompare: false) != 0) ? pShape.Master.Prompt : pShape.Master.Name;
			if (Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- custom")) > 0 || Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- front")) > 0 || Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- rear")) > 0 || Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- schematic")) > 0 || Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- blade")) > 0 || Strings.InStr(Strings.UCase(strMatchRTDevice), Strings.UCase("- autoblade")) > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets each multiplier to -1 when its flip cell is non-zero and to 1 when it is zero. A
		/// multiplier is left untouched when its cell is absent, and SectionRows is not used.
		/// </summary>
		public static void CheckFlipAxisForLinks(ref Shape oLink, ref short MulFlipY, ref short MulFlipX, ref short SectionRows)
		{
			if (oLink.get_CellExists("FlipY", 0) != 0)
			{
				if (oLink["FlipY"].ResultIU != 0.0)
				{
					MulFlipY = -1;
				}
				else
				{
					MulFlipY = 1;
				}
			}
			if (oLink.get_CellExists("FlipX", 0) != 0)
			{
				if (oLink["FlipX"].ResultIU != 0.0)
				{
					MulFlipX = -1;
				}
				else
				{
					MulFlipX = 1;
				}
			}
		}

		/// <summary>
		/// Forces control handles 1 and 2 to the middle of the shape's bottom edge in local
		/// coordinates. FormulaForce writes even protected cells. Only the X cells are checked for
		/// existence before the Y cells are written.
		/// </summary>
		public static void HideControls(ref Shape pShape)
		{
			if (pShape.get_CellExists("Controls.X1", 0) != 0)
			{
				pShape["Controls.X1"].FormulaForce = "Width * 0.5";
				pShape["Controls.Y1"].FormulaForce = "Height * 0";
			}
			if (pShape.get_CellExists("Controls.X2", 0) != 0)
			{
				pShape["Controls.X2"].FormulaForce = "Width * 0.5";
				pShape["Controls.Y2"].FormulaForce = "Height * 0";
			}
		}

		/// <summary>
		/// Maps LineWeight in points to an integer step from 1 to 14. Weights under 1 point give 1,
		/// weights of 9 points or more give 14, and shapes without the cell give 1.
		/// </summary>
		public static object GetLineWeight(ref Shape pShape)
		{
			if (pShape.get_CellExists("LineWeight", 0) != 0)
			{
				if (pShape["LineWeight"][(short)VisUnitCodes.visPoints] >= 9.0)
				{
					return 14;
				}
				if (pShape["LineWeight"][(short)VisUnitCodes.visPoints] < 1.0)
				{
					return 1;
				}
				// Worked example: 2 pt gives 1 + 1.75 × 1.485 = 3.6, which rounds to 4; 8.99 pt
				// gives 13.98, which rounds to 14.
				return checked((short)Math.Round(1.0 + (pShape["LineWeight"][(short)VisUnitCodes.visPoints] - 0.25) * 1.485));
			}
			return 1;
		}

		/// <summary>
		/// Makes the shape's OneD setting match its master's; does nothing when there is no master.
		/// </summary>
		public static void SetShapeBehaviourAsMaster(ref Shape pShape)
		{
			ProjectData.ClearProjectError();
			try
			{
				if (pShape.Master != null && pShape.OneD != pShape.Master.OneD)
				{
					pShape.OneD = pShape.Master.OneD;
				}
			}
			catch (Exception ex)
			{
				// Any exception from reading or setting OneD is recorded and cleared at once, so
				// the caller never sees it.
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}
	}
}
