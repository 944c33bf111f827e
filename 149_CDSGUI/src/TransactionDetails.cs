namespace CDSGUI
{
    /// <summary>
    /// What the transactions window shows of one request in its details list: project, name,
    /// time created, devices in the request and devices processed so far.
    /// </summary>
    public struct TransactionDetails
    {
        public TransactionDetails(string projectName, string transactionName, int deviceInTransaction, int devicesInProcess, string timeCreated)
        {
            ProjectName = projectName;
            TransactionName = transactionName;
            DeviceInTransaction = deviceInTransaction;
            DevicesInProcess = devicesInProcess;
            TimeCreated = timeCreated;
        }

        public string ProjectName { get; set; }
        public string TransactionName { get; set; }
        public int DeviceInTransaction { get; set; }
        public int DevicesInProcess { get; set; }
        public string TimeCreated { get; set; }
    }
}
