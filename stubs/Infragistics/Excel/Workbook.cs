// Stand-in for Infragistics.Excel.Workbook (Infragistics Excel): the workbook a grid export wrote, with the file it
// was saved to.
namespace Infragistics.Excel
{
    public class Workbook
    {
        public Workbook(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }
}
