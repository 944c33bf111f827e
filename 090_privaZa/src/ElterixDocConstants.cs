/*
 * String constants for a log file name and for XML element names: the object node path, the error
 * list tags and two severity values.
 */
using System.Collections.Generic;

namespace privaZa
{
    class ElterixDocConstants
    {
        /// <summary>
        /// Starts with a backslash, so it can be appended directly to a directory path.
        /// </summary>
        public const string LOG_FILENAME = @"\DocGenerator.log";

        public const string NODE_OBJECT_NAME = "elterixObject";
        public const string NODE_ERROR_OBJECT_NAME = "elterixError";

        #region Nodes Paths
        public const string NODE_OBJECT_PATH_1 = "elterixDocDefinitions";
        public const string NODE_OBJECT_PATH_2 = "body";
        public const string NODE_OBJECT_PATH_3 = "elterixObjectList";
        /// <summary>
        /// Holds the same value as NODE_OBJECT_NAME.
        /// </summary>
        public const string NODE_OBJECT_PATH_4 = "elterixObject";
        public const string NODE_OBJECT_PATH_ERROR = "elterixErrorsList";
        #endregion

        #region Error List XML tags
        public const string NODE_ERROR_ID = "id";
        public const string NODE_ERROR_DESCRIPTION = "description";
        public const string NODE_ERROR_SEVERITY = "severity";

        public const string C_ERROR_SEVERITY_CRITICAL = "Critical";
        public const string C_ERROR_SEVERITY_WARNING = "Warning";


        #endregion
    }
}
