/*
 * Discovery seed: an IP address plus hop count. The address is serialized through its string form.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Net;
using NDEngine.Utils;

namespace NDEngine.Models
{
    [DebuggerDisplay("Seed {SeedToSerialize} HopCount {HopCount}")]
    public class ScopeSeedModel : ICloneable
    {
        [JsonIgnore]
        public IPAddress Seed { get; set; }
        /// <summary>
        /// JSON-facing form of Seed, which is itself ignored by JSON. Null clears Seed. An
        /// unparsable string leaves Seed unchanged. A string equal to the current address skips
        /// reparsing.
        /// </summary>
        public string SeedToSerialize
        {
            get
            {
                return Seed?.ToString();
            }
            set
            {
                if (value == null && Seed != null)
                {
                    Seed = null;
                    return;
                }

                if (value != null && ((Seed != null && value != Seed.ToString()) || Seed == null))
                { 
                    if (IPAddress.TryParse(value, out IPAddress addr))
                    {
                        Seed = addr;
                    }
                }
            }
        }
        public int HopCount { get; set; }

        public ScopeSeedModel() { }

        public ScopeSeedModel(string ipAddress, int hopCount) 
        {

            // An unparsable or null string leaves Seed null without an error.
            if (IPAddress.TryParse(ipAddress, out IPAddress addr))
            {
                Seed = addr;
            }

            HopCount = hopCount;
        }

        public ScopeSeedModel(IPAddress ipAddress, int hopCount)
        {
            this.Seed = ipAddress;
            HopCount = hopCount;
        }

        /// <summary>
        /// Round-trips the address through its string form, so a null Seed stays null in the copy.
        /// </summary>
        public object Clone()
        {
            return new ScopeSeedModel(Seed?.ToString(), HopCount);
        }

        public static int SchemaVersion { get; set; } = 1;
    }
}
