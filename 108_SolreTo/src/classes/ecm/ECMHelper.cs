/*
 * Exposes ECM settings read from the system XML file at the context's SystemXmlPath. Each property
 * opens a new ECMXml, or a BaseXml for RequiredStatusAttribute, on every access. Nothing is
 * cached, so values follow the file as it is when read. Two attribute names are built from
 * SystemName, so they change if the configured system name changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using RenveRix.common;
using RenveRix.common.xml;
using static RenveRix.common.xml.DxToSystem;
using JalreTix;
using Validate = RenveRix.common.xml.Validate;

namespace SolreTo.classes.ecm
{
    public class ECMHelper : interfaces.ecm.IECMHelper
    {
        Context _context;

        [ExcludeFromCodeCoverage]
        public ECMHelper(Context ctx)
        {
            _context = ctx;
        }

        [ExcludeFromCodeCoverage]
        public string TargetUrl
        {
            get
            {
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                return ecmXml.TargetUrl;
            }
           
        }
        

        [ExcludeFromCodeCoverage]
        public virtual string SystemName
        {
            get
            {
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                return ecmXml.SystemName;
            }
        }

        /// <summary>
        /// Builds a hidden attribute name from the system name. For example, SystemName "Abc" gives
        /// ".AbcECMProjectStatusAttr".
        /// </summary>
        public string ECMProjectStatusAttr
        {
            get { return "." + SystemName + "ECMProjectStatusAttr"; }
        }

        public string ECMGroupAttributesName
        {
            // Built the same way: "Abc" gives ".AbcECM".
            get { return "." + SystemName + "ECM"; }
        }

        [ExcludeFromCodeCoverage]
        public List<ECMXml.FileLocationElement> FileUploadLocation
        {
            get
            {
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                return ecmXml.FileUploadLocation;
            }
        }

        [ExcludeFromCodeCoverage]
        public int MaxUploadFileSize
        {
            get
            {
                // Unlike most properties here, read errors are logged and give 2 instead of
                // propagating to the caller.
                try
                {
                    ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                    return ecmXml.MaxUploadFileSize;
                }
                catch (Exception exp)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(exp);
                    return 2;
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public DXFile ProjectFile
        {
            get
            {
                try
                {
                    DxToSystem dxToSystem = new ECMXml(_context.SystemXmlPath).DxToECM;
                    // Returns the first configured file whose first option's template is "Project
                    // File". It returns null when none matches or when reading the configuration
                    // throws.
                    return dxToSystem.DxFiles.Find(x => x.GetOption(0).Template == "Project File");
                }
                catch (Exception exp)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(exp);
                    return null;
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public string UploadDocumentLibraryName
        {
            get
            {
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                return ecmXml.UploadDocumentLibraryName;
            }
        }

        [ExcludeFromCodeCoverage]
        public string TempFolderPath
        {
            get
            {
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                return ecmXml.TempFolderPath;
            }
        }

        [ExcludeFromCodeCoverage]
        public List<DXFile> DxFiles
        {
            get
            {
                // Has no try block, so XML read errors reach the caller. The synchronizer's
                // default file list is built from this property.
                DxToSystem dxToSystem = new ECMXml(_context.SystemXmlPath).DxToECM;
                return dxToSystem.DxFiles;
            }
        }

        [ExcludeFromCodeCoverage]
        public void InitECMXml(ref ECMXml xml)
        {
            // Replaces the caller's reference with a freshly parsed object, discarding whatever it
            // held before.
            xml = new ECMXml(_context.SystemXmlPath);
        }

        [ExcludeFromCodeCoverage]
        public Validate Validate
        {
            get
            {
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                return ecmXml.Validate;
            }
        }

        public bool RequiredStatusAttribute
        {
            get
            {
                // Read through BaseXml rather than ECMXml, so the setting comes from the base
                // section of the same file.
                BaseXml baseXml = new BaseXml(_context.SystemXmlPath);
                return baseXml.RequiredStatusAttribute;
            }
        }
    }
}
