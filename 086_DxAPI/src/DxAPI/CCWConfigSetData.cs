using System;
using System.Linq;

namespace DxAPI
{
    /// <summary>
    /// This class defines the configuration sets attributes data returned from CCW Websrvice.
    /// </summary>
    public class CCWConfigSetData
    {
        /// <summary>
        /// Configuration Id
        /// </summary>
        public String configID;
        /// <summary>
        /// configuration Name
        /// </summary>
        public String configName;
    }
}
