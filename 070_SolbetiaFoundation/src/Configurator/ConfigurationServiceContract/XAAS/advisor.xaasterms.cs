/*
 * Mirrors a nested terms payload as data contracts. Xaasterms holds the terms, a requested start
 * date and a target country. Terms splits into initial, prepay, billing-model and renewal choices,
 * each a wrapper around one selected value. Select and Path sit outside that tree and pair a path
 * value with a quantity and a selection type. Because no DataMember sets a Name, the lower-case
 * member names serve directly as element names.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.XAAS
{
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
    [DataContract]
    public class Xaasterms
    {
        [DataMember]
        public Terms terms { get; set; }
        [DataMember]
        public Startdate startdate { get; set; }
        [DataMember]
        public Servicetocountry servicetocountry { get; set; }

    }
    [DataContract]
    public class Terms
    {
        [DataMember]
        public Initial initial { get; set; }
        [DataMember]
        public Prepay prepay { get; set; }
        [DataMember]
        public Billingmodel billingModel { get; set; }
        [DataMember]
        public Renewal renewal { get; set; }
    }
    /// <summary>
    /// Initial and Renewal store selected as an int, while Prepay and Billingmodel store it as a
    /// string.
    /// </summary>
    [DataContract]
    public class Initial
    {
        [DataMember]
        public int selected { get; set; }
    }
    [DataContract]
    public class Prepay
    {
        [DataMember]
        public string selected { get; set; }
    }
    [DataContract]
    public class Billingmodel
    {
        [DataMember]
        public string selected { get; set; }
    }
    [DataContract]
    public class Renewal
    {
        [DataMember]
        public int selected { get; set; }
    }
    [DataContract]
    public class Startdate
    {
        /// <summary>
        /// The requested date is kept as a string; nothing here parses it.
        /// </summary>
        [DataMember]
        public string requested { get; set; }
    }
     [DataContract]
    public class Servicetocountry
    {
        [DataMember]
        public string name { get; set; }
    }

    [DataContract]
    public class Select
    {
        [DataMember]
        public Path path { get; set; }
        [DataMember]
        public int quantity { get; set; }
        [DataMember]
        public string selectiontype { get; set; }
    }

    [DataContract]
    public class Path
    {
        [DataMember]
        public string value { get; set; }
    }
}
