/*
 * Maps the nested XML chassis inventory onto four classes, one per element level. Each class holds
 * its children in a property named SubModules, which is the name BaseModule finds by reflection.
 * Only the root reports node type Chassis; every lower level reports Module.
 */
using System.Xml.Serialization;

namespace NDEngine.Juniper
{
    [System.Serializable()]
    [XmlRoot("chassis")]
    public class Chassis : BaseModule
    {
        /// <summary>
        /// Each chassis-module element becomes one Module, filled in document order.
        /// </summary>
        [XmlElement("chassis-module")]
        public Module[] SubModules { get; set; }

        public override string GetNodeType()
        {
            return "Chassis";
        }
    }

    [System.Serializable()]
    public class Module : BaseModule
    {
        [XmlElement("chassis-sub-module")]
        public SubModule[] SubModules { get; set; }

        public override string GetNodeType()
        {
            return "Module";
        }
    }

    [System.Serializable()]
    public class SubModule : BaseModule
    {
        [XmlElement("chassis-sub-sub-module")]
        public SubSubModule[] SubModules { get; set; }

        public override string GetNodeType()
        {
            return "Module";
        }
    }

    [System.Serializable()]
    public class SubSubModule : BaseModule
    {
        /// <summary>
        /// This is the deepest mapped level. Its items deserialize as SubSubModule, since
        /// XmlSerializer cannot create the abstract BaseModule.
        /// </summary>
        [XmlElement("chassis-sub-sub-sub-module", typeof(SubSubModule))]
        public BaseModule[] SubModules { get; set; }

        public override string GetNodeType()
        {
            return "Module";
        }
    }
}
