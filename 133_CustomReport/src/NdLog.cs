using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

namespace CustomReport
{
	// This class will hendle the creation of Logs to the program
	[ProgId("NdLog_NET.NdLog")]
	public class NdLog
	{
		private short m_FF;
		private bool m_IsEmpty;
		private const string Row1 = "      Action        ";
		private const string Row2 = "                              Description                             ";
		private const string Row3 = "    Severity    ";

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public void CloseLog([Optional] [DefaultParameterValue("")] ref string Footer)
		{
			// An empty footer is replaced by the finishing time of day.
			string tmpFooter = Conversions.ToString(Interaction.IIf(Operators.CompareString(Footer, "", false) == 0, "Finished at: " + Conversions.ToString(DateAndTime.TimeOfDay), 
                                                         Footer));
			CreateFooter(ref tmpFooter);
			FileSystem.FileClose(new int[]{m_FF});
		}
		// This will close the log file
		// Syntax oject.CloseLog [txtFooter as string]

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public void AddRow(ref string Action, ref string Description, ref object Severity)
		{
			//' This will add a row of data to the log
			//' Syntax  :object.AddRow action as string , Description as string , Severity as string(OK , ERROR , WARNING)
			string Desc;
			string CuttedString = string.Empty;
			Desc = Description;
			bool FirstRow = true;
			// Descriptions longer than the column width are word-wrapped over several rows; only
			// the first row shows the action and severity.
			if (Strings.Len(Desc) > Strings.Len(NdLog.Row2))
			{
				string tmpAction;
				string tmpSeverity;
				short CutSize;
				while (Strings.Len(Desc) > Strings.Len(NdLog.Row2))
				{
					// Wrap width equals the Description column width, 70 characters.
					CutSize = checked((short)Strings.Len(NdLog.Row2));
					CutString(ref Desc, ref CuttedString, ref CutSize);
					tmpAction = Conversions.ToString(Interaction.IIf(FirstRow, Action + new string(' ', Math.Max(0, checked(Strings.Len(NdLog.Row1) - Strings.Len(Action)))), 
                                                                    Strings.Space(Strings.Len(NdLog.Row1))));
					tmpSeverity = Conversions.ToString(Interaction.IIf(FirstRow, Operators.ConcatenateObject(Severity, new string(' ', Math.Max(0, checked(Strings.Len(NdLog.Row3) - 
                                                                                                                       Strings.Len(RuntimeHelpers.GetObjectValue(Severity)))))), 
                                                                     Strings.Space(Strings.Len(NdLog.Row3))));
					FileSystem.PrintLine((int)m_FF, tmpAction + "|" + CuttedString + new string(' ', checked(Strings.Len(NdLog.Row2) - Strings.Len(CuttedString))) + "|" + tmpSeverity + "|");
					FirstRow = false;
				}
				// The remainder row carries two extra spaces before the bar, so it is two
				// characters wider than the other rows, and it repeats the severity.
				FileSystem.PrintLine((int)m_FF, Strings.Space(Strings.Len(NdLog.Row1)) + "|" + Desc + new string(' ', Strings.Len(NdLog.Row2) - Strings.Len(Desc)) + "  |" + 
                                     Severity + new string(' ', Math.Max(0, Strings.Len(NdLog.Row3) - Strings.Len(RuntimeHelpers.GetObjectValue(Severity)))) + "|");
			}
			else
			{
				// Padding is dropped when Action exceeds 20 characters or Severity exceeds 16.
				FileSystem.PrintLine((int)m_FF, Action + new string(' ', Math.Max(0, Strings.Len(NdLog.Row1) - Strings.Len(Action))) + "|" + Description + new string(' ', Strings.Len(NdLog.Row2) - Strings.Len(Description)) + "|" + Severity + new string(' ', Math.Max(0, Strings.Len(NdLog.Row3) - 
                                                                     Strings.Len(RuntimeHelpers.GetObjectValue(Severity)))) + "|");
			}
			// Adding Line separator
			FileSystem.PrintLine((int)m_FF, new string('-', checked(Strings.Len(NdLog.Row1) + Strings.Len(NdLog.Row2) + Strings.Len(NdLog.Row3) + 3)));
			m_IsEmpty = false;
		}
		private void CutString(ref string MainString, ref string CuttedString, ref short Size)
		{
			short FindSpaceIndex = Size;
			string tmpString;
			if (Strings.Len(MainString) > Size)
			{
				tmpString = Strings.Left(MainString, (int)Size);
				// Mid past the end of a Size-length string returns an empty string, so this test
				// is always true and the backward space search always runs.
				if (Operators.CompareString(Strings.Mid(tmpString, checked(Size + 1), 1), " ", false) != 0)
				{
					// Scans backwards for a space; a word with no space before it is cut at the
					// full width.
					while (FindSpaceIndex > 0 && Operators.CompareString(Strings.Mid(tmpString, (int)FindSpaceIndex, 1), " ", false) != 0)
					{
						FindSpaceIndex = checked((short)(FindSpaceIndex - 1));
					}
					if (FindSpaceIndex == 0)
						FindSpaceIndex = Size;
					// The cut piece keeps its trailing space, and the remainder starts right after
					// that space.
					CuttedString = Strings.Left(MainString, (int)FindSpaceIndex);
				}
				MainString = Strings.Right(MainString, checked(Strings.Len(MainString) - FindSpaceIndex));
			}
			else
			{
				CuttedString = MainString;
				MainString = "";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public void OpenLog(ref string FilePath)
		{
			// Appends to an existing log without writing a new header.
			m_FF = checked((short)FileSystem.FreeFile());
			FileSystem.FileOpen((int)m_FF, FilePath, OpenMode.Append, OpenAccess.Default, OpenShare.Default);
			// will create the log file and open it
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public void CreateLog(ref string FilePath, [Optional] [DefaultParameterValue("")] ref string Header)
		{
			//' This will create the log file with a header
			//' Syntax Object.CreateLog(FilePath String , [Header String])  ->
			if (Operators.CompareString(FileSystem.Dir(FilePath, FileAttribute.Normal), "", false) != 0)
				FileSystem.Kill(FilePath);
			// Other processes are locked out of writing while the log is open.
			m_FF = checked((short)FileSystem.FreeFile());
			FileSystem.FileOpen((int)m_FF, FilePath, OpenMode.Output, OpenAccess.Write, OpenShare.LockWrite);
			CreateHeader(ref Header);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		private void CreateHeader(ref string Header)
		{
			FileSystem.PrintLine((int)m_FF, "");
			FileSystem.PrintLine((int)m_FF, DateAndTime.Now);
			FileSystem.PrintLine((int)m_FF, "");
			if (Operators.CompareString(Header, "", false) != 0)
			{
				// Adding some text Header
				FileSystem.PrintLine((int)m_FF, Header);
				FileSystem.PrintLine((int)m_FF, "");
			}
			// Separating the Header from the rest of the Log
			FileSystem.PrintLine((int)m_FF, new string('=', checked(Strings.Len(NdLog.Row1) + Strings.Len(NdLog.Row2) + Strings.Len(NdLog.Row3) + 3)));
			// Header labels are the three column-width constants joined with bars.
			FileSystem.PrintLine((int)m_FF, "      Action        |                              Description                             |    Severity    |");
			FileSystem.PrintLine((int)m_FF, new string('=', checked(Strings.Len(NdLog.Row1) + Strings.Len(NdLog.Row2) + Strings.Len(NdLog.Row3) + 3)));
		}
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		private void CreateFooter(ref string Footer)
		{
			FileSystem.PrintLine((int)m_FF, "");
			FileSystem.PrintLine((int)m_FF, Footer);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		private void Class_Initialize_Renamed()
		{
			// An initial file number is chosen here; a free one is taken again when the log
			// is opened, and the close goes through that handle.
			m_FF = checked((short)FileSystem.FreeFile());
			m_IsEmpty = true;
		}
		public NdLog() : base()
		{
			Class_Initialize_Renamed();
		}

		public bool IsEmpty()
		{
			return m_IsEmpty;
		}
	}
}
