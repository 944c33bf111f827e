/*
 * Keeps a remembered file path and write mode and wraps the VB FileSystem calls for writing,
 * reading, checking, sizing and deleting files and folders. The constructor writes a title line to
 * DocGenerator.log in the application folder, which also becomes the remembered path. Methods
 * given a file name replace that path, so later calls without a name reuse it. LogAction formats
 * an entry, appends it, and can copy it into the XML error list. The file methods catch exceptions
 * and report false, 0, null or nothing instead.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;

namespace garnoLin
{
	//==============================================================================================
	//Class ELTERIXLogFile
	//Create a new txt file used to write the DLL progess log
	//==============================================================================================
	internal class ELTERIXLogFile
	{
		/// <summary>
		/// Modes start at 1, so the default 0 passed to WriteToFile means keep the current mode.
		/// </summary>
		public enum WMode
		{
			AddToFile = 1,
			NewFile = 2
		}

		private string strFileName;
		private WMode wmWriteMode;
		/// <summary>
		/// Lines from the last read, stored zero-based but exposed 1-based through the FileText
		/// indexer.
		/// </summary>
		private string[] strFileText;
		private int intTotalLine;
		private mdlGeneral.ErrorStruct m_LastError;

		/// <summary>
		/// Builds an entry from the resource text for the message type, the date in brackets, the
		/// section and the description, then appends it to sLogFile. With a nonzero id the
		/// description is that id's resource text before MoreInfo; for example, id 12 reads key
		/// str12. With id 0 the description is MoreInfo alone.
		/// </summary>
		public void LogAction(ref mdlGeneral.MsgType InfoType, ref string sLogFile, ref int lngErrorId, ref string Section, [Optional, DefaultParameterValue("")] ref string MoreInfo, [Optional, DefaultParameterValue("")] ref string Severity, [Optional, DefaultParameterValue(false)] ref bool AddToXML)
		{
			string sLog;
			string sErrDescription = null;
			string sErrorId;

			try
			{
				if (lngErrorId == 0)
				{
					sErrDescription = MoreInfo;
				}
				else
				{
					sErrDescription = My.Resources.Resources.ResourceManager.GetString("str" + lngErrorId.ToString()) + " " + MoreInfo;
				}

				// The leading line break starts each entry on its own line, because Print adds
				// none after the text.
				sLog = "\r\n" + My.Resources.Resources.ResourceManager.GetString("str" + ((int)InfoType).ToString()) + "[" + GetNow() + "] - " + Section + " - " + sErrDescription;
				WriteToFile(sLog, sLogFile, WMode.AddToFile);
				if (AddToXML)
				{
					sErrorId = lngErrorId.ToString();
					mdlGeneral.AddErrorNode(ref sErrorId, ref sErrDescription, ref Severity);
				}
			}
			catch (Exception)
			{
				// The error node is still added when formatting or writing failed. A failure
				// before the description was set passes it as null.
				if (AddToXML)
				{
					sErrorId = lngErrorId.ToString();
					mdlGeneral.AddErrorNode(ref sErrorId, ref sErrDescription, ref Severity);
				}
			}
		}

		/// <summary>
		/// Gives the date only, so entries carry no time of day.
		/// </summary>
		private string GetNow()
		{
			return DateAndTime.Now.ToShortDateString();
		}

		/// <summary>
		/// An empty FileName keeps the remembered path, and the default WriteMode 0 keeps the
		/// remembered mode. AddToFile appends and NewFile truncates. The text is printed without a
		/// trailing line break, the file is closed on each call, and errors are dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public void WriteToFile(string FileText, string FileName = "", WMode WriteMode = default(WMode))
		{
			try
			{
				int ff;

				if (!string.IsNullOrEmpty(FileName)) strFileName = FileName;

				if (WriteMode > 0) wmWriteMode = WriteMode;

				ff = FileSystem.FreeFile();

				if (wmWriteMode == WMode.AddToFile)
				{
					FileSystem.FileOpen(ff, strFileName, OpenMode.Append, OpenAccess.Default, OpenShare.Default);
				}
				else if (wmWriteMode == WMode.NewFile)
				{
					FileSystem.FileOpen(ff, strFileName, OpenMode.Output, OpenAccess.Default, OpenShare.Default);
				}
				FileSystem.Print(ff, FileText);
				FileSystem.FileClose(ff);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Append mode is set before writing, so the header line is appended to DocGenerator.log,
		/// which then becomes the remembered path.
		/// </summary>
		private void Class_Initialize_Renamed()
		{
			wmWriteMode = WMode.AddToFile;
			m_LastError.ErrId = 0;
			m_LastError.ErrDescription = "";

			WriteToFile(My.MyProject.Application.Info.Title + " log file", My.MyProject.Application.Info.DirectoryPath + "\\DocGenerator.log");
		}

		public ELTERIXLogFile()
		{
			Class_Initialize_Renamed();
		}

		public int ErrorId
		{
			get { return m_LastError.ErrId; }
		}

		public string ErrorDescription
		{
			get { return m_LastError.ErrDescription; }
		}

		public string FileName
		{
			get { return strFileName; }
			set { strFileName = value; }
		}

		public WMode WriteMode
		{
			get { return wmWriteMode; }
			set { wmWriteMode = value; }
		}

		[IndexerName("FileText")]
		public string this[int LineNumber]
		{
			get { return strFileText[LineNumber - 1]; }
		}

		public int TotalLine
		{
			get { return intTotalLine; }
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public bool FileExists(string FileName = "")
		{
			try
			{
				string sFile;

				if (!string.IsNullOrEmpty(FileName)) strFileName = FileName;

				if (string.IsNullOrEmpty(strFileName))
				{
					return false;
				}

				// Dir returns the first matching name or an empty string, so a wildcard path
				// counts as existing when anything matches.
				sFile = FileSystem.Dir(strFileName, FileAttribute.Normal);

				return !string.IsNullOrEmpty(sFile);
			}
			catch (Exception)
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public bool DirExists(string DirName)
		{
			try
			{
				string sDir;

				sDir = FileSystem.Dir(DirName + "//", FileAttribute.Directory);

				return !string.IsNullOrEmpty(sDir);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public int Size(string FileName = "")
		{
			try
			{
				if (!string.IsNullOrEmpty(FileName)) strFileName = FileName;

				if (string.IsNullOrEmpty(strFileName))
				{
					return 0;
				}

				// A length beyond the Int32 range throws OverflowException, which is caught below
				// and reported as 0.
				return Convert.ToInt32(FileSystem.FileLen(strFileName));
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Returns "File Not Empty" after reading at least one line, an empty string for an empty
		/// file, and null on failure. The buffer grows to i + 2 per line, so 3 lines leave it 4
		/// long with an empty last slot. An empty file keeps the earlier buffer but sets TotalLine
		/// to 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public string ReadFromFile(string FileName = "")
		{
			string result = null;

			try
			{
				int ff;
				int i;
				string sText;

				sText = "";

				if (!string.IsNullOrEmpty(FileName)) strFileName = FileName;

				i = 0;
				ff = FileSystem.FreeFile();
				FileSystem.FileOpen(ff, strFileName, OpenMode.Input, OpenAccess.Default, OpenShare.Default);
				while (!FileSystem.EOF(ff))
				{
					Array.Resize(ref strFileText, i + 2);
					strFileText[i] = FileSystem.LineInput(ff);
					i = i + 1;
				}

				intTotalLine = i;

				FileSystem.FileClose(ff);

				if (i > 0) sText = "File Not Empty";

				result = sText;
			}
			catch (Exception)
			{
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public string GetAllTextFromFile(string FileName = "")
		{
			string result = null;

			try
			{
				int ff;
				int i;
				string sText;

				sText = "";

				if (!string.IsNullOrEmpty(FileName)) strFileName = FileName;

				i = 0;
				ff = FileSystem.FreeFile();
				FileSystem.FileOpen(ff, strFileName, OpenMode.Input, OpenAccess.Default, OpenShare.Default);
				while (!FileSystem.EOF(ff))
				{
					Array.Resize(ref strFileText, i + 2);
					strFileText[i] = FileSystem.LineInput(ff);
					// The separator is added only once text exists, so blank leading lines vanish:
					// lines "" and "a" join to "a".
					if (sText != "") sText = sText + "\r\n";
					sText = sText + strFileText[i];
					i = i + 1;
				}

				intTotalLine = i;

				FileSystem.FileClose(ff);

				result = sText;
			}
			catch (Exception)
			{
			}
			return result;
		}

		public bool CreateDir(ref string strPath)
		{
			try
			{
				FileSystem.MkDir(strPath);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public bool DeleteFile(string FileName = "")
		{
			try
			{
				if (!string.IsNullOrEmpty(FileName)) strFileName = FileName;

				if (string.IsNullOrEmpty(strFileName))
				{
					return false;
				}

				FileSystem.Kill(strFileName);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public bool DeleteDir(ref string DirName)
		{
			try
			{
				string sFile;
				string sDir;
				string sFullDir;

				sFile = FileSystem.Dir(DirName + "\\*.*", FileAttribute.Normal);
				while (!string.IsNullOrEmpty(sFile))
				{
					FileSystem.Kill(DirName + "\\" + sFile);
					sFile = FileSystem.Dir();
				}

				while (true)
				{
					// Dir is restarted on every pass because the recursive call resets its
					// enumeration state. The loop ends once only "." and ".." remain, or when a
					// subdirectory cannot be removed.
					sDir = FileSystem.Dir(DirName + "\\\\*.*", FileAttribute.Directory);
					while ((sDir == ".") || (sDir == ".."))
					{
						sDir = FileSystem.Dir();
					}
					if (string.IsNullOrEmpty(sDir)) break;
					sFullDir = DirName + "\\" + sDir;
					if (!DeleteDir(ref sFullDir)) return false;
				}

				// RmDir runs only after the files and subfolders are gone. If it throws, the
				// method returns false.
				FileSystem.RmDir(DirName);

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
