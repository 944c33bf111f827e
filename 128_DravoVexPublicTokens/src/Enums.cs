using System.Linq;
using Cloud.Common.Enums;

namespace DravoVex.Public.Tokens {
    /// <summary>
    /// The type of asset.
    /// </summary>
    public enum AssetType : byte {
        Unknown = 0, // Unknown or unprovided type
        PackageFile = 1, // .npk package source file
        ProjectFile = 2, // .npr package project file (may or not have a package counterpart)
        DrawingImage = 4, // .jpeg preview and other docs
        BillOfMaterialFile = 8, // .bom package documentation
        CatalogPricesFile = 16, // .cpr package costs only (without .npk source) generated from a bom (at least gross and net known)
        CustomerData = 32 // .xml report data uploaded with the project (the client's ReportXML files)
    }

    /// <summary>
    /// Stored as a byte; npz is 0, so it is the default value.
    /// </summary>
    public enum ProjectExtension : byte {
        npz = 0,
        npr = 1
    }
}
