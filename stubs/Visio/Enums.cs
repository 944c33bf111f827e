// Stand-in for Visio's type library (Microsoft.Office.Interop.Visio): the enums and the members of them the NIF tools
// (001, 024) name, with Visio's values.
namespace Microsoft.Office.Interop.Visio
{
    public enum VisUnitCodes : short
    {
        visNumber = 32, visPoints = 50, visInches = 65, visFeet = 66, visCentimeters = 69, visMillimeters = 71, visMeters = 73,
        visDegrees = 81, visRadians = 83
    }

    public enum VisBoundingBoxArgs : short { visBBoxUprightWH = 1, visBBoxUprightText = 2, visBBoxExtents = 4 }

    public enum VisShapeTypes : short { visTypePage = 1, visTypeGroup = 2, visTypeShape = 3, visTypeForeignObject = 4 }

    public enum VisSelectArgs : short { visDeselect = 1, visSelect = 2, visSubSelect = 3, visSelectAll = 4, visDeselectAll = 256 }

    public enum VisSectionIndices : short
    {
        visSectionObject = 1, visSectionCharacter = 3, visSectionParagraph = 4, visSectionControls = 9, visSectionFirstComponent = 10
    }

    public enum VisRowIndices : short { visRowLayerMem = 6 }

    public enum VisCellIndices : short { visLayerMember = 0, visLayerVisible = 4, visLayerPrint = 5, visCharacterSize = 7 }

    public enum VisCharacterStyles : short { visBold = 1, visItalic = 2, visUnderLine = 4 }

    public enum VisMasterTypes : short { visTypeMaster = 1, visTypeFillPattern = 2, visTypeLinePattern = 3, visTypeLineEnd = 4 }

    public enum VisOpenSaveArgs : short { visOpenRO = 2, visOpenDocked = 4, visOpenHidden = 64 }
}
