/*
 * Declares types that the rest of the library shares: two enums with explicit numeric values, a
 * struct of customer search fields, and delegate signatures for progress, completion, status and
 * log events. The last namespace adds two delegates for the request classes, matching the shapes
 * of the manager's response and log methods.
 */
using System;
using System.Web.Services.Protocols;
using System.Xml.Schema;

namespace CDSAPI
{
    /// <summary>
    /// The explicit values fix each member's number, so code that stores or compares these enums as
    /// integers keeps its meaning if members are reordered.
    /// </summary>
    public enum UserType { Cisco = 1, Partner = 2}
    /// <summary>
    /// NotSent is 0, so a default IPv6SendStatus value reads as NotSent.
    /// </summary>
    public enum IPv6SendStatus { NotSent = 0, Sent = 1, Failed = 2}
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails'
    /// <summary>
    /// A plain value type with public string fields, each null by default until set.
    /// </summary>
    public struct CustomerSearchDetails
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails'
    {
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails.PartyName'
        public String PartyName;
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails.PartyName'
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails.AddressLine'
        public String AddressLine;
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails.AddressLine'
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails.City'
        public String City;
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails.City'
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails.State'
        public String State;
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails.State'
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails.Country'
        public String Country;
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails.Country'
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails.PostalCode'
        public String PostalCode;
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member 'CustomerSearchDetails.PostalCode'
    }

    /// <summary>
    /// params lets handlers be invoked with any number of device counts, including none.
    /// </summary>
    public delegate void StatusDevicesUploadedEventHandler(object sender, params int[] nDevicesCompleted);
    public delegate void StepProgressbarEventHandler();

    public delegate void TransactionCompletedEventHandler(object sender, TransactionCompletedEventArgs e);

    /// <summary>
    /// Carries only a success flag and no sender.
    /// </summary>
    public delegate void DownloadCompletedEventHandler(bool status);
    public delegate void StopPressedEventHandler(object sender);

    //status change
    public delegate void StatusChangesEventHandler(object sender, StatusChangesEventArgs e);
    public delegate void CDSLogEventHandler(object sender, CDSLogEventArgs e);

}

namespace CDSAPI.CDSRequests
{
    /// <summary>
    /// Takes a CDSAsyncAbstractRequest and returns nothing, the same shape as
    /// CDSAsyncReqManager.ProcessResponse.
    /// </summary>
    internal delegate void ProcessResponseInt(CDSAsyncAbstractRequest request);
    /// <summary>
    /// Has the same shape as the manager's SendLogEvent and FireLogEvent methods.
    /// </summary>
    public delegate void SendLog(string message);
}
