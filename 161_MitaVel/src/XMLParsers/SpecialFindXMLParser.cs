/*
 * Reads an XML file of checkbox groups into a caption-keyed table of attribute conditions. Each
 * checkbox tag under the root's checkbox-list elements gives a caption, and the attribute elements
 * inside its attribute-list children become SpecialFindObject entries. A group is added only when
 * its caption is non-empty and at least one entry survives filtering.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using MitaVel.Find;

namespace MitaVel.XMLParsers
{
    public class SpecialFindXMLParser
    { 
        /// <summary>
        /// Returns true whenever it finishes; load or parse failures surface as exceptions from
        /// XElement.Load. Every checkbox tag must carry a caption attribute, and a caption that is
        /// already a key makes Hashtable.Add throw.
        /// </summary>
        public static bool ReadSpecialFindXML(string Path, Hashtable DisplayName2AttrList)
        {
            IEnumerable<XElement> cbGroup = from el in XElement.Load(Path).Elements(Resource.IDS_CHECKBOX_LIST)
                                            select el;
                                                
            foreach (XElement cbElem in from el in cbGroup.Select(el => el)
                                        from cbEl in el.Elements(Resource.IDS_CHECKBOX_TAG)
                                        select cbEl)
            {
                string displayGroup = cbElem.Attribute(Resource.IDS_CAPTION).Value;
                if (!displayGroup.Equals(string.Empty))
                {
                    List<SpecialFindObject> specialFindObjList = CreateSpecialFindObjList(from cbEl in cbElem.Elements(Resource.IDS_ATTRS_LIST)
                                                                                          select cbEl);
                    if (specialFindObjList != null && specialFindObjList.Count > 0)
                        DisplayName2AttrList.Add(displayGroup, specialFindObjList);
                }
            }                     
            return true;
        }
        private static List< SpecialFindObject>CreateSpecialFindObjList(IEnumerable<XElement> attrListElem)
        {
            List<SpecialFindObject> finds = new List<SpecialFindObject>();
            foreach (XElement specialFindElem in from el in attrListElem 
                                                 from fEl in el.Elements(Resource.IDS_ATTRIBUTE)
                                                 select fEl)
            {
                SpecialFindObject specialFindObj = new SpecialFindObject();
                // An empty logic operator defaults to "AND". The logic-operator, DX-name, operator
                // and value attributes must all be present.
                specialFindObj.LogicOper = specialFindElem.Attribute(Resource.IDS_LOGIC_OPERATOR).Value.Equals(string.Empty) ? "AND" : specialFindElem.Attribute(Resource.IDS_LOGIC_OPERATOR).Value;
                specialFindObj.DXName = specialFindElem.Attribute(Resource.IDS_DX_NAME).Value;
                specialFindObj.Operator = specialFindElem.Attribute(Resource.IDS_OPERATOR).Value;
                specialFindObj.Value = specialFindElem.Attribute(Resource.IDS_VALUE).Value;
                // Unit is optional and stays null when the attribute is absent.
                if (specialFindElem.Attribute(Resource.IDS_UNIT) != null)
                {
                    specialFindObj.Unit = specialFindElem.Attribute(Resource.IDS_UNIT).Value;
                }
                // Entries with an empty DX name or empty value are dropped, so a group whose
                // entries are all dropped returns an empty list and is not stored.
                if (!specialFindObj.DXName.Equals(string.Empty) && !specialFindObj.Value.Equals(string.Empty))
                    finds.Add(specialFindObj);
            }
            return finds;
        }
    }
}
