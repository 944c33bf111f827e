namespace CCWMediator
{
    internal partial class UnresolvedApplyServiceItem
    {
        /// <summary>The host device CORE could not resolve.</summary>
        internal NreAPI.Device nresource;
    }
}
