/*
 * Holds lookup state for building nodes from SNMP table results that arrive as a map from table
 * OID to a JSON-serialized DataTable. Generate loads one definition table plus four tables, each
 * of which maps a "<model><revision><vendor>" key to a dn. FindSku turns such a triple into a row
 * index in the definition table and returns that row's column 9, and
 * GetEquipmentManufacturingDescription reads column 4 of the same row. AddDevice, AddDeviceEx,
 * GetNode and GetParent keep a key-to-node map and parents' Children lists, with dn strings split
 * at their last '/'.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;

namespace NDEngine.General
{
    public class UCSIntermidiateState
    {
        /// <summary>
        /// The key format "&lt;model&gt;&lt;revision&gt;&lt;vendor&gt;" must be the same in
        /// LoadCapTableInfo and FindSku, and the value is the row's dn.
        /// </summary>
        Dictionary<string, string> capProviderMap = new Dictionary<string, string>();

        DataTable equipmentManufacturingDefTable = null;
        /// <summary>
        /// The first node added under a key is kept, and later nodes with the same key are not
        /// stored here.
        /// </summary>
        Dictionary<string, UCSNode> createdNodesMap = new Dictionary<string, UCSNode>();

        /// <summary>
        /// Keys missing from map are skipped, which leaves the definition table null or adds no
        /// entries, and a null map throws on TryGetValue. A key repeated within or across the four
        /// tables makes Dictionary.Add throw, and that exception escapes Generate.
        /// </summary>
        public static UCSIntermidiateState Generate(Dictionary<string, string> map)
        {
            UCSIntermidiateState ret = new UCSIntermidiateState();
            
            string val = null;

            if(map.TryGetValue("1.3.6.1.4.1.9.9.719.1.15.42.1",out val))
            {
                ret.equipmentManufacturingDefTable = JsonConvert.DeserializeObject<DataTable>(val);
            }

            LoadCapTableInfo(map, ret, "1.3.6.1.4.1.9.9.719.1.15.8.1");
            LoadCapTableInfo(map, ret, "1.3.6.1.4.1.9.9.719.1.15.43.1");
            LoadCapTableInfo(map, ret, "1.3.6.1.4.1.9.9.719.1.15.54.1");
            LoadCapTableInfo(map, ret, "1.3.6.1.4.1.9.9.719.1.15.36.1");

            return ret;
        }

        /// <summary>
        /// The index is reset to -1 first and is set only by a successful dn lookup, so the caller
        /// passes it on to GetEquipmentManufacturingDescription. Example: with the key mapped to
        /// "sys/a/b", a definition row whose column 1 is "sys/a/b/c" has the parent "sys/a/b" and
        /// matches, and its column 9 is returned. A non-string cell gives null.
        /// </summary>
        public string FindSku(string model, string revision, string vendor,ref int indexInManufacturingDefTable)
        {
            indexInManufacturingDefTable = -1;
            if (!string.IsNullOrEmpty(model) && !string.IsNullOrEmpty(revision) && !string.IsNullOrEmpty(vendor))
            {
                string key = "<" + model + ">" + 
                    "<" + revision + ">" + 
                    "<" + vendor + ">";
                string val = null;

                if(capProviderMap.TryGetValue(key,out val) && !string.IsNullOrEmpty(val))
                {
                    indexInManufacturingDefTable = FindChildIndexInEquipmentManufacturingDefTable(val);
                    if(equipmentManufacturingDefTable != null && indexInManufacturingDefTable >= 0 && equipmentManufacturingDefTable.Columns.Count > 9)
                    {
                        var row = equipmentManufacturingDefTable.Rows[indexInManufacturingDefTable];
                        if(row != null)
                        {
                            return row[9] as string;
                        }
                    }
                }
            }

             return null;
        }


        public string GetEquipmentManufacturingDescription(int indexInManufacturingDefTable)
        {
            // The index is expected to come from FindSku, and a value past the row count makes the
            // Rows indexer throw. Column 4 is returned only if it holds a string.
            if (equipmentManufacturingDefTable != null && indexInManufacturingDefTable >= 0 )
            {
                var row = equipmentManufacturingDefTable.Rows[indexInManufacturingDefTable];
                if (row != null)
                {
                    return row[4] as string;
                }
            }
            return null;
        }

        public void AddDevice(UCSNode parent, UCSNode toAdd)
        {
            AddDeviceEx(parent, toAdd, toAdd.InstanceId);
        }
        public void AddDeviceEx(UCSNode parent, UCSNode toAdd,string key)
        {
            // For a duplicate key the earlier node stays in the map, yet toAdd is still appended
            // to parent.Children. A null parent only registers the node.
            if (!createdNodesMap.ContainsKey(key))
            {
                createdNodesMap.Add(key, toAdd);
            }

            if (parent != null)
            {
                if (parent.Children == null)
                {
                    parent.Children = new List<INode>();
                }

                parent.Children.Add(toAdd);
            }
        }

        public UCSNode GetNode(string key)
        {
            UCSNode val = null;
            if(!createdNodesMap.TryGetValue(key,out val))
            {
                return null;
            }

            return val;
        }

        /// <summary>
        /// Example: "a/b/c" gives "a/b", text with no '/' gives an empty string, and a null dn
        /// throws.
        /// </summary>
        public static string GetParentName(string dn)
        {
            string ret = string.Empty;

            var index = dn.LastIndexOf('/');

            if(index != -1)
            {
                ret = dn.Substring(0, index);
            }

            return ret;
        }

        /// <summary>
        /// Example: "a/b/c" gives "c", while a trailing '/' or text with no '/' gives an empty
        /// string.
        /// </summary>
        public static string GetRn(string dn)
        {
            string ret = string.Empty;

            var index = dn.LastIndexOf('/');

            if (index != -1 && index < dn.Length - 1)
            {
                ret = dn.Substring(index+1);
            }

            return ret;
        }


        /// <summary>
        /// Finds a node only if it was registered under its parent's dn string as key, whereas
        /// AddDevice registers nodes under InstanceId.
        /// </summary>
        public UCSNode GetParent(string dn)
        {
            return GetNode(GetParentName(dn));
        }

        /// <summary>
        /// Returns the first row whose column 1, cut at its last '/', equals dn. Without the table,
        /// or with 9 or fewer columns, it returns -1.
        /// </summary>
        private int FindChildIndexInEquipmentManufacturingDefTable(string dn)
        {
            if (equipmentManufacturingDefTable != null && equipmentManufacturingDefTable.Columns.Count > 9)
            {
                for (int i = 0; i < equipmentManufacturingDefTable.Rows.Count; i++)
                {
                    if(GetParentName(equipmentManufacturingDefTable.Rows[i][1] as string) == dn)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        private static void LoadCapTableInfo(Dictionary<string, string> map, UCSIntermidiateState ret, string snmpKey)
        {
            string val;
            if(map.TryGetValue(snmpKey,out val))
            {
                DataTable table = JsonConvert.DeserializeObject<DataTable>(val);
                if(table?.Rows != null)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        // Columns are read by position 0 to 4. Null cells concatenate as empty
                        // text, giving keys such as "<><><>" that FindSku never builds because it
                        // rejects empty parts.
                        int index = 0;
                        var instanceID = row[index++];
                        var dn = row[index++] as string;
                        var model = row[index++] as string;
                        var revision = row[index++] as string;
                        var vendor = row[index++] as string;
           
                        string key = "<" + model + ">" + 
                            "<" + revision + ">" + 
                            "<" + vendor + ">";

                        ret.capProviderMap.Add(key, dn);      
                    }
                }
            }
        }
    }
}
