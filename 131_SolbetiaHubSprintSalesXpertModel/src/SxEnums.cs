namespace Solbetia.Hub.Sprint.SalesXpert.Models
{
    /// <summary>
    /// This enum Represent the general status of a request
    /// </summary>
    public enum SxActionStatusEnum {
        /// <summary>
        /// Members take implicit values from their position, so Unknown is 0. It is the value of
        /// ActionStatus on any SxResponseStatus that was created but never set, so a client cannot
        /// read it as success or failure. New members belong at the end. Reordering or inserting
        /// shifts the numbers of the members after it, which would break any code that stores,
        /// compares or casts these values as integers while leaving code that uses names
        /// unaffected. Code that branches on ActionStatus should handle all five values.
        /// </summary>
        Unknown,
        /// <summary>
        /// User defined
        /// </summary>
        Fail,
        /// <summary>
        /// User defined
        /// </summary>
        Success,
         /// <summary>
        /// User defined
        /// </summary>
        Warning,
        /// <summary>
        /// The request could not be made: the client caught an exception
        /// </summary>
        Exception
    }

    /// <summary>
    /// This enum Represents a detailed status of a request, added as additional info source so that client-side can handle
    /// certain cases with meaningful popup messages etc..
    /// </summary>
    public enum SxDetailedActionStatusEnum {
        /// <summary>
        /// The unknown
        /// </summary>
        Unknown,
        /// <summary>
        /// The internal error
        /// </summary>
        InternalError,
        /// <summary>
        /// The checkout fail_ me checkedout
        /// </summary>
        CheckoutFail_MeCheckedout,
        /// <summary>
        /// The checkout fail_ others checkedout
        /// </summary>
        CheckoutFail_OthersCheckedout,
        /// <summary>
        /// The checkin fail_ not latest
        /// </summary>
        CheckinFail_NotLatest,
        /// <summary>
        /// The checkin fail_ not checkedout
        /// </summary>
        CheckinFail_NotCheckedout,
        /// <summary>
        /// The create project fail_ name exist
        /// </summary>
        CreateProjectFail_NameExist,
        /// <summary>
        /// The project not exist
        /// </summary>
        ProjectNotExist,
        /// <summary>
        /// The undo checkout fail_ not checkedout
        /// </summary>
        UndoCheckoutFail_NotCheckedout,
        /// <summary>
        /// The undo checkout fail_ others checkedout
        /// </summary>
        UndoCheckoutFail_OthersCheckedout,
        /// <summary>
        /// The undo checkin fail_ not latest
        /// </summary>
        UndoCheckinFail_NotLatest,
        /// <summary>
        /// The undo checkin fail_ in use
        /// </summary>
        UndoCheckinFail_InUse,
        /// <summary>
        /// The invalid checkout revision
        /// </summary>
        InvalidCheckoutRev,
        /// <summary>
        /// The invalid baseline revision
        /// </summary>
        InvalidBaselineRev,
        /// <summary>
        /// Currently not in use
        /// </summary>
        CreateTasksFailed_UnknownStatus,
        /// <summary>
        /// Used when web method cant retreive users info
        /// </summary>
        GetUserInfoFailed_UnknownStatus,
        /// <summary>
        /// The check version num failed
        /// </summary>
        CheckVersionNumFailed,
        /// <summary>
        /// A parameter of the request was invalid; the client should perform the action again
        /// </summary>
        SxActionStatusInvalidParameterRetryAction,
        /// <summary>
        /// The SX id sent with the request was not found
        /// </summary>
        SxActionStatusSxIdNotFound
    }
}
