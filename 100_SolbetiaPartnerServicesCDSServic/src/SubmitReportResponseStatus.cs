namespace Solbetia.PartnerServices.CDS.ServiceAgent
{
    /// <summary>
    /// Status the IPv6 service returns for a report submission; the agent counts SUCCESS and
    /// SUBMITTED as accepted.
    /// </summary>
    public enum SubmitReportResponseStatus
    {
        SUCCESS,
        SUBMITTED,
        FAILURE
    }
}
