/*
 * Launches ExportNIF.exe as a separate process, passing the scope range, sub-drawing flag and
 * optional drawing ids as command-line arguments.
 */
using System.Windows.Forms;
using System.Diagnostics;
namespace ZenraFen
{
    /// <summary>
    /// Helper class to *.NIF files opeing
    /// </summary>
    public class VisioHelper
    {
        /// <summary>
        /// For 2, true and "5,7" the arguments are "-range 2 -includeSubDrawing True -drawings
        /// 5,7"; the call does not wait for the process.
        /// </summary>
        public static void ExportToVisio(int scopeRange, bool includeSubDrawing, string drawingsIds)
        {
            // Export NIF
            string args = "-range " + scopeRange.ToString() + " -includeSubDrawing " + includeSubDrawing.ToString();

            if (!string.IsNullOrEmpty(drawingsIds))
                args += " -drawings " + drawingsIds;
            Process.Start("ExportNIF.exe", args);
        }
    }
}
