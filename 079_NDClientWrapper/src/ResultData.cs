/*
 * Plain containers for command output. ResultData pairs a result with an error, and
 * MultiCommandCallbackData groups per-command results with their commands and an overall error.
 */
using System;
using System.Linq;

namespace NDClientWrapper
{
    /// <summary>
    /// The debugger shows at most the first 30 characters of Result.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Result: {Result.Substring(0, System.Math.Min(Result.Length, 30))}...   Error: {Error}")]
    public class ResultData
    {
        public string Result { get; set; }
        public string Error { get; set; }
    }

    public class MultiCommandCallbackData
    {
        public ResultData[] Result { get; set; }
        public string[] Commands { get; set; }
        public string Error { get; set; }
    }
}
