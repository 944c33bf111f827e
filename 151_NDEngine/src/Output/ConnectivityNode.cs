/*
 * Data types for one link between two nodes and the interfaces at its ends. ConnectivityNode pairs
 * source and destination addresses and node ids with a list of link types. InterfaceInfo extends
 * InterfaceInfoBase with an index, VLAN ids and DevNodeInfo references. InterfaceInfoBase keeps
 * lower-case properties for serialization and exposes PascalCase wrappers, ignored by JSON, over
 * the same storage.
 */
using System.Collections.Generic;

namespace NDEngine.Output
{
    public class ConnectivityNode
    {
        public string SourceIP { get; set; }
        public string SourceMAC { get; set; }
        public string DestinationIP { get; set; }
        public string DestinationMAC { get; set; }
        public List<ConectivityType> Types { get; set; }
        /// <summary>
        /// Both node ids have internal setters, so only code in this assembly can assign them.
        /// </summary>
        public int SourceNodeId { get; internal set; }
        public int DestNodeId { get; internal set; }
    }

    public class DevNodeInfo
    {
        public string EntityInstanceId { get; set; }
        public string SerialNumber { get; set; }
        /// <summary>
        /// Returns a new instance carrying the same two string values.
        /// </summary>
        public DevNodeInfo Clone()
        {
            return new DevNodeInfo() { EntityInstanceId = this.EntityInstanceId, SerialNumber = this.SerialNumber };
        }
    }

    public class InterfaceInfoBase
    {

        /// <summary>
        /// The lower-case properties are what JSON sees. The PascalCase properties below read and
        /// write these same values.
        /// </summary>
        public string macAddress { get; set; }
        public string[] ipAddresses { get; set; }
        public int? snmpPortStatus { get; set; }
        public string portStatus { get; set; }
        public int? snmpAdminStatus { get; set; }
        public string portAdmintStatus { get; set; }
        public int speed { get; set; }
        public string name { get; set; }

        /// <summary>
        /// Shares storage with name, so setting either one changes both.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string InterfaceName
        {
            get { return name; }
            set
            {
                if (value != name)
                    name = value;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public int InterfaceSpeed
        {
            get { return speed; }
            set
            {
                // Only assigns when the value differs, which leaves the stored result the same as
                // a plain assignment.
                if (value != speed)
                    speed = value;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public string MACAddress
        {
            get { return macAddress; }
            set
            {
                if (value != macAddress)
                    macAddress = value;
            }
        }
    }

    public class InterfaceInfo : InterfaceInfoBase
    {
        public int? InterfaceIndex { get; set; }
        /// <summary>
        /// Three DevNodeInfo references, each holding an entity instance id and a serial number.
        /// </summary>
        public DevNodeInfo Container { get; set; }
        public DevNodeInfo Parent { get; set; }
        public DevNodeInfo Current { get; set; }
        public string ADType { get; set; }
        /// <summary>
        /// Only code in this assembly can set it, and the VLAN ids are kept as a single string.
        /// </summary>
        public string VlanIds { get; internal set; }
    }
}
