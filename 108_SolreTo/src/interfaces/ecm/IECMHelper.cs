/*
 * Exposes the ECM settings a publish uses: target URL, system and attribute names, upload
 * locations, the project file and other DXFiles, library name, size limit, temp folder and
 * validation.
 */
using System.Collections.Generic;
using QuaraVo.interfaces;
using RenveRix.common;
using RenveRix.common.interfaces;
using RenveRix.common.xml;
using static RenveRix.common.xml.DxToSystem;
using static RenveRix.common.xml.ECMXml;
using Validate = RenveRix.common.xml.Validate;

namespace SolreTo.interfaces.ecm
{
    public interface IECMHelper
    {
        string TargetUrl { get; }

        string SystemName { get; }

        string ECMProjectStatusAttr { get; }

        string ECMGroupAttributesName { get; }

        List<FileLocationElement> FileUploadLocation { get; }

        DXFile ProjectFile { get;}

        string UploadDocumentLibraryName { get; }

        int MaxUploadFileSize { get; }

        string TempFolderPath { get; }

        List<DXFile> DxFiles { get; }

        /// <summary>
        /// Takes the ECMXml by ref, so the implementer may assign a different instance to the
        /// caller's variable.
        /// </summary>
        void InitECMXml(ref ECMXml xml);

        Validate Validate { get; }

        bool RequiredStatusAttribute { get; }
    }
}
