/*
 * Gathers every service contract into one client type that also exposes a settable Timeout.
 */
namespace Solbetia.Hub.Sprint.ApiClient.Interfaces
{
  public interface IApiClient : IBpmServer,
    ISxServer,
    ISxVersion,
    ISxRevisionsWS,
    ISxTaskList,
    ISxAccountTeamManagment


  {
    int Timeout { get; set; }
  }
}
