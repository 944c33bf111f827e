/*
 * Holds the relative request paths of the hub sprint API as static readonly strings, grouped into
 * nested classes by area. Every path starts with "/hub-sprint/api/". The BPM paths continue with
 * lowercase, hyphenated segments under "bpm", and the others with PascalCase operation names under
 * "sx". The paths carry no scheme or host, so a request needs a server base address added before
 * it can be sent.
 */
namespace Solbetia.Hub.Sprint.ApiClient
{
    /// <summary>
    /// Serves only as a container; the nested classes hold the strings and none of them has
    /// instance members.
    /// </summary>
    internal class ApiUriStrings
    {
        /// <summary>
        /// Upload endpoints. They are the only paths outside the "sx" segment, and they use
        /// lowercase, hyphenated names.
        /// </summary>
        internal class BPM
        {
            /// <summary>
            /// Each string is the literal path sent to the server, so any change to its spelling or
            /// casing changes the endpoint called.
            /// </summary>
            public static readonly string UploadPDD = "/hub-sprint/api/bpm/upload-pdd";
            public static readonly string UploadEEOR = "/hub-sprint/api/bpm/upload-eeor";
        }

        /// <summary>
        /// Account and team lookups. These share the "/hub-sprint/api/sx/" prefix with the
        /// revision, task list and version groups, so the nested class only groups them for
        /// callers.
        /// </summary>
        internal class SxAccountTeamManagment
        {
            public static readonly string DoesUserExistInDC = "/hub-sprint/api/sx/DoesUserExistInDC";
            public static readonly string FindUserRelatedProjects = "/hub-sprint/api/sx/FindUserRelatedProjects";
            public static readonly string UpdateUserRelatedProjectsInfo = "/hub-sprint/api/sx/UpdateUserRelatedProjectsInfo";
        }

        /// <summary>
        /// The largest group, covering checkout, checkin, undo, sync, diff, project and user
        /// operations, all on the same "sx" prefix.
        /// </summary>
        internal class SxRevisions
        {
            public static readonly string GetRevisions = "/hub-sprint/api/sx/GetRevisions";
            public static readonly string GetRevisionsWithPredicate = "/hub-sprint/api/sx/GetRevisionsWithPredicate";
            public static readonly string GetProjectHierarchy = "/hub-sprint/api/sx/GetProjectHierarchy";
            public static readonly string GetVersion = "/hub-sprint/api/sx/GetVersion";
            public static readonly string GetDiff = "/hub-sprint/api/sx/GetDiff";
            public static readonly string UpdateRevisionMetaData = "/hub-sprint/api/sx/UpdateRevisionMetaData";
            public static readonly string CreateAndCheckout = "/hub-sprint/api/sx/CreateAndCheckout";
            public static readonly string Checkin = "/hub-sprint/api/sx/Checkin";
            public static readonly string PartialCheckin = "/hub-sprint/api/sx/PartialCheckin";
            public static readonly string GetIsLatestVersion = "/hub-sprint/api/sx/GetIsLatestVersion";
            public static readonly string Checkout = "/hub-sprint/api/sx/Checkout";
            public static readonly string GetUserInfo = "/hub-sprint/api/sx/GetUserInfo";
            public static readonly string UndoCheckin = "/hub-sprint/api/sx/UndoCheckin";
            public static readonly string GetUsersByDCRoles = "/hub-sprint/api/sx/GetUsersByDCRoles";
            public static readonly string GetCheckoutRevStatus = "/hub-sprint/api/sx/GetCheckoutRevStatus";
            public static readonly string Synchronize = "/hub-sprint/api/sx/Synchronize";
            public static readonly string UndoCheckout = "/hub-sprint/api/sx/UndoCheckout";
            public static readonly string DeleteProject = "/hub-sprint/api/sx/DeleteProject";
            public static readonly string GetServerTime = "/hub-sprint/api/sx/GetServerTime";
            public static readonly string UpdateUserInfo = "/hub-sprint/api/sx/UpdateUserInfo";
            public static readonly string CheckVersionNum = "/hub-sprint/api/sx/CheckVersionNum";
            
        }

        /// <summary>
        /// Task list endpoints, including a separate TestGetTaskList path next to GetTaskList.
        /// </summary>
        internal class SxTaskList
        {
            public static readonly string GetTaskList = "/hub-sprint/api/sx/GetTaskList";
            public static readonly string UpdateTasks = "/hub-sprint/api/sx/UpdateTasks";
            public static readonly string SetSubmittedDate = "/hub-sprint/api/sx/SetSubmittedDate";
            public static readonly string TestGetTaskList = "/hub-sprint/api/sx/TestGetTaskList";
        }

        /// <summary>
        /// The only member here is GetSXVersion, which is a different path from
        /// SxRevisions.GetVersion.
        /// </summary>
        internal class SxVersion
        {
            public static readonly string GetSXVersion = "/hub-sprint/api/sx/GetSXVersion";
        }
    }
}
