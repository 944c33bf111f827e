/*
 * Defines ProductIdentifier, which pairs a numeric product id with a name, and
 * ProductLayoutRequest, which asks for a product image by name without any configuration state.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;

    [DataContract]
    public class ProductIdentifier
    {
        [DataMember]
        public int ProductID { get; set; }

        [DataMember]
        public string ProductName { get; set; }
    }

    /// <summary>
    /// Stands alone rather than deriving from ConfigurationRequest, so it needs no state. Unlike
    /// LayoutRequest it adds UseNreLibLightDevice, and it has no UseFrontViewIfMissing.
    /// </summary>
    [DataContract]
    public class ProductLayoutRequest
    {
        [DataMember]
        public string ProductName { get; set; }

        [DataMember]
        public DeviceViewID DeviceView { get; set; }

        [DataMember]
        public Size Dimensions { get; set; }

        [DataMember]
        public RGB BackgroundColor { get; set; }

        [DataMember]
        public long ImageQuality { get; set; }

        [DataMember]
        public bool UseNreLibLightDevice { get; set; }

        [DataMember]
        public bool VectorGraphics { get; set; }

        [DataMember]
        public bool SolbetiaLogo { get; set; }
    
    }
}
