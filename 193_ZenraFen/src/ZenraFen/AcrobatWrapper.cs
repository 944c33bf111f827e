/*
 * Converts Excel workbooks and Word documents to PDF with Aspose, can open the result, and reports
 * each failure to the user in a message box. A single instance, created under a lock, applies the
 * Aspose license once in its constructor, and the static Word path fetches that instance before
 * converting. The private error helper turns a message into a false result, so a failure path can
 * show a dialog and return in one statement.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ZenraFen
{
  public class AcrobatWrapper
  {
    private static AcrobatWrapper currInstance = null;
    private static readonly object m_lock = new object();

    private readonly string PDF_EXT = ".pdf";
    private static readonly string DOC_EXT = ".doc";
    private static readonly string DOCX_EXT = ".docx";

    #region Constructors
    /// <summary>
    /// Runs once per process because createInstance keeps the instance it creates, so the license
    /// is set before any conversion.
    /// </summary>
    private AcrobatWrapper()
    {
      AsposeWrapper.SetLicense();
    }

    public static AcrobatWrapper createInstance()
    {
      lock (m_lock)
      {
        if (currInstance == null)
          currInstance = new AcrobatWrapper();
      }
      return currInstance;
    }

    #endregion

    #region Methods

    public bool ConvertExcelToPDF(string fileName, bool bOpenIt)
    {
      if (!FileExist(fileName))
        return false;

      // Swaps the extension for .pdf next to the source, e.g. C:\rep\data.xlsx becomes
      // C:\rep\data.pdf.
      string pdfFilename = fileName.Replace(Path.GetExtension(fileName), PDF_EXT);

      Aspose.Cells.Workbook wb = null;
      try
      {
        wb = new Aspose.Cells.Workbook(fileName);

        foreach (Aspose.Cells.Worksheet worksheet in wb.Worksheets)
        {
          worksheet.PageSetup.Orientation = Aspose.Cells.PageOrientationType.Landscape;
          Aspose.Cells.Cells cells = worksheet.Cells;
          int nMaxRow = cells.MaxDataRow;
          int nMaxCol = cells.MaxDataColumn;
          // MaxDataRow is zero-based, so a value of 9 gives the area A1:AA10; the columns are
          // always A through AA.
          string area = "A1:AA" + (nMaxRow + 1).ToString();
          worksheet.PageSetup.PrintArea = area;
        }

        // Formulas are recalculated before saving so the PDF shows computed values.
        wb.CalculateFormula();

        try
        {
          wb.Save(pdfFilename, Aspose.Cells.SaveFormat.Pdf);
        }
        catch (IOException)
        {
          // A locked target file gets one retry; a second IOException shows the abort message and
          // returns false, and other exceptions go to the outer handler.
          var dlgRes = MessageBox.Show(string.Format(Resource.IDS_WARNING_GENERATE_PDF, "\n"), Resource.IDS_CAPTION_GENERATE_PDF, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation);
          if (dlgRes == DialogResult.Retry)
          {
            try
            {
              wb.Save(pdfFilename, Aspose.Cells.SaveFormat.Pdf);
            }
            catch (IOException)
            {
              return error(Resource.IDS_ABORT_GENERATE_PDF, Resource.IDS_ABORT_CAPTION);
            }
            catch (Exception)
            {
              throw;
            }
          }
        }
      }
      catch (Exception ex)
      {
        return error(ex.Message);
      }

      return bOpenIt ? OpenPDF(pdfFilename) : true;
    }

    public static bool ConvertDocToPDF(string fileName, int bOpenIt, out int bResult)
    {
      // bResult mirrors the bool return as a BOOL_CODES value and starts as BC_TRUE.
      bResult = (int)BOOL_CODES.BC_TRUE;

      var instance = createInstance();
      // The extension test is case-sensitive, so a name ending in .DOC is rejected.
      if (instance == null || !instance.FileExist(fileName) || !(fileName.EndsWith(DOC_EXT)
                                                                 || fileName.EndsWith(DOCX_EXT)))
      {
        bResult = (int)BOOL_CODES.BC_FALSE;
        return false;
      }

      var pdfFilename = fileName.Replace(Path.GetExtension(fileName), instance.PDF_EXT);
      // Any "~1" in the name is removed, e.g. C:\REPORT~1.pdf becomes C:\REPORT.pdf.
      if (pdfFilename.Contains("~1"))
        pdfFilename = pdfFilename.Replace("~1", "");

      try
      {
        var doc = new Aspose.Words.Document(fileName);
        doc.Save(pdfFilename);

        // The source document is deleted after a successful save; if that fails, false is returned
        // and the PDF is not opened.
        try { File.Delete(fileName); }
        catch
        {
          bResult = (int)BOOL_CODES.BC_FALSE;
          return false;
        }

        if ((int)BOOL_CODES.BC_TRUE == bOpenIt)
        {
          if (!instance.OpenPDF(pdfFilename))
          {
            bResult = (int)BOOL_CODES.BC_FALSE;
            return false;
          }
        }

        return true;
      }
      catch (Exception ex)
      {
        bResult = (int)BOOL_CODES.BC_FALSE;
        return instance.error(ex.Message);
      }
    }

    #endregion

    #region Private functions

    private bool OpenPDF(string pdfFile)
    {
      try
      {
        Process.Start(pdfFile);
      }
      catch 
      {
        return error(string.Format(Resource.IDS_PDF_REPORT_FAILED));
      }
      return true;
    }

    private bool FileExist(string fileName)
    {
      if (System.IO.File.Exists(fileName))
        return true;

      return error(string.Format(Resource.IDS_SOURCE_FILE_NOT_EXIST));
    }

    /// <summary>
    /// Returns true for a null or empty message; otherwise shows it, captioned by IDS_REPORT_TITLE
    /// unless a caption is given, and returns false.
    /// </summary>
    private bool error(string errMsg, string errCaption = "")
    {
      if (string.IsNullOrEmpty(errMsg))
        return true;
      errCaption = string.IsNullOrEmpty(errCaption) ? string.Format(Resource.IDS_REPORT_TITLE) : errCaption;
      MessageBox.Show(errMsg, errCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
      return false;
    }
    #endregion
  }
}
