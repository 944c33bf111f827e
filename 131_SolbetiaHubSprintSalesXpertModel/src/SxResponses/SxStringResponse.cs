namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses
{
    /// <summary>
    /// This class represent a generic string response
    /// </summary>
    public class SxStringResponse
    {
        /// <summary>
        /// The return value
        /// </summary>
        public string ReturnValue { get; set; }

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
