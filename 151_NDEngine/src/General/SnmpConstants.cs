using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace NDEngine.General
{
    /// <summary>
    /// OIDs are stored without a leading dot. A GET of a scalar needs the instance suffix: sysDescr
    /// + ".0" gives "1.3.6.1.2.1.1.1.0". Table OIDs stop at the entry level, so column numbers are
    /// appended after them.
    /// </summary>
    public static class SnmpConstants
    {
        public const String sysDescr = "1.3.6.1.2.1.1.1";
        public const String sysObjectID = "1.3.6.1.2.1.1.2";
        /// <summary>
        /// The trailing dot makes this a strict prefix of the enterprises subtree.
        /// "1.3.6.1.4.1.N..." matches it, while "1.3.6.1.4.10..." does not.
        /// </summary>
        public const String sysObjectIDResponsePrefix = "1.3.6.1.4.1.";
        public const String sysName = "1.3.6.1.2.1.1.5";
        public const String sysLocation = "1.3.6.1.2.1.1.6";
        /// <summary>
        /// This is ipAddrEntry. The Consts columns "1" and "3" select ipAdEntAddr and
        /// ipAdEntNetMask, so addressTblOID + ".3" gives the mask column.
        /// </summary>
        public const String addressTblOID = "1.3.6.1.2.1.4.20.1";
        /// <summary>
        /// sysServices is a bit sum in which layer L adds 2^(L-1). For example, 6 = 2 + 4 means
        /// layers 2 and 3.
        /// </summary>
        public const String sysServices = "1.3.6.1.2.1.1.7";
        /// <summary>
        /// MIB-2 Entiry MIB table
        /// </summary>
        public const string entityTableOid = "1.3.6.1.2.1.47.1.1.1.1";
        /// <summary>
        /// MIB-2 Entiry Logical Mapping
        /// </summary>
        public const string entityTableMappingOid = "1.3.6.1.2.1.47.1.3.2.1";

        /// <summary>
        /// This is ifEntry from the interfaces group. Its rows are indexed by ifIndex.
        /// </summary>
        public const string interfaceTableOid = "1.3.6.1.2.1.2.2.1";

        public const string bnsapTableOid = "1.3.6.1.4.1.14179.2.2.1.1";

        #region LLDP Constants

        /// <summary>
        /// The local switch for management address
        /// </summary>
        public const string lldpnb = "1.0.8802.1.1.2.1.3.7.1";

        /// <summary>
        /// For LLDP Neigbours details
        /// </summary>
        public const string lldpnbRem = "1.0.8802.1.1.2.1.4.1.1";

        /// <summary>
        /// For LLDP Remote management address
        /// </summary>
        public const string lldpRemMandAddr = "1.0.8802.1.1.2.1.4.2.1";

        #endregion LLDP Constants

        #region Vlan Constants

        /// <summary>
        /// LLDP based vlans (1.0.8802.1.1.2.1.5.32962.1.3.1.1)
        /// </summary>
        public const string lldpVLAN1 = "1.0.8802.1.1.2.1.5.32962.1.3.1.1";
        /// <summary>
        /// LLDP based vlans (1.0.8802.1.1.2.1.5.32962.1.3.2.1)
        /// </summary>
        public const string lldpVLAN2 = "1.0.8802.1.1.2.1.5.32962.1.3.2.1";
        /// <summary>
        /// LLDP based vlans (1.0.8802.1.1.2.1.5.32962.1.3.3.1)
        /// </summary>
        public const string lldpVLAN3 = "1.0.8802.1.1.2.1.5.32962.1.3.3.1";

        /// <summary>
        /// Cisco proprietary VLan table OID (1.3.6.1.4.1.9.9.46.1.3.1.1)
        /// </summary>
        public const string ciscoVLANTableOid = "1.3.6.1.4.1.9.9.46.1.3.1.1";

        /// <summary>
        /// This will contain all type of vlans, VTP vlans, Local vlans, InSecure vlans.
        /// Cisco propritary VLan table OID, It is a sub table of ciscoVLANTableOid (1.3.6.1.4.1.9.9.46.1.3.1.1.2.1.1)
        /// </summary>
        public const string ciscoVlanMembershipOidVLAN = "1.3.6.1.4.1.9.9.68.1.2.1.1";

        /// <summary>
        /// Base MIB table to walk to obtain all the Ports that have Mac-addresses or Not from the Base MIB, i.e., it is used to obtain VLAN details (incase of Layer2 Switch) This is a Cross check procedure for the result which was obtained from 
        /// </summary>
        public const string bridgeMIBOID = "1.3.6.1.2.1.17.1.4.1";

        #endregion Vlan Constants

        #region Mac Constants

        /// <summary>
        /// This is dot1dTpFdbEntry. Each row is indexed by the MAC address written as six decimal
        /// sub-identifiers, and the bridge port is in column 2.
        /// </summary>
        public const string dot1dTpFdbEntryOID = "1.3.6.1.2.1.17.4.3.1";

        /// <summary>
        /// This is the entry level. dot1qPortVlanOID below is the table one level above it, so
        /// entry = table + ".1".
        /// </summary>
        public const string dot1qPortVlanEntryOID = "1.3.6.1.2.1.17.7.1.4.5.1";

        /// <summary>
        /// This will have the Mac Address and the VLAN details as Octet String that belong to according interface ifindex
        /// </summary>
        public const string dot1qPortVlanOID = "1.3.6.1.2.1.17.7.1.4.5";

        #endregion Mac Constants

        #region Memory Size

        /// <summary>
        /// Cisco OID , relative to PRIVATE-MIB::enterprises
        /// </summary>
        public const string ciscoMemorySizeOid = "1.3.6.1.4.1.9.3.6.7";

        #endregion

        #region Memory Used

        /// <summary>
        /// Cisco OID , relative to PRIVATE-MIB::enterprises
        /// </summary>
        public const string ciscoMemoryUsedOid = "1.3.6.1.4.1.9.3.6.8";

        #endregion

        #region Flash Memory Size

        /// <summary>
        /// Cisco OID , relative to PRIVATE-MIB::enterprises (last token was .10 prior to NDF-516)
        /// </summary>
        public const string ciscoFlashMemorySizeOid = "1.3.6.1.4.1.9.2.10.1";

        #endregion

        #region Flash Memory Size Free

        /// <summary>
        /// Cisco OID , relative to PRIVATE-MIB::enterprises (last token was .10 prior to NDF-516)
        /// </summary>
        public const string ciscoFlashMemorySizeFree = "1.3.6.1.4.1.9.2.10.2";

        #endregion

        #region Switch Stack

        /// <summary>
        /// MIB-2 Entiry MIB table
        /// </summary>
        public const string stackIFOID = "1.3.6.1.2.1.31.1.2.1";
        #endregion

        #region VSS

        /// <summary>
        /// These are entry-level OIDs, so column numbers follow as extra sub-identifiers.
        /// </summary>
        public const string ciscoVSSInfo = "1.3.6.1.4.1.9.9.388.1.2.2.1";
        public const string ciscoVSSConnectionInfo = "1.3.6.1.4.1.9.9.388.1.3.1.1";

        #endregion

        #region CISCO switch stack

        public const string ciscoStackSwitchInfo = "1.3.6.1.4.1.9.9.500.1.2.1.1";
        public const string ciscoStackConnectionInfo = "1.3.6.1.4.1.9.9.500.1.2.2.1";

        #endregion

        #region cisco ucs

        /// <summary>
        /// All UCS OIDs share the prefix 1.3.6.1.4.1.9.9.719.1, and each one ends at the entry
        /// level with ".1".
        /// </summary>
        public const string ciscoUCSFabricInterconnectOid = "1.3.6.1.4.1.9.9.719.1.32.1.1";
        public const string ciscoUCSChassisCapProviderOid = "1.3.6.1.4.1.9.9.719.1.15.8.1";
        public const string ciscoUCSChassisOID = "1.3.6.1.4.1.9.9.719.1.15.7.1";
        public const string ciscoUCSChassisServersOid = "1.3.6.1.4.1.9.9.719.1.9.2.1";
        public const string ciscoUCSChassisIoModuleOid = "1.3.6.1.4.1.9.9.719.1.15.30.1";
        public const string ciscoUCSPSUOid = "1.3.6.1.4.1.9.9.719.1.15.56.1";
        public const string ciscoUCSFanUOid = "1.3.6.1.4.1.9.9.719.1.15.12.1";
        public const string ciscoUCSFanModelUOid = "1.3.6.1.4.1.9.9.719.1.15.13.1";
        public const string ciscoUCSAdapterUnitOid = "1.3.6.1.4.1.9.9.719.1.3.85.1";
        public const string ciscoUCSSwitchCardOid = "1.3.6.1.4.1.9.9.719.1.15.70.1";
        public const string ciscoUCSMemoryOid = "1.3.6.1.4.1.9.9.719.1.30.11.1";
        public const string ciscoUCSMemoryUnitCapOid = "1.3.6.1.4.1.9.9.719.1.15.43.1";
        public const string ciscoUCSEquipmentManufacturingDefTable = "1.3.6.1.4.1.9.9.719.1.15.42.1";
        public const string ciscoUCSCpuCapProviderOid = "1.3.6.1.4.1.9.9.719.1.15.54.1";
        public const string ciscoUCSCpuOid = "1.3.6.1.4.1.9.9.719.1.41.9.1";
        public const string ciscoUCSLocalDiskCapProviderOid = "1.3.6.1.4.1.9.9.719.1.15.36.1";
        public const string ciscoUCSStorageOid = "1.3.6.1.4.1.9.9.719.1.45.4.1";

        #endregion

    }
}
