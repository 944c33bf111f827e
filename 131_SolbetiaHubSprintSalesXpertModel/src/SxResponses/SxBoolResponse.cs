namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses
{
    /// <summary>
    /// This class represent a generic bool response
    /// </summary>
    public class SxBoolResponse
    {
        /// <summary>
        /// The return value
        /// </summary>
        public bool ReturnValue { get; set; }

        /// <summary>
        /// Status of that response
        /// </summary>
        public SxResponseStatus SxResponseStatus { get; set; }

        /// <summary>
        /// The XML output where needed
        /// </summary>
        public string XmlNodeOutput { get; set; }
    }
}
