using System;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZenraFen
{
    /// <summary>
    /// serialization of report data to file and call to excel and vb extension
    /// </summary>
    [Serializable]
    public class ReportDataSerializationMHT : ReportDataSerialization
    {
        public static ReportDataSerializationMHT GetInstance
        {
            get
            {
                if (CurrInst == null)
                    CurrInst = new ReportDataSerializationMHT();
                return (ReportDataSerializationMHT)CurrInst;
            }
        }

        /// <summary>
        /// open  the mht in web browser when after done
        /// </summary>
        /// <param name="inputFile">html file name</param>
        /// <param name="bOpenIt">default open</param>
        public void Init(string inputFile, bool bOpenIt = true)
        {
            // FormatPdf is always false for MHT reports, and OpenIt defaults to true here, unlike
            // the base Init.
            Init(inputFile, bOpenIt, false);
        }
    }  
}
