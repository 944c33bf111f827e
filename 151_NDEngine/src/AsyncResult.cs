/*
 * Carries the outcome of an asynchronous request as a ResultValue code plus a free-text
 * description, defaulting to Unknown and an empty string when omitted.
 */
namespace NDEngine
{
    public class AsyncResult
    {
        public enum ResultValue
        {
            /// <summary>
            /// Unknown is zero, so default(ResultValue) is Unknown.
            /// </summary>
            Unknown = 0,
            Success,
            Fail,
            Timeout,
            PartialResult,
            Canceled,
            EnforcedCompleted
        }

        public AsyncResult(ResultValue result = ResultValue.Unknown, string description = "")
        {
            Result      = result;
            Description = description;
        }


        public ResultValue Result { get; set; }
        public string Description { get; set; }
    }
}
