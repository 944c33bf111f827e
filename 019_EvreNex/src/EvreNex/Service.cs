/*
 * Converts an entity identifier of the form number:suffix into display text; Dispose does no work.
 */
namespace ElterixAPI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public class Service: IDisposable
    {
        /// <summary>
        /// Null or empty input gives "", and input without a colon is returned unchanged. A suffix
        /// equal to TEMP gives "". Any other suffix is followed by the number padded to at least
        /// three digits: "7:AB" becomes "AB007" and "1234:X" becomes "X1234". A prefix that is not
        /// an integer makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public static string EntityID2DisplayVal(string strParam)
        {
            string displayVal;
            displayVal = "";
            if (!string.IsNullOrEmpty(strParam))
            {
                int colonIndex;
                colonIndex = strParam.IndexOf(':');
                if (colonIndex == -1)
                {
                    return strParam;
                }
                string part2;
                part2 = strParam.Substring(colonIndex + 1);
                if (part2 == "TEMP")
                {
                    return "";
                }
                string part1;
                part1 = String.Format("{0:000}", System.Convert.ToInt32(strParam.Substring(0, colonIndex)));
                displayVal = part2 + part1;
            }
            return displayVal;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
