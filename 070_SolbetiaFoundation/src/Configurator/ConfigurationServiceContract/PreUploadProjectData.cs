/*
 * Sent before a project upload. It holds the upload status, a list of vendor price lists, two
 * separate integer version counters and a last-modified DateTime. The class keeps no link between
 * UserVersion and Version.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class PreUploadProjectData
    {
        [DataMember]
        public UploadProjectStatus Status { get; set; }

        [DataMember]
        public List<NVendorPriceList> PriceLists { get; set; }
        
        [DataMember]
        public int UserVersion { get; set; }

        [DataMember]
        public int Version { get; set; }

        [DataMember]
        public DateTime LastModifiedDate { get; set; }
    }
}
