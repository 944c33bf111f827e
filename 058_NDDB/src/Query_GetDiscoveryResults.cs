/*
 * Produces one row per node in NODE_TABLE. Each row holds the node's first IP address, attribute
 * values picked by name from ATTRIBUTES_TABLE, counts of interfaces and neighbors, and the node's
 * error text. All the joins are LEFT JOINs, so a node with none of these pieces still appears,
 * with nulls in their place. The SQL has no parameters, and each of the four _p0 methods runs the
 * same text.
 */
using System;
using System.Data;
using System.Data.Common;

namespace NDDB
{
    public class Query_GetDiscoveryResults : BaseQuery
    {
        /// <summary>
        /// Vendor is the SNMP Vendor attribute if there is one. Otherwise it is 'Cisco' when one of
        /// the node's addresses appears in CDP_TABLE, and otherwise the vendor-by-MAC attribute.
        /// For example, a node with no SNMP Vendor whose IP matches a CDP entry shows 'Cisco'.
        /// Description falls back from SysDesc to the CDP platform, and Catalog becomes '' when
        /// there is no chassis type. The nested parentheses around the joins are the form Access
        /// SQL requires.
        /// </summary>
        private const string _sql = @"SELECT N.NodeId, IIf(V.AttrVal IS NULL, IIf(CDP.NodeId IS NULL, VM.AttrVal, 'Cisco'), V.AttrVal) AS Vendor, DeviceType AS [Type], FirstOfAddresses AS [Address], CalcName AS [Name], IIf(D.AttrVal IS NULL, CDP.Platform, D.AttrVal) AS Description, [Serial Number], IIf(CN.AttrVal IS NULL, '', CN.AttrVal) AS [Catalog], Interfaces, InfoVal AS Error, SysObjID AS [System Object ID], Neighbors, N.FlagsPersistent AS FlagsPersistentValue FROM (((((((((((NODE_TABLE N LEFT JOIN (SELECT IP.NodeId,FIRST(Address)AS FirstOfAddresses FROM IP_ADDRESS_TABLE IP GROUP BY IP.NodeId) P ON N.NodeId=P.NodeId) LEFT JOIN (SELECT ObjectId,AttrVal FROM ATTRIBUTES_TABLE WHERE AttrName='SysDesc' ) D ON N.NodeId=D.ObjectId) LEFT JOIN (SELECT ObjectId,AttrVal AS SysObjID FROM ATTRIBUTES_TABLE WHERE AttrName='SysObjId' ) O ON N.NodeId=O.ObjectId) LEFT JOIN (SELECT ObjectId,AttrVal FROM ATTRIBUTES_TABLE WHERE AttrName='SNMP Vendor' ) V ON N.NodeId=V.ObjectId) LEFT JOIN (SELECT IT.NodeId,COUNT(InterfaceIndex)AS Interfaces FROM NODE_IF_TABLE IT GROUP BY IT.NodeId) I ON N.NodeId=I.NodeId) LEFT JOIN (SELECT ObjectId,AttrVal AS [Serial Number] FROM ATTRIBUTES_TABLE WHERE AttrName='Serial Number' AND ObjectType = 1) S ON N.NodeId=S.ObjectId) LEFT JOIN (SELECT ConnectorNodeID,COUNT(ConnectedNodeID)AS Neighbors FROM SUMMARY_PHYSICAL_CONNECTIONS GROUP BY ConnectorNodeID) C ON N.NodeId=C.ConnectorNodeID ) LEFT JOIN (SELECT EW.NodeId,InfoVal FROM ERR_WARN_INFO_TABLE EW WHERE InfoName ='ERROR_DESCRIPTION') E ON N.NodeId=E.NodeId) LEFT JOIN (SELECT IP_ADDRESS_TABLE.NodeId, First(IP_ADDRESS_TABLE.Address) AS Address, First(CDP_TABLE.Platform) AS Platform FROM IP_ADDRESS_TABLE INNER JOIN CDP_TABLE ON IP_ADDRESS_TABLE.Address = CDP_TABLE.Address GROUP BY IP_ADDRESS_TABLE.NodeId) CDP ON N.NodeId=CDP.NodeId) LEFT JOIN (SELECT ObjectId,AttrVal FROM ATTRIBUTES_TABLE WHERE AttrName='Vendor by MAC') VM ON N.NodeId=VM.ObjectId) LEFT JOIN (SELECT ObjectId,AttrVal FROM ATTRIBUTES_TABLE WHERE AttrName='Chassis Type' ) CN ON N.NodeId=CN.ObjectId) "; 

		public Query_GetDiscoveryResults(DbConnection db)
            : base(db)
        {
        }
        public string SQL
        {
            get
            {
                return _sql;
            }
        }

        public int ExecuteNonQuery_p0()
        {
			return ExecuteNonQuery(_sql);
        }

        public Object ExecuteScalar_p0()
        {
			return ExecuteScalar(_sql);
        }

        public DataTable Load_p0()
        {
			return Load(_sql);
        }

        public DataSet LoadDS_p0()
        {
			return LoadDS(_sql);
        }
    }
}
