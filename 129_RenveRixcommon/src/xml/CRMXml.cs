/*
 * Extends the base settings reader with a table of base object types and a line-item sync mode.
 * Each table entry is built from a BaseObjectType element and its DxToRepository and
 * RepositoryToDx sections. The constructor stores the path, calls the base Init and then this
 * class's Init, which clears the table, reloads the file, runs the base Init again and rebuilds
 * every entry. Lookups by an unknown name return null rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace RenveRix.common.xml
{
    public class CRMXml : BaseXml
    {
        /// <summary>
        /// Keyed by the name attribute; when two BaseObjectType elements share a name, the first
        /// one wins.
        /// </summary>
        private Dictionary<string, BaseObject> _baseObjects = new Dictionary<string, BaseObject>();
        private Consts.ShowMode _lineItemsSyncMode=Consts.ShowMode.Default;

        public CRMXml(string xmlPath)
        {
            _xmlPath = xmlPath;
            base.Init();
            Init();
        }

        public BaseObject GetBaseObject(string baseObjectName)
        {
            if (_baseObjects.ContainsKey(baseObjectName)) return _baseObjects[baseObjectName];
            else return null;
        }

        public Dictionary<string, BaseObject> AllBaseObjects
        {
            get { return _baseObjects; }
        }

        /// <summary>
        /// Returns the first entry the dictionary enumerates, or null when it is empty; Dictionary
        /// itself does not promise an enumeration order.
        /// </summary>
        public BaseObject DefaultBaseObject
        {
            get
            {
                if (_baseObjects.Count > 0)
                {
                    BaseObject obj = null;
                    foreach (string key in _baseObjects.Keys)
                    {
                        obj = _baseObjects[key];
                        break;
                    }
                    return obj;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// True when any DxFile under the type's DxToRepository section has the action attribute
        /// "UpdateObject"; an unknown name, or a type without such a file, gives false.
        /// </summary>
        public bool IsBaseObjectContainLineItems(string baseObjectName)
        {
            BaseObject obj = GetBaseObject(baseObjectName);
            if (obj == null) return false;
            else
            {
                foreach(DxToSystem.DXFile file in obj.DxToRepository.DxFiles)
                {
                    if (file.Mapping.Action == Consts.Xml.Action.UpdateObject)
                        return true;
                }
                return false;
            }
        } 

        public string CRMName
        {
            get
            {
                return _repositoryName;
            }
        }
        #region CRMXml functions
        /// <summary>
        /// Declared with new, so it hides BaseXml.Init rather than overriding it: a call through a
        /// BaseXml reference loads only the base settings and leaves this table untouched.
        /// </summary>
        new public void Init()
        {
            if (string.IsNullOrEmpty(_xmlPath) || !System.IO.File.Exists(_xmlPath)) return;
            _baseObjects.Clear();
            XmlDocument oXmlDoc = new XmlDocument();
            oXmlDoc.Load(_xmlPath);

            base.Init();

            XmlNodeList xBases = oXmlDoc.DocumentElement.GetElementsByTagName("BaseObjectType");
            if (xBases != null)
            {
                foreach (XmlNode node in xBases)
                {
                    // Every BaseObjectType element must have a name attribute, because Value is
                    // read without a null check.
                    string bName = node.Attributes["name"].Value;
                    if (_baseObjects.ContainsKey(bName))
                    {
                    }
                    else
                    {
                        string bLabel = "";
                        if (node.Attributes["label"] != null) bLabel = node.Attributes["label"].Value;
                        // A missing or empty label falls back to the name, so <BaseObjectType
                        // name="Account"/> gets the label "Account".
                        if (string.IsNullOrEmpty(bLabel)) bLabel = bName;
                        BaseObject baseObj = new BaseObject();
                        baseObj.Name = bName;
                        baseObj.Label = bLabel;

                        //dxToRep
                        XmlNode xdxToRep = node.SelectSingleNode("DxToRepository");
                        // A missing DxToRepository child yields null, which DxToSystem.Init
                        // accepts and ignores, leaving an empty file list.
                        baseObj.DxToRepository.Init((XmlElement)xdxToRep);

                        //RepositoryToDx
                        XmlNode xRepotoDX = node.SelectSingleNode("RepositoryToDx");
                        baseObj.RepositoryToDX.Init((XmlElement)xRepotoDX, bName);
                        _baseObjects.Add(bName, baseObj);
                    }
                }
            }

            //LineItemsSyncMode
            if (oXmlDoc.DocumentElement.GetElementsByTagName("LineItemsSyncMode") != null)
            {
                XmlNode xLineItem = oXmlDoc.DocumentElement.GetElementsByTagName("LineItemsSyncMode")[0] ;
                // Enum.Parse ignores case here, but text that names no member throws. Without the
                // element, the mode is reset to Default.
                if (xLineItem != null)
                    _lineItemsSyncMode = (Consts.ShowMode)Enum.Parse(typeof(Consts.ShowMode), xLineItem.InnerText, true);
                else
                    _lineItemsSyncMode = Consts.ShowMode.Default;
            }
        }

        public Consts.ShowMode LineItemsSyncMode {get {return _lineItemsSyncMode;}}
        #endregion

        #region CRMXml local structures
        public class BaseObject
        {
            public string Name = "";
            public string Label = "";
            public DxToRepository DxToRepository = new DxToRepository();
            public RepositoryToDX RepositoryToDX = new RepositoryToDX();
        }
        #endregion
    }
}
