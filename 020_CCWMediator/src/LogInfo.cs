// ReSharper disable once CheckNamespace
namespace CCWMediator
{
    /// <summary>
    /// LogInfo
    /// </summary>
    public class LogInfo
    {
        /// <summary>
        /// Operation
        /// </summary>
        public string Operation { get; set; }

        /// <summary>
        /// Direction
        /// </summary>
        public string Direction { get; set; }

        /// <summary>
        /// Text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// When true, the file goes into an Async subfolder of the daily log folder.
        /// </summary>
        public bool ForAsync { get; set; }

        /// <summary>
        /// Include the leading dot, e.g. ".json". Null or empty means ".xml".
        /// </summary>
        public string FileExtension { get; set; }

        /// <summary>
        /// LogInfo
        /// </summary>
        public LogInfo()
        {            
        }

        /// <summary>
        /// LogInfo
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="direction"></param>
        /// <param name="text"></param>
        public LogInfo(string operation, string direction, string text)
        {            
            Operation = operation;
            Direction = direction;
            Text = text;
        }
    }
}
