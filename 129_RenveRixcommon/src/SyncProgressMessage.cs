namespace RenveRix.common
{
    /// <summary>
    /// this clas represents a progress message during synchronization process
    /// </summary>
    public class SyncProgressMessage
    {
        /// <summary>
        /// this class represent a backgournd synchronization progress message
        /// </summary>
        public SyncProgressMessage()
        {
        }

        /// <summary>
        /// A constructor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="state"></param>
        /// <param name="numUploads"></param>
        /// <param name="sysName"></param>
        /// <param name="type"></param>
        public SyncProgressMessage(string message, string caption, SyncProgressState state, int numUploads, string sysName, Consts.ConnectorType type)
        {
            // Caption is accepted second in the parameter list but assigned last here. The order
            // does not matter, because every assignment is independent.
            Message = message;
            State = state;
            NumUploads = numUploads;
            SystemName = sysName;
            // A SyncProgressMessage created with the parameterless constructor leaves every string
            // null and the counts at zero, so handlers should check for null before formatting.
            ConnectorType = type;
            Caption = caption;
        }

        /// <summary>
        /// a message caption
        /// </summary>
        public string Caption { get; set; }
        
        /// <summary>
        /// the state of this class
        /// </summary>
        public SyncProgressState State { get; set; }    

        /// <summary>
        /// the message to notify on progress
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// number of uploads to be performed
        /// </summary>
        public int NumUploads { get; set; }

        /// <summary>
        /// the system we are syncrhonizing project to
        /// </summary>
        public string SystemName { get; set; }

        /// <summary>
        /// the connector type eg. IBM FileNwt, sharepoint etc.,.
        /// </summary>
        public Consts.ConnectorType ConnectorType { get; set; }

        /// <summary>
        /// The messages that must be provided to runworeker message handler by user for any action
        /// because of the fact that those might be not static
        /// </summary>
        public static class Messages
        {
            /// <summary>
            /// These are mutable static fields, so changing one affects every sender in the
            /// process.
            /// </summary>
            public static string Starting = "Starting synchronization";
            public static string SynchMetadata = "Synchronizing metadata";
        }
    }
}
