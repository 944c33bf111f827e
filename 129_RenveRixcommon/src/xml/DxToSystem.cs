/*
 * Parses one DxToRepository-style section into a Validate description and an ordered list of
 * DXFile entries. Each entry holds template options, at most one object mapping, metadata items
 * and a comment. Values are kept as raw attribute strings and turned into Consts enums or booleans
 * only when a typed property is read, so unknown text maps to a fallback value instead of failing
 * while parsing. Init must be called after construction to fill anything.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace RenveRix.common.xml
{
    public class DxToSystem
    {
        protected string _showGui = "";
        protected Validate _validate = new Validate();
        protected List<DXFile> _DXFiles = new List<DXFile>();

        /// <summary>
        /// Counts the files whose Hidden property is true; for example, three files with modes
        /// Hidden, Default and none give 1.
        /// </summary>
        public int NumHiddenDxFile
        {
            get
            {
                int c = 0;
                foreach(DXFile file in _DXFiles)
                {
                    if (file.Hidden) c++;
                }
                return c;
            }
        }
        public List<DXFile> DxFiles
        {
            get
            {
                return _DXFiles;
            }
            set
            {
                _DXFiles = value;
            }
        }

        public DxToSystem()
        {
            _DXFiles = new List<DXFile>();
            _validate = new Validate();
        }

        /// <summary>
        /// A null element leaves the instance unchanged. The file list is not cleared, so a second
        /// call appends the same files again.
        /// </summary>
        public void Init(XmlElement xDxToRepository)
        {
            if (xDxToRepository == null) return;
            _showGui = xDxToRepository.GetAttribute("ShowGUI");
            if (xDxToRepository.GetElementsByTagName("Validate") != null)
            {
                // Uses the first Validate element at any depth; when there is none, the indexer
                // yields null and Validate.Init ignores it.
                _validate.Init(xDxToRepository.GetElementsByTagName("Validate")[0] as XmlElement);
            }
            if (xDxToRepository.GetElementsByTagName("DxFile") != null)
            {
                // GetElementsByTagName matches DxFile elements at any depth, in document order,
                // and that order becomes the order of DxFiles.
                XmlNodeList dxList = xDxToRepository.GetElementsByTagName("DxFile");
                foreach (XmlNode node in dxList)
                {
                    DXFile dx = new DXFile();
                    dx.Init(node as XmlElement);
                    _DXFiles.Add(dx);
                }
            }
        }

        /// <summary>
        /// Stores the five attributes of a Validate element; absent attributes become empty
        /// strings, because GetAttribute returns "" for them.
        /// </summary>
        public class Validate
        {
            private string _modulePath = "";
            private string _className = "";
            private string _methodName = "";
            private string _advisorName = "";
            private string _failureAction = "";

            public Validate()
            {
            }
            public void Init(XmlElement xValidate)
            {
                if (xValidate == null) return;
                _modulePath = xValidate.GetAttribute("modulePath");
                _className = xValidate.GetAttribute("className");
                _methodName = xValidate.GetAttribute("methodName");
                _advisorName = xValidate.GetAttribute("advisorName");
                _failureAction = xValidate.GetAttribute("failureAction");
            }
        }

        public class DXFile
        {
            private DXFile.ObjectMapping _objMapping = new ObjectMapping();
            private SortedDictionary<string, Option> _options = new SortedDictionary<string, Option>();
            private string _showMode = "";
            private bool _runFirst = false;

            private List<MetadataInfo> _metadata = new List<MetadataInfo>();

            private string _comment = "";


            public DXFile()
            { }
            private string _dependencyHidden = "";
            /// <summary>
            /// An explicit assignment takes priority: the setter stores "True" or "False", which
            /// bool.Parse reads back. Without one, a mode attribute equal to the Hidden name in any
            /// case, such as "HIDDEN", makes the file hidden. Setting ShowMode to Hidden has the
            /// same effect only while Hidden has never been assigned.
            /// </summary>
            public bool Hidden 
            { 
                get 
                {
                    if (!string.IsNullOrEmpty(_dependencyHidden))
                    {
                        return bool.Parse(_dependencyHidden);
                    }
                    else if (!string.IsNullOrEmpty(_showMode) && _showMode.ToLower() == Consts.ShowMode.Hidden.ToString().ToLower())
                        return true;
                    else return false;
                }
                set
                {
                    _dependencyHidden = value.ToString();
                }
            }

            public bool RunFirst
            {
                get { return _runFirst; }
                set { _runFirst = value; }
            }

            public Consts.ShowMode ShowMode
            {
                get
                {
                    // No mode attribute means Optional. Any non-empty text that names none of
                    // Optional, Default or Hidden falls through to Mandatory, for example
                    // "required" or a misspelled "Hiden".
                    if (string.IsNullOrEmpty(_showMode))
                        return Consts.ShowMode.Optional;
                    else
                    {
                        if (_showMode.ToLower() == Consts.ShowMode.Optional.ToString().ToLower()) return Consts.ShowMode.Optional;
                        else if (_showMode.ToLower() == Consts.ShowMode.Default.ToString().ToLower())
                            return Consts.ShowMode.Default;
                        else if (_showMode.ToLower() == Consts.ShowMode.Hidden.ToString().ToLower())
                            return Consts.ShowMode.Hidden;
                        else
                            return Consts.ShowMode.Mandatory;
                    }
                }
                set
                {
                    _showMode = value.ToString();
                }
            }
            public ObjectMapping Mapping
            {
                get { return _objMapping; }
                set { _objMapping = value; }
            }
            public SortedDictionary<string, Option> Options
            {
                get { return _options; }
                set { _options = value; }
            }

            public Option GetOption(string templateName)
            {
                if (_options.ContainsKey(templateName)) return _options[templateName];
                else return null;
            }

            /// <summary>
            /// Walks the keys in sorted order of template name, so index 0 is the option with the
            /// smallest template name, not the first one in the file. A negative or too large index
            /// returns null.
            /// </summary>
            public Option GetOption(int optionIndex)
            {
                int i = 0;
                foreach (string key in _options.Keys)
                {
                    if (i == optionIndex) return _options[key];
                    i++;
                }
                return null;
            }

            public List<DXFile.MetadataInfo> Metadata
            {
                get { return _metadata; }
                set { _metadata = value; }
            }

            public string Comment
            {
                get { return _comment; }
                set { _comment = value; }
            }

            public void Init(XmlElement xDXFile)
            {
                // Mapping and options are replaced here, but metadata and comment are not, so
                // calling Init twice appends the metadata items again.
                _objMapping = new ObjectMapping();
                _options = new SortedDictionary<string, Option>();
                if (xDXFile == null) return;
                if (!String.IsNullOrEmpty(xDXFile.GetAttribute("mode")))
                    _showMode = xDXFile.GetAttribute("mode");

                if (!String.IsNullOrEmpty(xDXFile.GetAttribute("runFirst")))
                {
                    // TryParse already yields false on failure, so text such as "yes" or "1"
                    // leaves RunFirst false.
                    if (!Boolean.TryParse(xDXFile.GetAttribute("runFirst"), out _runFirst)) _runFirst = false;
                }

                //Template Options
                if (xDXFile.GetElementsByTagName("Option") != null)
                {
                    XmlNodeList optionList = xDXFile.GetElementsByTagName("Option");
                    foreach (XmlNode node in optionList)
                    {
                        Option opt = new Option();
                        opt.Init(node as XmlElement);
                        // Add throws ArgumentException when two Option elements share a template,
                        // including two with no template attribute, since both keys are then empty
                        // strings.
                        _options.Add(opt.Template, opt);
                    }
                }

                //ObjectMapping - only one is valid
                if (xDXFile.GetElementsByTagName("ObjectMapping") != null)
                {
                    XmlNodeList mappingList = xDXFile.GetElementsByTagName("ObjectMapping");
                    // The mapping is used only when exactly one ObjectMapping exists. With none or
                    // several, the blank mapping set above remains, and its Action and Calc read
                    // as None.
                    if (mappingList.Count == 1)
                    {
                        ObjectMapping obj = new ObjectMapping();
                        obj.Init(mappingList[0] as XmlElement);
                        _objMapping = obj;
                    }
                }

                //Metadata items
                if (xDXFile.SelectNodes("metadata//item") != null)
                {
                    // The path selects item elements at any depth below a direct metadata child of
                    // this DxFile.
                    XmlNodeList mappingList = xDXFile.SelectNodes("metadata//item");
                    for (int iItem = 0; iItem < mappingList.Count; iItem++)
                    {
                        XmlNode node = mappingList[iItem];
                        // MetadataInfo is a struct, so it needs no new: assigning all three fields
                        // before Add satisfies definite assignment, and Add stores a copy. Each
                        // item must have a type attribute and destination and source children,
                        // because their values are read without null checks.
                        MetadataInfo itemMetadata;
                        itemMetadata.Type = node.Attributes["type"].Value;
                        itemMetadata.Destination = node.SelectSingleNode("destination").InnerText;
                        itemMetadata.Source = node.SelectSingleNode("source").InnerText;
                        _metadata.Add(itemMetadata);
                    }
                }

                if (xDXFile.GetElementsByTagName("comment") != null)
                {
                    XmlNodeList commentList = xDXFile.GetElementsByTagName("comment");
                    // The comment is taken only when exactly one comment element exists at any
                    // depth; otherwise the previous text stays.
                    if (commentList.Count == 1)
                    {
                        _comment = commentList[0].InnerText;
                    }
                }
            }

            public class Option
            {
                public string Template
                {
                    get;
                    set;
                }
                public string Description
                {
                    get;
                    set;
                }
                public string Type
                {
                    get;
                    set;
                }
                public string OutputReportName
                {
                    get;
                    set;
                }
                public string OutputType
                {
                    get;
                    set;
                }
                public string SystemApiName
                {
                    get;
                    set;
                }
                /// <summary>
                /// Template, description and type are always assigned, as empty strings when
                /// absent. The other three properties are set only for non-empty attributes and
                /// otherwise stay null.
                /// </summary>
                internal void Init(XmlElement xOption)
                {
                    if (xOption == null) return;
                    Template = xOption.GetAttribute("template");
                    Description = xOption.GetAttribute("description");
                    Type = xOption.GetAttribute("type");
                    if (!string.IsNullOrEmpty(xOption.GetAttribute("OutputReportName")))
                    {
                        OutputReportName = xOption.GetAttribute("OutputReportName");
                    }
                    if (!string.IsNullOrEmpty(xOption.GetAttribute("OutputType")))
                    {
                        OutputType = xOption.GetAttribute("OutputType");
                    }
                    if (!string.IsNullOrEmpty(xOption.GetAttribute("systemApiName")))
                    {
                        SystemApiName = xOption.GetAttribute("systemApiName");
                    }
                }
            }
            public class ObjectMapping
            {
                private string _sourceObjName = "";
                private string _sourceObjType = "";
                private string _extra = "";
                private string _calc = "";
                private string _action = "";
                private string _showDrawingHierarchy = "";
                private string _showDrawingDiagram = "";
                private string _showConfigurationHierarchy = "";
                private string _showConfigurationDiagram = "";
                private string _targetObj = "";
                private string _targetField = "";
                private string _storage = "";

                public string SourceObjectName
                {
                    get { return _sourceObjName; }
                    set { _sourceObjName = value; }
                }
                public string Extra
                {
                    get { return _extra; }
                }

                public string TargetObjectName
                {
                    get { return _targetObj; }
                    set { _targetObj = value; }
                }

                public string TargetField
                {
                    get { return _targetField; }
                }

                public string Storage
                {
                    get { return _storage; }
                    set { _storage = value; }
                }

                public bool ShowDrawingHierarchy
                {
                    get
                    {
                        // Only the exact text "1" counts, so "true" or "yes" give false; the other
                        // three Show flags follow the same rule.
                        if (_showDrawingHierarchy == "1") return true;
                        else return false;
                    }
                }
                public bool ShowDrawingDiagram
                {
                    get
                    {
                        if (_showDrawingDiagram == "1") return true;
                        else return false;
                    }
                }
                public bool ShowConfigurationHierarchy
                {
                    get
                    {
                        if (_showConfigurationHierarchy == "1") return true;
                        else return false;
                    }
                }
                public bool ShowConfigurationDiagram
                {
                    get
                    {
                        if (_showConfigurationDiagram == "1") return true;
                        else return false;
                    }
                }
                public Consts.Xml.Calc Calc
                {
                    get
                    {
                        // The comparisons are case-sensitive, so "runreport" or an empty attribute
                        // give None. The setter stores the member name, which reads back as the
                        // same member.
                        if (_calc == "ProjectFile")
                            return Consts.Xml.Calc.ProjectFile;
                        else if (_calc == "RunReport")
                            return Consts.Xml.Calc.RunReport;
                        else if (_calc == "Attribute")
                            return Consts.Xml.Calc.Attribute;
                        else if (_calc == "StaticFile")
                            return Consts.Xml.Calc.StaticFile;

                        else if (_calc == "ConfigSets")
                            return Consts.Xml.Calc.ConfigSets;

                        else if (_calc == "DesignHtmlReport")
                            return Consts.Xml.Calc.DesignHtmlReport;
                        else
                            return Consts.Xml.Calc.None;

                    }
                    set
                    {
                        _calc = value.ToString();
                    }
                }
                public Consts.Xml.Action Action
                {
                    get
                    {
                        // "Upload" and "UploadFile" both map to UploadFile. The setter stores the
                        // member name, so a value of UploadFile is kept as "UploadFile" and reads
                        // back unchanged.
                        if (_action == "Upload" || _action=="UploadFile")
                            return Consts.Xml.Action.UploadFile;
                        else if (_action == "UpdateObject")
                            return Consts.Xml.Action.UpdateObject;
                        else if (_action == "UpdateField")
                            return Consts.Xml.Action.UpdateField;
                        else
                            return Consts.Xml.Action.None;
                    }
                    set
                    {
                        _action = value.ToString();
                    }
                }
                /// <summary>
                /// Every field is overwritten, so any attribute missing from the element resets its
                /// earlier value to an empty string.
                /// </summary>
                public void Init(XmlElement xObjectMapping)
                {
                    if (xObjectMapping == null) return;
                    _sourceObjName = xObjectMapping.GetAttribute("SourceObjName");
                    _sourceObjType = xObjectMapping.GetAttribute("SourceObjType");
                    _calc = xObjectMapping.GetAttribute("calc");
                    _action = xObjectMapping.GetAttribute("action");
                    _showDrawingHierarchy = xObjectMapping.GetAttribute("ShowDrawingHierarchy");
                    _showDrawingDiagram = xObjectMapping.GetAttribute("ShowDrawingDiagram");
                    _showConfigurationHierarchy = xObjectMapping.GetAttribute("ShowConfigurationHierarchy");
                    _showConfigurationDiagram = xObjectMapping.GetAttribute("ShowConfigurationDiagram");
                    _targetObj = xObjectMapping.GetAttribute("TargetObj");
                    _targetField = xObjectMapping.GetAttribute("TargetField");
                    _extra = xObjectMapping.GetAttribute("extra");
                    _storage = xObjectMapping.GetAttribute("Storage");
                }
            }
            public struct MetadataInfo
            {
                public string Destination;
                public string Source;
                public string Type;
            }
        }
    }
}
