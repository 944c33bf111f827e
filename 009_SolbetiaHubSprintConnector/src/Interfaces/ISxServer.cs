namespace Solbetia.Hub.Sprint.Connector.Interfaces
{
    /// <summary>
    /// The SX server as SprintDAL hands it out, whichever back end (Hub REST or legacy SOAP) serves it.
    /// </summary>
    public interface ISxServer : ApiClient.Interfaces.ISxServer
    {
        /// <summary>Timeout of the requests, in milliseconds.</summary>
        int Timeout { get; set; }
    }

    /// <summary>
    /// What both back ends offer beside the SX calls: the request timeout and its reset.
    /// </summary>
    public interface ISprintDAL
    {
        int Timeout { get; set; }
        void InitializeToDefault();
    }

    /// <summary>
    /// The BPM server as SprintDAL hands it out (Hub back end only).
    /// </summary>
    public interface IBpmServer : ApiClient.Interfaces.IBpmServer
    {
    }
}
