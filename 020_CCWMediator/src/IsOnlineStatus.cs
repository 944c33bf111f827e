namespace CCWMediator
{
    /// <summary>
    /// Whether a part number can be configured online, as handed back to the host's status out-value
    /// (-1 while no communicator is known).
    /// </summary>
    public enum IsOnlineStatus
    {
        Unavailable = 0,
        Available = 1
    }
}
