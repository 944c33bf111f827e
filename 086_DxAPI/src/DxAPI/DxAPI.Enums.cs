/*
 * Numeric codes the API exchanges for editions, drawing styles, shape kinds, layout constraints,
 * scopes and output targets. Most members have explicit values, and many sets skip numbers or use
 * negatives, so a value must match a declared member rather than fall inside a counted range.
 */
using System;

namespace DxAPI
{
    /// <summary>
    /// Marked as flags with powers of two, so both steps together give 3.
    /// </summary>
    [Flags]
    public enum DCStep
    {
        AS_DESIGNED = 1,
        AS_BUILT = 2,
    }

    public enum DXEdition
    {
        /// <summary>
        /// Undefined is -1, so valid editions run from 0 through 7.
        /// </summary>
        UndefinedEdition = -1,
        DiscoveryEdition = 0,
        UCSEdition = 1,
        ChannelEdition = 2,
        GoldEdition = 3,
        PlatinumEdition = 4,
        SilverEdition = 5,
        EssentialEdition = 6,
        UAEdition = 7,
    }

    public enum DxAPIAlphaBlend
    {
        /// <summary>
        /// Transparent is 0 and Opaque is 255, the two ends of an 8-bit alpha range.
        /// </summary>
        Transparent,
        Opaque = 255,
    }

    public enum DxAPIArrowSize
    {
        VerySmall,
        Small,
        Medium,
        Large,
        ExtraLarge,
    }

    public enum DxAPIArrowStyle
    {
        NoArrow = 0,
        ArrowStyle_1 = 1,
        ArrowStyle_2 = 2,
        ArrowStyle_3 = 3,
    }

    /// <summary>
    /// No member has value 1, so a raw 1 matches no declared right.
    /// </summary>
    public enum DxAPIAttrAccessRights
    {
        ReadOnly = 0,
        ReadWrite = 2,
        ReadWriteDelete = 3,
        NotAccessible = 4,
        Undefined = 5,
    }

    public enum DxAPIAttrType
    {
        Text = 0,
        Int = 1,
        YesNo = 2,
    }

    public enum DxAPIBorderVisibility
    {
        VisibleAlways,
        VisibleOnSelection,
        VisibleNever,
    }

    /// <summary>
    /// Layout is 0 and Layer is 2, with no member at 1.
    /// </summary>
    public enum DxAPIConstraintType
    {
        Unknown = -1,
        Layout = 0,
        Layer = 2
    }

    public enum DxAPIDeviceView
    {
        Front = 0,
        Rear = 1,
        Schematic = 2,
        /// <summary>
        /// The two special views are negative, well below the ordinary views 0 to 2.
        /// </summary>
        Custom = -5,
        Undefined = -10,
    }

    public enum DxAPIFillType
    {
        FillNone = -1,
        FillSolid = 0,
        FillPattern = 1,
        FillGradient = 2,
    }

    public enum DxAPIFormatType
    {
        Format_Shape,
        Format_Link,
        Format_Picture,
        Format_Line,
    }

    /// <summary>
    /// Values start at 2, so 0 and 1 name no gradient.
    /// </summary>
    public enum DxAPIGradientType
    {
        Vertical = 2,
        Horizontal = 3,
        DiagonalUp = 4,
        DiagonalDown = 5,
        FromCorner1 = 6,
        FromCorner2 = 7,
        FromCorner3 = 8,
        FromCorner4 = 9,
        FromCenter = 10,
    }

    /// <summary>
    /// Values are powers of two, but the enum has no Flags attribute, so combining them needs casts
    /// and ToString on a mix prints a number.
    /// </summary>
    public enum DxAPILayerConstraintOptions
    {
        Empty = 0,
        Visible = 1,
        Printable = 2,
        Reportable = 4,
        Active = 8,
    }

    public enum DxAPILayoutConstraintType
    {
        Unknown = -1,
        ClosedGroup = 0,
        OpenGroup = 1,
        SeparateGroup = 2,
        Alignment = 3,
        FixedPoint = 4,
    }

    public enum DxAPILayoutType
    {
        Symmetric = 0,
        Circular = 1,
        Hierarchical = 2,
        Orthogonal = 3,
    }

    public enum DxAPILineSide
    {
        Left = 0,
        Right = 1,
    }

