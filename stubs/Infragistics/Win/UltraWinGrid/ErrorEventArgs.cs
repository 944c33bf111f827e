// Stand-in for Infragistics.Win.UltraWinGrid.ErrorEventArgs and its handler (Infragistics Windows
// Forms): an error the grid met (a value a cell could not take); cancel to keep quiet about it.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

    public class ErrorEventArgs : CancelEventArgs
    {
        public ErrorEventArgs(ErrorType errorType, string errorText, DataErrorInfo dataErrorInfo)
        {
            ErrorType = errorType;
            ErrorText = errorText;
            DataErrorInfo = dataErrorInfo;
        }

        public ErrorType ErrorType { get; private set; }
        public string ErrorText { get; set; }
        /// <summary>For a data error, what caused it; null for other errors.</summary>
        public DataErrorInfo DataErrorInfo { get; private set; }
    }
}
