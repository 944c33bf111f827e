namespace Solbetia.Hub.Sprint.ApiClient.Interfaces
{
    /// <summary>
    /// The SalesXpert (SX) server: its revisions, task list, account team and version services.
    /// </summary>
    public interface ISxServer : ISxRevisionsWS, ISxTaskList, ISxAccountTeamManagment, ISxVersion
    {
    }
}