    /// <summary>
    /// The default width is 0, and the numbered widths map one to one onto 1 through 13.
    /// </summary>
    public enum DxAPILineWidth
    {
        LineWidthDefault = 0,
        LineWidth_1 = 1,
        LineWidth_2 = 2,
        LineWidth_3 = 3,
        LineWidth_4 = 4,
        LineWidth_5 = 5,
        LineWidth_6 = 6,
        LineWidth_7 = 7,
        LineWidth_8 = 8,
        LineWidth_9 = 9,
        LineWidth_10 = 10,
        LineWidth_11 = 11,
        LineWidth_12 = 12,
        LineWidth_13 = 13,
    }

    public enum DxAPILinkConnType
    {
        HorzToVert = 0,
        VertToHorz = 1,
        HorzToHorz = 2,
        VertToVert = 3,
        Airline = 4,
        Lightning = 5,
        Curve = 6,
        Sine = 7,
        SmartLine = 8,
        NoConnection = 9,
    }

    public enum DxAPISelectionOrder
    {
        GroupFirst = 0,
        GroupOnly = 1,
        MembersFirst = 2,
        MembersOnly = 3,
    }

    public enum DxAPIShapeFilter
    {
        NoFilter = 0,
        TextShapeFilter = 1,
    }

    public enum DxAPIShapeStatus
    {
        StatusNone = 0,
        StatusValid = 1,
        StatusNonValid = 2,
    }

    public enum DxAPIShapeStatusPos
    {
        StatusTopLeft = 0,
        StatusTopRight = 1,
        StatusBottomRight = 2,
        StatusBottomLeft = 3,
    }

    public enum DxAPIShapeStatusSize
    {
        StatusPercentage,
        StatusPercentageKeepProportions,
        StatusAbsolute,
        StatusPercentageKeepProportionsLimitMax,
    }

    /// <summary>
    /// Values have gaps between them, for example 3 to 7 to 9, so they cannot be used as dense
    /// array indexes.
    /// </summary>
    public enum DxAPIShapeType
    {
        Rect = 1,
        RoundRect = 2,
        Ellipse = 3,
        Link = 7,
        Polygon = 9,
        Polyline = 10,
        PolyBezier = 11,
        Beziergon = 12,
        Error = 17,
    }

    public enum DxAPITextShapeAssociation
    {
        AssocUnknown = 0,
        AssocSource = 1,
        AssocDest = 2,
        AssocMiddle = 3
    }

    /// <summary>
    /// All is the only member, and its value is 2.
    /// </summary>
    public enum DxAPIUpdateHint
    {
        All = 2,
    }

    public enum FreezePricesMode
    {
        FREEZE_ALL,
        FREEZE_NEW,
        UNFREEZE,
    }

    public enum ItemStateIcon
    {
        Pure,
        HalfPure,
        Mix,
        HalfMix,
        None,
    }

    public enum Layer
    {
        DXAPI_LAYER_UNKNOWN = -1,
        DXAPI_LAYER_BACKGROUND = 0,
        DXAPI_LAYER_FOREGROUND = 1,
        DXAPI_LAYER_VIRTUAL = 2,
        DXAPI_LAYER_PHYSICAL = 3,
    }

    public enum LogonDataType
    {
        DXAPI_CCO_VALIDATION,
        DXAPI_CCO_ORDER,
    }

    /// <summary>
    /// DRAWING_AND_SUB is 11 and SELECTION_AND_SUB is 21, plain numbers rather than bit unions. 11
    /// &amp; 2 equals 2, so masking with SELECTION would wrongly match DRAWING_AND_SUB; compare
    /// with equality.
    /// </summary>
    public enum OperationScope
    {
        PROJECT = 0,
        DRAWING = 1,
        DRAWING_AND_SUB = 11,
        SELECTION = 2,
        SELECTION_AND_SUB = 21,
        SITE = 3,
    }

    /// <summary>
    /// OutputWindow is 0, and the other members follow as 1, 2 and 3.
    /// </summary>
    public enum OutputDestination
    {
        OutputWindow = 0,
        Screen,
        LogFile,
        odLogBook
    }

    public enum REPORT_RANGE_CLR
    {
        NO_RANGE,
        CURRENT_PROJECT,
        CURRENT_DRAWING,
        MULTI_DRAWINGS,
        CURRENT_SELECTION,
        CURRENT_SITE_LIST,
    }

    public enum ReportFormat
    {
        EXCEL = 0,
        PDF = 1,
    }

    public enum UploadMethodType
    {
        None = 0,
        CCW = 1,
        Legacy = 2,
        Failsafe = 3
    }
}
