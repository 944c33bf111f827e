using System;
using System.Linq;

namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests
{
    /// <summary>
    /// This class represent a generic request object
    /// </summary>
    public class SxGenericRequest
    {
        /// <summary>
        /// User input info send throw XML standard node
        /// </summary>
        public string XmlNodeInput { get; set; }

        /// <summary>
        /// ProjectID that selected from the client side - Only Children will be returned!
        /// </summary>
        public long ProjectID { get; set; }

        /// <summary>
        /// Total top rows to return - If not filled all rows should be returned - used in blanket proposal SX
        /// </summary>
        public int TotalTopRows { get; set; }

        /// <summary>
        /// FromDate 
        /// </summary>
        public DateTime FromDate { get; set; }

        /// <summary>
        /// ToDate 
        /// </summary>
        public DateTime ToDate { get; set; }

        /// <summary>
        ///  SerializaSet =0, Serialize =1, De_Serializa =2
        /// </summary>
        public int PredicateMode { get; set; }

        /// <summary>
        /// Used to pass "currently associated project" along a request mainly when needed to identify DC
        /// </summary>
        public string CurrentProject { get; set; }
    }
}
