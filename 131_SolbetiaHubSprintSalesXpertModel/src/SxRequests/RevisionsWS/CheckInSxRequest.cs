using System;

namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method request:
    /// CheckIn.asmx/CheckIn
    /// </summary>
    public class CheckInSxRequest
    {
        /// <summary>
        /// The user that check the revision
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// The root/baseline Revision
        /// </summary>
        public string BaselineRevision { get; set; }

        /// <summary>
        /// The initial checkout revision of the project.
        /// </summary>
        public string CheckoutRevision { get; set; }

        /// <summary>
        /// String containing the precedence mode of each project in the checkout revision order i.e 'Propose,Raw'.
        /// For new created projects just set to an empty string (they're always Raw).
        /// Upon updates to existing projects the editable diff is getting calculate based on this parameter.
        /// </summary>
        public string ActionModeArray { get; set; }

        /// <summary>
        /// usercard
        /// </summary>
        public string UserXml { get; set; }

        /// <summary>
        /// The special attributes of the root project.
        /// This represents the user's work and if unknown (E.G no user relation to the design at all) the system
        /// will create a new entry for the user and update the special attributes.
        /// </summary>
        public string[][] RootProjectSpecialAttributes { get; set; }

        /// <summary>
        /// A comment for the current check-in
        /// </summary>
        public string CheckinComments { get; set; }

        /// <summary>
        /// A label for the current check-in
        /// </summary>
        public string CheckinLabel { get; set; }
    }
}
