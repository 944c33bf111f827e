/*
 * Holds the fixed numbers and text that the VImportNIF program uses when it drives Visio through
 * automation and when it reports progress or errors to the user. Every member is a compile-time
 * const, so nothing here runs, allocates or holds state, and the C# compiler copies each value
 * straight into the code that names it. The numeric constants come in runs, one for each kind of
 * argument: units, window types, ShapeSheet sections, rows and cells, colors, events, commands and
 * toolbar controls. Many runs reuse the same small numbers, so a value has meaning only next to
 * the call or cell it is passed to. The string constants at the end supply dialog titles, error
 * messages, debug prefixes and status text.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace VImportNIF
{
    /// <summary>
    /// StandardModule tells Visual Basic code to treat these members as module-level names that
    /// need no mVisConst prefix. C# ignores that meaning and sees an ordinary sealed class, so C#
    /// callers must write mVisConst.visApi and so on. Being internal, the constants are reachable
    /// only from inside this assembly, and because each is a const, editing a value changes the
    /// literal baked into every caller at its next compile.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.StandardModule]
    internal sealed class mVisConst
    {

        /// <summary>
        /// A COM programmatic identifier string of the kind that Interaction.CreateObject and
        /// Interaction.GetObject from the imported Microsoft.VisualBasic namespace accept. Those
        /// calls resolve the identifier through the registry to start a Visio instance or attach to
        /// one. It is the only non-short value before the version numbers and the message text.
        /// </summary>
        public const string visApi = "visio.application";

        /// <summary>
        /// Unit codes begin here and end at visCurrency. The same numbers recur in unrelated
        /// groups: visNumber 32 also equals visTypeBitmap 32, visCtrlTypePUSHBUTTON 32 and
        /// visFmtTimeHHMM 32. A unit code therefore means a unit only when it is passed where a
        /// units argument is expected, and a bare 32 in a log cannot be traced back to one
        /// constant.
        /// </summary>
        public const short visNumber = 32;
        
        
        /// <summary>
        /// visDate 40 is followed by a contiguous run from visDurationUnits 42 to visElapsedSec 47.
        /// The five elapsed codes 43 to 47 can be walked with one loop from visElapsedWeek to
        /// visElapsedSec without skipping any value.
        /// </summary>
        public const short visDate = 40;


        public const short visDurationUnits = 42;


        public const short visElapsedWeek = 43;


        public const short visElapsedDay = 44;


        public const short visElapsedHour = 45;


        public const short visElapsedMin = 46;


        public const short visElapsedSec = 47;


        public const short visTypeUnits = 48;


        /// <summary>
        /// The typographic units sit at 50, 51, 53 and 54, so they do not form one unbroken run.
        /// Code that steps through this group one by one must use the named constants rather than
        /// count upward from visPoints.
        /// </summary>
        public const short visPoints = 50;


        public const short visPicas = 51;


        public const short visDidots = 53;


        public const short visCiceros = 54;


        /// <summary>
        /// visPageUnits 63 and visDrawingUnits 64 sit just below the length units. visDrawingUnits
        /// has the same value as visMasterWin 64 in the window-type group, another place where two
        /// unrelated names share one number.
        /// </summary>
        public const short visPageUnits = 63;


        public const short visDrawingUnits = 64;


        /// <summary>
        /// The length units run without gaps from visInches 65 to visNautMiles 76, twelve codes in
        /// all. Among the constants declared here, a test such as code &gt;= visInches &amp;&amp;
        /// code &lt;= visNautMiles therefore picks out exactly the length units.
        /// </summary>
        public const short visInches = 65;


        public const short visFeet = 66;


        public const short visFeetAndInches = 67;


        public const short visMiles = 68;


        public const short visCentimeters = 69;


        public const short visMillimeters = 70;


        public const short visMeters = 71;


        public const short visKilometers = 72;


        public const short visInchFrac = 73;


        public const short visMileFrac = 74;


        public const short visYards = 75;


        public const short visNautMiles = 76;


        /// <summary>
        /// The angle codes run from 80 to 85, with visAngleUnits 80 heading the run. visMin 84 and
        /// visSec 85 are separate from visElapsedMin 46 and visElapsedSec 47, so passing the
        /// elapsed pair where an angle unit is expected selects a time unit instead.
        /// </summary>
        public const short visAngleUnits = 80;


        public const short visDegrees = 81;


        public const short visDegreeMinSec = 82;


        public const short visRadians = 83;


        public const short visMin = 84;


        public const short visSec = 85;


        /// <summary>
        /// visCurrency 111 stands far above the other unit codes. visNoCast 252 has the same value
        /// as visSectionLast 252, so the two can't be told apart once either has been turned into a
        /// plain number.
        /// </summary>
        public const short visCurrency = 111;


        public const short visNoCast = 252;


        /// <summary>
        /// Window types 0 to 4 are plain sequential values, and the page and master kinds use
        /// higher numbers. Each group variant is its base plus 32: visPageGroupWin 160 = 128 + 32
        /// and visMasterGroupWin 96 = 64 + 32. Among the window constants declared here, only those
        /// two have bit 32 set, so (type &amp; 32) != 0 separates them from the rest.
        /// </summary>
        public const short visWinOther = 0;


        public const short visDrawing = 1;


        public const short visStencil = 2;


        public const short visSheet = 3;


        public const short visIcon = 4;


        public const short visPageWin = 128;


        public const short visPageGroupWin = 160;


        public const short visMasterWin = 64;


        public const short visMasterGroupWin = 96;


        /// <summary>
        /// Object types 1 to 5 are plain values, as are visTypeMetafile 16 and visTypeBitmap 32.
        /// From visTypeIsLinked on, each value is a single bit meant for combining. For example,
        /// visTypeIsLinked | visTypeIsEmbedded is 768, and the constant expression converts to
        /// short without a cast because 768 fits.
        /// </summary>
        public const short visTypePage = 1;


        public const short visTypeGroup = 2;


        public const short visTypeShape = 3;


        public const short visTypeForeignObject = 4;


        public const short visTypeGuide = 5;


        public const short visTypeMetafile = 16;


        public const short visTypeBitmap = 32;


        public const short visTypeIsLinked = 256;


        public const short visTypeIsEmbedded = 512;


        /// <summary>
        /// -32768 is the 16-bit pattern 0x8000, the sign bit of a short. Widened to int it becomes
        /// 0xFFFF8000 through sign extension, so masking a 32-bit value with it also tests bits 16
        /// to 31. To test bit 15 alone, either narrow the value to short first or mask with 0x8000.
        /// </summary>
        public const short visTypeIsOLE2 = -32768;


        /// <summary>
        /// The "no shape" marker here is -1, not 0. The value 0 belongs to visPageSheetID, so code
        /// that uses 0 to mean "no shape" would be indistinguishable from a reference to the page
        /// sheet.
        /// </summary>
        public const short visInvalShapeID = -1;


        public const short visPageSheetID = 0;


        /// <summary>
        /// visSectionInval and visSectionNone are both 255, which lies above the range
        /// visSectionFirst 0 to visSectionLast 252. Because a switch cannot hold two case labels
        /// with equal constant values, only one of the two names can appear as a label in the same
        /// switch.
        /// </summary>
        public const short visSectionInval = 255;


        public const short visSectionFirst = 0;


        public const short visSectionLast = 252;


        public const short visSectionNone = 255;


        public const short visSectionObject = 1;


        public const short visSectionMember = 2;


        public const short visSectionCharacter = 3;


        public const short visSectionParagraph = 4;


        public const short visSectionTab = 5;


        public const short visSectionScratch = 6;


        /// <summary>
        /// visSectionExport and visSectionConnectionPts share the value 7. A switch that lists both
        /// as case labels fails to compile with a duplicate-label error, and a value read back as 7
        /// can't say which name produced it.
        /// </summary>
        public const short visSectionExport = 7;


        public const short visSectionConnectionPts = 7;


        public const short visSectionTextField = 8;


        public const short visSectionControls = 9;


        /// <summary>
        /// Component sections span visSectionFirstComponent 10 to visSectionLastComponent 239
        /// inclusive: 239 - 10 + 1 = 230 indexes. The action, layer, user and property sections
        /// follow at 240 to 243, and visSectionLastReal repeats visSectionProp 243 as the upper end
        /// of that block.
        /// </summary>
        public const short visSectionFirstComponent = 10;


        public const short visSectionLastComponent = 239;


        public const short visSectionAction = 240;


        public const short visSectionLayer = 241;


        public const short visSectionUser = 242;


        public const short visSectionProp = 243;


        public const short visSectionLastReal = 243;


        /// <summary>
        /// Two of the three row sentinels are negative: visRowLast is -2 and visRowNone is -1. A
        /// comparison such as row &lt;= visRowLast is false for every non-negative row, so these
        /// two act as markers to compare with == and not as loop bounds.
        /// </summary>
        public const short visRowFirst = 0;


        public const short visRowLast = -2;


        public const short visRowNone = -1;


        /// <summary>
        /// visRowXFormOut and visRowXFormIn are both 1, so the same duplicate-label limit applies
        /// to them in a switch. Rows numbered from visRowLine 2 to visRowRulerGrid 18 are indexes
        /// within one section and carry no meaning without it.
        /// </summary>
        public const short visRowXFormOut = 1;


        public const short visRowXFormIn = 1;


        public const short visRowLine = 2;


        public const short visRowFill = 3;


        public const short visRowXForm1D = 4;


        public const short visRowEvent = 5;


        public const short visRowLayerMem = 6;


        public const short visRowGuide = 7;


        public const short visRowStyle = 8;


        public const short visRowForeign = 9;


        public const short visRowPage = 10;


        public const short visRowText = 11;


        public const short visRowTextXForm = 12;


        public const short visRowAlign = 14;


        public const short visRowLock = 15;


        public const short visRowData123 = 16;


        public const short visRowMisc = 17;


        public const short visRowRulerGrid = 18;


        /// <summary>
        /// From here on most row constants are 0, and only visRowVertex is 1. A row number on its
        /// own does not identify a row. For example, visRowCharacter 0 and visRowParagraph 0 are
        /// told apart only by the section passed with them, visSectionCharacter 3 or
        /// visSectionParagraph 4.
        /// </summary>
        public const short visRowComponent = 0;


        public const short visRowVertex = 1;


        public const short visRowMember = 0;


        public const short visRowCharacter = 0;


        public const short visRowParagraph = 0;


        public const short visRowTab = 0;


        public const short visRowScratch = 0;


        public const short visRowExport = 0;


        public const short visRowConnectionPts = 0;


        public const short visRowField = 0;


        public const short visRowControl = 0;


        public const short visRowAction = 0;


        public const short visRowLayer = 0;


        public const short visRowUser = 0;


        public const short visRowProp = 0;


        public const short visRowFormat = 0;


        /// <summary>
        /// The row tags live between visTagBase 130 and visTagRowVoid 180, and visTagInvalid is -1.
        /// The digits in the tab tag names are not offsets: visTagTab2 is 150 and visTagTab10 is
        /// 151, while visTagTab0 sits far lower at 136.
        /// </summary>
        public const short visTagBase = 130;


        public const short visTagRowVoid = 180;


        public const short visTagInvalid = -1;


        public const short visTagComponent = 137;


        public const short visTagMoveTo = 138;


        public const short visTagLineTo = 139;


        public const short visTagArcTo = 140;


        public const short visTagEllipticalArcTo = 144;


        public const short visTagSplineBeg = 165;


        public const short visTagSplineSpan = 166;


        public const short visTagTab0 = 136;


        public const short visTagTab2 = 150;


        public const short visTagTab10 = 151;


        public const short visTagCtlPt = 162;


        public const short visTagCtlPtTip = 170;


        /// <summary>
        /// The transform cell indexes run from 0 to 9. visXFormResizeDontCare, Spread and Scale
        /// start again at 0 to 2 and so overlap visXFormPinX to visXFormWidth. They are values
        /// stored in a cell, not cell numbers, and passing one where a cell index is expected
        /// addresses a different cell.
        /// </summary>
        public const short visXFormPinX = 0;


        public const short visXFormPinY = 1;


        public const short visXFormWidth = 2;


        public const short visXFormHeight = 3;


        public const short visXFormLocPinX = 4;


        public const short visXFormLocPinY = 5;


        public const short visXFormAngle = 6;


        public const short visXFormFlipX = 7;


        public const short visXFormFlipY = 8;


        public const short visXFormResizeMode = 9;


        public const short visXFormResizeDontCare = 0;


        public const short visXFormResizeSpread = 1;


        public const short visXFormResizeScale = 2;


        /// <summary>
        /// The line cells run 0 to 7, the fill cells 0 to 5 and the 1-D endpoint cells 0 to 3. Each
        /// group starts again at 0 within its own row, so, for example, 0 means visLineWeight,
        /// visFillForegnd or vis1DBeginX depending on the row it is paired with.
        /// </summary>
        public const short visLineWeight = 0;


        public const short visLineColor = 1;


        public const short visLinePattern = 2;


        public const short visLineRounding = 3;


        public const short visLineArrowSize = 4;


        public const short visLineBeginArrow = 5;


        public const short visLineEndArrow = 6;


        public const short visLineEndCap = 7;


        public const short visFillForegnd = 0;


        public const short visFillBkgnd = 1;


        public const short visFillPattern = 2;


        public const short visFillShdwForegnd = 3;


        public const short visFillShdwBkgnd = 4;


        public const short visFillShdwPattern = 5;


        public const short vis1DBeginX = 0;


        public const short vis1DBeginY = 1;


        public const short vis1DEndX = 2;


        public const short vis1DEndY = 3;

        /// <summary>
        /// Event cells 0 to 4, the single layer-membership cell 0, the guide cell 2,
        /// style-inclusion cells 0 to 2 and foreign-image cells 0 to 3 each number from the start
        /// of their own row. None of them is a global identifier.
        /// </summary>
        public const short visEvtCellTheData = 0;

        public const short visEvtCellTheText = 1;

        public const short visEvtCellDblClick = 2;

        public const short visEvtCellXFMod = 3;

        public const short visEvtCellDrop = 4;

        public const short visLayerMember = 0;

        public const short visGuideFlags = 2;

        public const short visStyleIncludesLine = 0;

        public const short visStyleIncludesFill = 1;

        public const short visStyleIncludesText = 2;

        public const short visFrgnImgOffsetX = 0;

        public const short visFrgnImgOffsetY = 1;

        public const short visFrgnImgWidth = 2;

        public const short visFrgnImgHeight = 3;

        /// <summary>
        /// The page cells run 0 to 7. visPageScale 4 and visPageDrawingScale 5 come straight after
        /// the shadow offsets 2 and 3, so any code that reads these cells by position must keep
        /// that order.
        /// </summary>
        public const short visPageWidth = 0;

        public const short visPageHeight = 1;

        public const short visPageShdwOffsetX = 2;

        public const short visPageShdwOffsetY = 3;


        public const short visPageScale = 4;


        public const short visPageDrawingScale = 5;


        public const short visPageDrawSizeType = 6;


        public const short visPageDrawScaleType = 7;


        /// <summary>
        /// Text block cells run 0 to 5. The cell visTxtBlkBkgnd 5 is separate from visTxtBlkOpaque
        /// 255, which is a value declared further down rather than a cell index.
        /// </summary>
        public const short visTxtBlkLeftMargin = 0;


        public const short visTxtBlkRightMargin = 1;


        public const short visTxtBlkTopMargin = 2;


        public const short visTxtBlkBottomMargin = 3;


        public const short visTxtBlkVerticalAlign = 4;


        public const short visTxtBlkBkgnd = 5;


        /// <summary>
        /// This alignment run puts horizontal and vertical choices into one sequence, 0 to 5. Other
        /// alignment groups below number differently: visVertTop 0 to 2, visHorzLeft 0 to 4,
        /// visLeft 1 to 3 and visCtrlAlignmentLEFT 1, 2, 4. A left or top value taken from one
        /// group is wrong in another.
        /// </summary>
        public const short visAlignLeft = 0;

        public const short visAlignCenter = 1;

        public const short visAlignRight = 2;

        public const short visAlignTop = 3;

        public const short visAlignMiddle = 4;

        public const short visAlignBottom = 5;

        /// <summary>
        /// The lock cells are sixteen consecutive indexes, from visLockWidth 0 to visLockSelect 15.
        /// They are cell positions within one row, not bit flags, so they are addressed one by one
        /// and never ORed together.
        /// </summary>
        public const short visLockWidth = 0;

        public const short visLockHeight = 1;

        public const short visLockMoveX = 2;

        public const short visLockMoveY = 3;

        public const short visLockAspect = 4;

        public const short visLockDelete = 5;

        public const short visLockBegin = 6;

        public const short visLockEnd = 7;

        public const short visLockRotate = 8;

        public const short visLockCrop = 9;

        public const short visLockVtxEdit = 10;

        public const short visLockTextEdit = 11;

        public const short visLockFormat = 12;

        public const short visLockGroup = 13;

        public const short visLockCalcWH = 14;

        public const short visLockSelect = 15;

        /// <summary>
        /// visObjHelp 0 and visCopyRight 1 are cell indexes in one row. The miscellaneous cells
        /// that follow run 0 to 5 and then 8 to 12, so a loop from visNoObjHandles to visEndTrigger
        /// would also touch indexes 6 and 7, which no constant here names.
        /// </summary>
        public const short visObjHelp = 0;

        public const short visCopyRight = 1;

        public const short visNoObjHandles = 0;


        public const short visNonPrinting = 1;


        public const short visNoCtlHandles = 2;


        public const short visNoAlignBox = 3;


        public const short visUpdateAlignBox = 4;


        public const short visHideText = 5;


        public const short visDynFeedback = 8;


        public const short visGlueType = 9;


        public const short visWalkPref = 10;


        public const short visBegTrigger = 11;


        public const short visEndTrigger = 12;


        /// <summary>
        /// The ruler and grid cells use 0, 1 and 4 to 11. The X and Y members of each pair are
        /// adjacent, X even and Y odd: ruler origin 4 and 5, grid density 6 and 7, grid spacing 8
        /// and 9, grid origin 10 and 11.
        /// </summary>
        public const short visXRulerDensity = 0;


        public const short visYRulerDensity = 1;


        public const short visXRulerOrigin = 4;


        public const short visYRulerOrigin = 5;


        public const short visXGridDensity = 6;


        public const short visYGridDensity = 7;


        public const short visXGridSpacing = 8;


        public const short visYGridSpacing = 9;


        public const short visXGridOrigin = 10;


        public const short visYGridOrigin = 11;


        /// <summary>
        /// In geometry rows the meaning of a cell index depends on the row type. Index 2 is named
        /// visBow, visControlX and visSplineKnot, index 3 is visControlY and visSplineKnot2, index
        /// 4 is visEccentricityAngle and visSplineKnot3, and index 5 is visAspectRatio and
        /// visSplineDegree. Only visX 0 and visY 1 mean the same in every row.
        /// </summary>
        public const short visCompNoFill = 0;


        public const short visCompNoShow = 2;


        public const short visX = 0;


        public const short visY = 1;


        public const short visBow = 2;


        public const short visControlX = 2;



        public const short visControlY = 3;



        public const short visEccentricityAngle = 4;


        public const short visAspectRatio = 5;


        public const short visSplineKnot = 2;


        public const short visSplineKnot2 = 3;


        public const short visSplineKnot3 = 4;


        public const short visSplineDegree = 5;


        /// <summary>
        /// visFieldCell is 0. The character cells run 0 to 4 and then jump to visCharacterSize 7,
        /// so the size cell is not reached by counting on from visCharacterPos.
        /// </summary>
        public const short visFieldCell = 0;


        public const short visCharacterFont = 0;


        public const short visCharacterColor = 1;


        public const short visCharacterStyle = 2;


        public const short visCharacterCase = 3;


        public const short visCharacterPos = 4;


        public const short visCharacterSize = 7;


        /// <summary>
        /// The paragraph cells run 0 to 6, from visIndentFirst to visHorzAlign. The
        /// horizontal-alignment cell visHorzAlign 6 is an index, while the visHorzLeft to
        /// visHorzForce values further down are what gets stored in it.
        /// </summary>
        public const short visIndentFirst = 0;


        public const short visIndentLeft = 1;


        public const short visIndentRight = 2;


        public const short visSpaceLine = 3;


        public const short visSpaceBefore = 4;


        public const short visSpaceAfter = 5;


        public const short visHorzAlign = 6;


        /// <summary>
        /// The tab cells 0 to 2, the scratch cells 0 to 5 and the control-handle cells 0 to 8 again
        /// start at 0 within their own rows. visCtlType 7 names the cell that takes the
        /// visCtlProportional to visCtlOffsetMaxHidden values declared later.
        /// </summary>
        public const short visTabStopCount = 0;


        public const short visTabPos = 1;


        public const short visTabAlign = 2;


        public const short visScratchX = 0;


        public const short visScratchY = 1;


        public const short visScratchA = 2;


        public const short visScratchB = 3;


        public const short visScratchC = 4;


        public const short visScratchD = 5;


        public const short visCtlX = 0;


        public const short visCtlY = 1;


        public const short visCtlXDyn = 2;


        public const short visCtlYDyn = 3;


        public const short visCtlXCon = 4;


        public const short visCtlYCon = 5;


        public const short visCtlGlue = 6;


        public const short visCtlType = 7;


        public const short visCtlTip = 8;


        /// <summary>
        /// The action cells run 0 to 5, the layer cells use 0 and 2 to 9, the user cells 0 and 1,
        /// and the custom-property cells 0 to 7. visCustPropsType 5 names the cell that takes the
        /// visPropTypeString to visPropTypeListVar values below.
        /// </summary>
        public const short visActionMenu = 0;


        public const short visActionPrompt = 1;


        public const short visActionHelp = 2;

        public const short visActionAction = 3;


        public const short visActionChecked = 4;


        public const short visActionDisabled = 5;


        public const short visLayerName = 0;


        public const short visLayerColor = 2;


        public const short visLayerStatus = 3;


        public const short visLayerVisible = 4;


        public const short visLayerPrint = 5;


        public const short visLayerActive = 6;


        public const short visLayerLock = 7;


        public const short visLayerSnap = 8;


        public const short visLayerGlue = 9;


        public const short visUserValue = 0;

        public const short visUserPrompt = 1;


        public const short visCustPropsValue = 0;


        public const short visCustPropsPrompt = 1;


        public const short visCustPropsLabel = 2;


        public const short visCustPropsFormat = 3;


        public const short visCustPropsSortKey = 4;


        public const short visCustPropsType = 5;


        public const short visCustPropsInvis = 6;


        public const short visCustPropsAsk = 7;


        /// <summary>
        /// The fill patterns run without gaps from 0 to 24. visNoFill 0 has the same value as
        /// visTransparent 0 and visBlack 0 further down, so a cell reading of 0 only means "no
        /// fill" when the cell is a pattern cell.
        /// </summary>
        public const short visNoFill = 0;


        public const short visSolid = 1;


        public const short visWideUpDiagonal = 2;


        public const short visWideCross = 3;


        public const short visWideDiagonalCross = 4;


        public const short visWideDownDiagonal = 5;


        public const short visWideHorz = 6;


        public const short visWideVert = 7;


        public const short visBackDotsMini = 8;


        public const short visHalfAndHalf = 9;


        public const short visForeDotsMini = 10;


        public const short visForeDotsNarrow = 11;


        public const short visForeDotsWide = 12;


        public const short visThickHorz = 13;


        public const short visThickVertical = 14;


        public const short visThickDownDiagonal = 15;


        public const short visThickUpDiagonal = 16;


        public const short visThickDiagonalCross = 17;


        public const short visBackDotsWide = 18;


        public const short visThinHorz = 19;


        public const short visThinVert = 20;


        public const short visThinDownDiagonal = 21;


        public const short visThinUpDiagonal = 22;


        public const short visThinCross = 23;


        public const short visThinDiagonalCross = 24;


        /// <summary>
        /// These two guide flags are single bits, 1024 and 2048. Combined, visGuideXActive |
        /// visGuideYActive is 3072, and (flags &amp; visGuideYActive) != 0 tests the Y bit alone.
        /// </summary>
        public const short visGuideXActive = 1024;


        public const short visGuideYActive = 2048;


        /// <summary>
        /// The drawing-size types run 0 to 7 and the scale types 0 to 5. Both are plain
        /// enumerations, and visCustom 3 and visScaleCustom 3 share a value but belong to different
        /// cells.
        /// </summary>
        public const short visPrintSetup = 0;


        public const short visTight = 1;


        public const short visStandard = 2;


        public const short visCustom = 3;


        public const short visLogical = 4;


        public const short visDSMetric = 5;


        public const short visDSEngr = 6;


        public const short visDSArch = 7;


        public const short visNoScale = 0;


        public const short visArchitectural = 1;


        public const short visEngineering = 2;


        public const short visScaleCustom = 3;


        public const short visScaleMetric = 4;


        public const short visScaleMechanical = 5;


        /// <summary>
        /// Vertical alignment runs 0 to 2. visTxtBlkOpaque 255 stands apart from every other
        /// text-block value, so any range check on background values must allow for it as a
        /// separate case.
        /// </summary>
        public const short visVertTop = 0;


        public const short visVertMiddle = 1;


        public const short visVertBottom = 2;


        public const short visTxtBlkOpaque = 255;


        /// <summary>
        /// Dynamic feedback, glue type and walking preference are small plain enumerations.
        /// visWalkPrefBegNS 1 and visWalkPrefEndNS 2 are the only walk values here and do not start
        /// at 0.
        /// </summary>
        public const short visDynFBDefault = 0;


        public const short visDynFBUCon3Leg = 1;


        public const short visDynFBUCon5Leg = 2;


        public const short visGlueTypeDefault = 0;


        public const short visGlueTypeTrigger = 1;


        public const short visGlueTypeWalking = 2;


        public const short visWalkPrefBegNS = 1;


        public const short visWalkPrefEndNS = 2;


        /// <summary>
        /// Ruler density halves at each coarser step: Fine 32, Normal 16, Coarse 8, with Fixed at
        /// 0. Grid density follows the same pattern at Fine 8, Normal 4, Coarse 2, Fixed 0, so the
        /// ruler and grid scales overlap only at 8 and 0, and visRulerCoarse 8 equals visGridFine
        /// 8.
        /// </summary>
        public const short visRulerFine = 32;


        public const short visRulerNormal = 16;


        public const short visRulerCoarse = 8;


        public const short visRulerFixed = 0;


        public const short visGridFine = 8;


        public const short visGridNormal = 4;


        public const short visGridCoarse = 2;


        public const short visGridFixed = 0;


        /// <summary>
        /// The character style values are single bits that combine. For example, visBold |
        /// visItalic | visUnderLine = 7, and (style &amp; visItalic) != 0 tests italics alone. A
        /// constant expression such as visBold | visItalic converts to short without a cast because
        /// 3 fits, but an OR that includes a non-constant short yields int and needs an explicit
        /// cast.
        /// </summary>
        public const short visBold = 1;


        public const short visItalic = 2;


        public const short visUnderLine = 4;


        public const short visSmallCaps = 8;


        /// <summary>
        /// The case and position values are plain enumerations, 0 to 2 each, not bits. Unlike the
        /// style bits above, they can't be ORed, and a single cell holds exactly one of them.
        /// </summary>
        public const short visCaseNormal = 0;


        public const short visCaseAllCaps = 1;


        public const short visCaseInitialCaps = 2;


        public const short visPosNormal = 0;


        public const short visPosSuper = 1;


        public const short visPosSub = 2;


        /// <summary>
        /// Horizontal alignment runs 0 to 4 and tab-stop alignment 0 to 4. visHorzJustify 3 and
        /// visTabStopDecimal 3 share a value but are stored in different cells.
        /// </summary>
        public const short visHorzLeft = 0;


        public const short visHorzCenter = 1;


        public const short visHorzRight = 2;


        public const short visHorzJustify = 3;


        public const short visHorzForce = 4;


        public const short visTabStopLeft = 0;


        public const short visTabStopCenter = 1;


        public const short visTabStopRight = 2;


        public const short visTabStopDecimal = 3;


        public const short visTabStopComma = 4;


        /// <summary>
        /// The control-handle behaviors come in pairs, where each hidden variant is its base plus
        /// 5: visCtlProportionalHidden 5 = 0 + 5, visCtlLockedHidden 6 = 1 + 5 and
        /// visCtlOffsetMaxHidden 9 = 4 + 5. So value &gt;= 5 picks out the hidden half and value %
        /// 5 gives the base.
        /// </summary>
        public const short visCtlProportional = 0;


        public const short visCtlLocked = 1;


        public const short visCtlOffsetMin = 2;


        public const short visCtlOffsetMid = 3;


        public const short visCtlOffsetMax = 4;


        public const short visCtlProportionalHidden = 5;


        public const short visCtlLockedHidden = 6;


        public const short visCtlOffsetMinHidden = 7;


        public const short visCtlOffsetMidHidden = 8;


        public const short visCtlOffsetMaxHidden = 9;


        /// <summary>
        /// Layer color 255 stands for "no color" and lies outside the 0 to 23 palette indexes
        /// declared below. The layer status values 0 to 2 are plain values.
        /// </summary>
        public const short visNoLayerColor = 255;


        public const short visLayerValid = 0;


        public const short visLayerDeleted = 1;


        public const short visLayerAvailable = 2;


        /// <summary>
        /// The custom-property types run 0 to 4. The two list kinds are not adjacent,
        /// visPropTypeListFix 1 and visPropTypeListVar 4, so "is a list" takes two comparisons.
        /// </summary>
        public const short visPropTypeString = 0;


        public const short visPropTypeListFix = 1;


        public const short visPropTypeNumber = 2;


        public const short visPropTypeBool = 3;


        public const short visPropTypeListVar = 4;


        /// <summary>
        /// visTransparent and visBlack are both 0, so a color index of 0 can't be told apart by
        /// value alone. The palette indexes after them run from visWhite 1 to visGray90 23.
        /// </summary>
        public const short visTransparent = 0;


        public const short visBlack = 0;


        public const short visWhite = 1;


        public const short visRed = 2;


        public const short visGreen = 3;


        public const short visBlue = 4;


        public const short visYellow = 5;


        public const short visMagenta = 6;


        public const short visCyan = 7;


        public const short visDarkRed = 8;


        public const short visDarkGreen = 9;


        public const short visDarkBlue = 10;
        
        
        public const short visDarkYellow = 11;


        public const short visPurple = 12;


        public const short visDarkCyan = 13;


        public const short visGray = 14;


        public const short visGray10 = 15;


        public const short visGray20 = 16;


        public const short visGray30 = 17;


        public const short visGray40 = 18;


        /// <summary>
        /// visDarkGray and visGray50 are both 19, so the duplicate-case-label limit applies to
        /// them. Within the gray run, GrayN0 equals 14 + N for N from 1 to 9; for example,
        /// visGray50 = 14 + 5 = 19 and visGray90 = 14 + 9 = 23.
        /// </summary>
        public const short visDarkGray = 19;


        public const short visGray50 = 19;


        public const short visGray60 = 20;


        public const short visGray70 = 21;


        public const short visGray80 = 22;


        public const short visGray90 = 23;


        /// <summary>
        /// The open options are single bits. For example, visOpenRO | visOpenDocked = 6, and each
        /// option is tested with &amp; against its own constant.
        /// </summary>
        public const short visOpenCopy = 1;


        public const short visOpenRO = 2;


        public const short visOpenDocked = 4;


        public const short visOpenDontList = 8;


        /// <summary>
        /// The save-as options use bits 1 and 2, and the insert options use 8, 16 and 4096.
        /// visInsertLink | visInsertIcon is 24, and adding visInsertDontShow gives 4120, which
        /// still fits in a short.
        /// </summary>
        public const short visSaveAsRO = 1;


        public const short visSaveAsWS = 2;


        public const short visInsertLink = 8;


        public const short visInsertIcon = 16;


        public const short visInsertDontShow = 4096;


        /// <summary>
        /// visGetFloats to visGetFormulas are plain sequential values from 0 to 4, not flags, so
        /// they can't be combined. The visSet options that follow are bits: visSetFormulas |
        /// visSetTestCircular = 5.
        /// </summary>
        public const short visGetFloats = 0;


        public const short visGetTruncatedInts = 1;


        public const short visGetRoundedInts = 2;


        public const short visGetStrings = 3;


        public const short visGetFormulas = 4;


        public const short visSetFormulas = 1;


        public const short visSetBlastGuards = 2;


        public const short visSetTestCircular = 4;


        /// <summary>
        /// The bounding-box options are bits: 1, 2 and 4 in the low range and 4096 and 8192 high
        /// up. visBBoxExtents | visBBoxDrawingCoords = 8196. visBBoxIncludeGuides |
        /// visBBoxDrawingCoords = 12288, still within the short range.
        /// </summary>
        public const short visBBoxUprightWH = 1;


        public const short visBBoxUprightText = 2;


        public const short visBBoxExtents = 4;


        public const short visBBoxIncludeGuides = 4096;


        public const short visBBoxDrawingCoords = 8192;


        /// <summary>
        /// The hit-test results 0 to 2 are plain values. The selection values 1 to 4 are also plain
        /// values, while visDeselectAll 256 is a separate bit that can be ORed with one of them, as
        /// in visDeselectAll | visSelect = 258.
        /// </summary>
        public const short visHitOutside = 0;


        public const short visHitOnBoundary = 1;


        public const short visHitInside = 2;


        public const short visDeselect = 1;


        public const short visSelect = 2;


        public const short visSubSelect = 3;


        public const short visSelectAll = 4;


        public const short visDeselectAll = 256;


        /// <summary>
        /// The GUID actions are a plain 0 to 2 enumeration. For the existence scope,
        /// visExistsAnywhere is 0 and visExistsLocally is 1, so a default-initialized short means
        /// "anywhere".
        /// </summary>
        public const short visGetGUID = 0;


        public const short visGetOrMakeGUID = 1;


        public const short visDeleteGUID = 2;


        public const short visExistsLocally = 1;


        public const short visExistsAnywhere = 0;

        /// <summary>
        /// Every error code other than visErrorSuccess is non-zero, so result != visErrorSuccess
        /// catches all of them. The codes 39 to 74 are not contiguous, so a range test would also
        /// accept numbers that no constant here names.
        /// </summary>
        public const short visErrorSuccess = 0;

        public const short visErrorDivideByZero = 39;

        public const short visErrorValue = 47;

        public const short visErrorReference = 55;

        public const short visErrorName = 61;

        public const short visErrorNumber = 68;

        public const short visErrorNotAvailable = 74;

        /// <summary>
        /// Truncate 0 and round 1 select the rounding mode. The property-row kinds run 1 to 3, and
        /// the run kinds sit at 10, 11 and 20.
        /// </summary>
        public const short visTruncate = 0;

        public const short visRound = 1;

        public const short visCharPropRow = 1;

        public const short visParaPropRow = 2;

        public const short visTabPropRow = 3;

        public const short visWordRun = 10;

        public const short visParaRun = 11;

        public const short visFieldRun = 20;

        /// <summary>
        /// The bias values run 0 to 2, and the toolbar kinds run from -1 to 1, where visToolBarNone
        /// -1 is below zero.
        /// </summary>
        public const short visBiasLetVisioChoose = 0;

        public const short visBiasLeft = 1;

        public const short visBiasRight = 2;

        public const short visToolBarNone = -1;

        public const short visToolBarMSOffice = 0;

        public const short visToolBarLotusSS = 1;

        /// <summary>
        /// The spline options are single bits 1, 2, 4 and 8. For example, visSplinePeriodic |
        /// visSplineDoCircles = 3, and all four together make 15.
        /// </summary>
        public const short visSplinePeriodic = 1;

        public const short visSplineDoCircles = 2;

        public const short visSplineAbrupt = 4;

        public const short visSpline1D = 8;

        /// <summary>
        /// visPoint, visHorz and visVert are a plain 1 to 3 enumeration, with no value at 0.
        /// </summary>
        public const short visPoint = 1;

        public const short visHorz = 2;

        public const short visVert = 3;

        /// <summary>
        /// The font kinds are bits 16 to 128. For example, visFontRaster | visFontScalable = 80,
        /// and visFont0Alias 128 still fits a short.
        /// </summary>
        public const short visFontRaster = 16;

        public const short visFontDevice = 32;

        public const short visFontScalable = 64;

        public const short visFont0Alias = 128;

        /// <summary>
        /// visStatNormal is 0, meaning no bit is set, while the other status values are bits from 1
        /// to 16. (status &amp; visStatNormal) is always 0, so "normal" has to be tested as status
        /// == visStatNormal. visStatDeleted | visStatClosed = 10.
        /// </summary>
        public const short visStatNormal = 0;

        public const short visStatAppHasShutdown = 1;

        public const short visStatDeleted = 2;

        public const short visStatTouched = 4;

        public const short visStatClosed = 8;

        public const short visStatSuspended = 16;

        /// <summary>
        /// The event id and code sentinels are -1 and 0. The document codes follow at 1 to 4, and
        /// the window, shape and selection codes sit in the 700, 800 and 900 ranges, so the
        /// hundreds digit groups them.
        /// </summary>
        public const short visEvtIDInval = -1;

        public const short visEvtCodeInval = 0;


        public const short visEvtCodeDocCreate = 1;


        public const short visEvtCodeDocOpen = 2;


        public const short visEvtCodeDocSave = 3;


        public const short visEvtCodeDocSaveAs = 4;


        public const short visEvtCodeWinSelChange = 701;


        public const short visEvtCodeBefWinSelDel = 702;


        public const short visEvtCodeBefWinPageTurn = 703;


        public const short visEvtCodeWinPageTurn = 704;


        public const short visEvtCodeShapeDelete = 801;


        public const short visEvtCodeBefSelDel = 901;


        public const short visEvtCodeSelAdded = 902;


        /// <summary>
        /// visEvtAdd, visEvtDel and visEvtMod are the top bits of a short and combine with the
        /// object-class bits below. For example, visEvtDel | visEvtShape = 16384 + 64 = 16448.
        /// visEvtAdd | visEvtShape gives the int -32704, which fits a short, although the same bits
        /// read as unsigned 16-bit give 32832.
        /// </summary>
        public const short visEvtAdd = -32768;


        public const short visEvtDel = 16384;


        public const short visEvtMod = 8192;


        public const short visEvtWindow = 1;


        public const short visEvtDoc = 2;


        public const short visEvtStyle = 4;


        public const short visEvtMaster = 8;


        public const short visEvtPage = 16;


        public const short visEvtLayer = 32;


        public const short visEvtShape = 64;


        public const short visEvtText = 128;


        public const short visEvtConnect = 256;


        public const short visEvtSection = 512;


        public const short visEvtRow = 1024;


        public const short visEvtCell = 2048;


        public const short visEvtApp = 4096;


        /// <summary>
        /// The application event values are bits from 1 to 128. For example, visEvtAppActivate |
        /// visEvtWinActivate = 129, with each bit tested separately with &amp;.
        /// </summary>
        public const short visEvtAppActivate = 1;


        public const short visEvtAppDeactivate = 2;


        public const short visEvtObjActivate = 4;


        public const short visEvtObjDeactivate = 8;


        public const short visEvtBeforeQuit = 16;


        public const short visEvtBeforeModal = 32;


        public const short visEvtAfterModal = 64;


        public const short visEvtWinActivate = 128;


        /// <summary>
        /// User event codes span 28672 to 32767, which is 4096 codes. visEvtCodeLastUser equals
        /// short.MaxValue, so incrementing a short past it wraps to -32768 in the default unchecked
        /// context and throws OverflowException in a checked one.
        /// </summary>
        public const short visEvtCode1stUser = 28672;


        public const short visEvtCodeLastUser = 32767;


        /// <summary>
        /// visEvtCodeCreate 1 and visEvtCodeOpen 2 repeat the values of visEvtCodeDocCreate and
        /// visEvtCodeDocOpen. visActCodeRunAddon 1, visActCodeAdvise 2 and visEvtIdMostRecent 0 are
        /// separate small values.
        /// </summary>
        public const short visEvtCodeCreate = 1;


        public const short visEvtCodeOpen = 2;


        public const short visActCodeRunAddon = 1;


        public const short visActCodeAdvise = 2;


        public const short visEvtIdMostRecent = 0;


        /// <summary>
        /// The object-type codes leave gaps at 2, 6, 7, 23, 24 and 35. A collection's code is its
        /// member's code plus one: Connect 8 and Connects 9, Doc 10 and Docs 11, Shape 17 and
        /// Shapes 18, and Event 33 and EventList 34.
        /// </summary>
        public const short visObjTypeUnknown = 1;


        public const short visObjTypeApp = 3;


        public const short visObjTypeCell = 4;


        public const short visObjTypeChars = 5;


        public const short visObjTypeConnect = 8;


        public const short visObjTypeConnects = 9;


        public const short visObjTypeDoc = 10;


        public const short visObjTypeDocs = 11;


        public const short visObjTypeMaster = 12;


        public const short visObjTypeMasters = 13;


        public const short visObjTypePage = 14;


        public const short visObjTypePages = 15;


        public const short visObjTypeSelection = 16;


        public const short visObjTypeShape = 17;


        public const short visObjTypeShapes = 18;


        public const short visObjTypeStyle = 19;


        public const short visObjTypeStyles = 20;


        public const short visObjTypeWindow = 21;


        public const short visObjTypeWindows = 22;


        public const short visObjTypeLayer = 25;


        public const short visObjTypeLayers = 26;


        public const short visObjTypeFont = 27;


        public const short visObjTypeFonts = 28;


        public const short visObjTypeColor = 29;


        public const short visObjTypeColors = 30;


        public const short visObjTypeAddon = 31;


        public const short visObjTypeAddons = 32;


        public const short visObjTypeEvent = 33;


        public const short visObjTypeEventList = 34;


        public const short visObjTypeGlobal = 36;


        /// <summary>
        /// The field categories run 0 to 6, and the field codes start again at 0 in each category.
        /// visFCodeCreateDate, visFCodeCreator, visFCodeWidth, visFCodeData1 and
        /// visFCodeBackgroundName are all 0, so a code means nothing without its category.
        /// </summary>
        public const short visFCatCustom = 0;


        public const short visFCatDateTime = 1;


        public const short visFCatDocument = 2;


        public const short visFCatGeometry = 3;


        public const short visFCatObject = 4;


        public const short visFCatPage = 5;


        public const short visFCatNotes = 6;


        public const short visFCodeCreateDate = 0;


        public const short visFCodeCreateTime = 1;


        public const short visFCodeCurrentDate = 2;


        public const short visFCodeCurrentTime = 3;


        public const short visFCodeEditDate = 4;


        public const short visFCodeEditTime = 5;


        public const short visFCodePrintDate = 6;


        public const short visFCodePrintTime = 7;


        public const short visFCodeCreator = 0;


        public const short visFCodeDescription = 1;


        public const short visFCodeDirectory = 2;


        public const short visFCodeFileName = 3;


        public const short visFCodeKeyWords = 4;


        public const short visFCodeSubject = 5;


        public const short visFCodeTitle = 6;


        public const short visFCodeWidth = 0;


        public const short visFCodeHeight = 1;


        public const short visFCodeAngle = 2;


        public const short visFCodeData1 = 0;


        public const short visFCodeData2 = 1;


        public const short visFCodeData3 = 2;


        public const short visFCodeObjectID = 3;


        public const short visFCodeMasterName = 4;


        public const short visFCodeObjectName = 5;


        public const short visFCodeObjectType = 6;


        public const short visFCodeBackgroundName = 0;


        public const short visFCodePageName = 1;


        public const short visFCodeNumberOfPages = 2;


        public const short visFCodePageNumber = 3;


        /// <summary>
        /// For the fixed-place number formats, NoUnits equals 2N + 2 and DefUnits is one more,
        /// where N is the number of decimal places. For example, 2 places give visFmt2PlNoUnits 6
        /// and visFmt2PlDefUnits 7. The general formats 0 and 1 come before them.
        /// </summary>
        public const short visFmtNumGenNoUnits = 0;


        public const short visFmtNumGenDefUnits = 1;


        public const short visFmt0PlNoUnits = 2;


        public const short visFmt0PlDefUnits = 3;


        public const short visFmt1PlNoUnits = 4;


        public const short visFmt1PlDefUnits = 5;


        public const short visFmt2PlNoUnits = 6;


        public const short visFmt2PlDefUnits = 7;


        public const short visFmt3PlNoUnits = 8;


        public const short visFmt3PlDefUnits = 9;


        public const short visFmtFeetAndInches = 10;


        public const short visFmtRadians = 11;


        public const short visFmtDegrees = 12;


        public const short visFmtFeetAndInches1Pl = 13;


        public const short visFmtFeetAndInches2Pl = 14;


        public const short visFmtFraction1PlNoUnits = 15;


        public const short visFmtFraction1PlDefUnits = 16;


        public const short visFmtFraction2PlNoUnits = 17;


        public const short visFmtFraction2PlDefUnits = 18;


        /// <summary>
        /// The date formats run 20 to 29, the time formats 30 to 36, the string-case formats 37 to
        /// 39 and the remaining date-time formats 40 to 52. visFmtTimeHMM24 and visFmtTimeHMMAMPM
        /// sit apart within the time block.
        /// </summary>
        public const short visFmtDateShort = 20;


        public const short visFmtDateLong = 21;


        public const short visFmtDateMDYY = 22;


        public const short visFmtDateMMDDYY = 23;


        public const short visFmtDateMmmDYYYY = 24;


        public const short visFmtDateMmmmDYYYY = 25;


        public const short visFmtDateDMYY = 26;


        public const short visFmtDateDDMMYY = 27;


        public const short visFmtDateDMMMYYYY = 28;


        public const short visFmtDateDMMMMYYYY = 29;


        public const short visFmtTimeGen = 30;


        public const short visFmtTimeHMM = 31;


        public const short visFmtTimeHHMM = 32;


        public const short visFmtTimeHMM24 = 33;


        public const short visFmtTimeHHMM24 = 34;


        public const short visFmtTimeHMMAMPM = 35;


        public const short visFmtTimeHHMMAMPM = 36;


        public const short visFmtStrNormal = 37;


        public const short visFmtStrLower = 38;


        public const short visFmtStrUpper = 39;


        public const short visFmtJDategggeXmXdXww = 40;


        public const short visFmtJDateyyyyXmXdXww = 41;


        public const short visFmtJDategggeXmXdX = 42;


        public const short visFmtJDateyyyyXmXdX = 43;


        public const short visFmtJDateyyyymd = 44;


        public const short visFmtJDateyymmdd = 45;


        public const short visFmtJDatehmmaxpx = 46;


        public const short visFmtJDateaxpxhmm = 47;


        public const short visFmtJDateaxpxhXmmX = 48;


        public const short visFmtJDatehXmmX = 49;


        public const short visFmtCDategggeXmmmmXdddd = 50;


        public const short visFmtCDateggeXmmmmXdddd = 51;


        public const short visFmtCDategeXmmmmXdddd = 52;


        /// <summary>
        /// These five are int, not short. Values such as 65571 and 131072 exceed short.MaxValue
        /// 32767, so declaring them short would not compile. Comparing them with a short widens the
        /// short to int.
        /// </summary>
        public const int visVersionUnsaved = 0;


        public const int visVersion10 = 65571;


        public const int visVersion20 = 131072;


        public const int visVersion30 = 196611;


        public const int visVersion40 = 262144;

        /// <summary>
        /// visLeft, visCenter and visRight run 1 to 3, one higher than visHorzLeft to visHorzRight,
        /// which run 0 to 2. The icon format values are 0 and 2.
        /// </summary>
        public const short visLeft = 1;

        public const short visCenter = 2;

        public const short visRight = 3;

        public const short visIconFormatVisio = 0;

        public const short visIconFormatBMP = 2;

        /// <summary>
        /// The size choices visNormal to visDouble run 1 to 4. visManual 0 and visAutomatic 1 are a
        /// separate pair, so a zeroed short reads as manual.
        /// </summary>
        public const short visNormal = 1;

        public const short visTall = 2;

        public const short visWide = 3;

        public const short visDouble = 4;

        public const short visAutomatic = 1;

        public const short visManual = 0;

        /// <summary>
        /// The "connected from" codes use -1 for an error, 0 for none, 1 to 12 for edges and
        /// endpoints, and 100 for a control point. A check for "any real part" is value &gt; 0,
        /// which covers both the 1 to 12 run and 100.
        /// </summary>
        public const short visConnectFromError = -1;

        public const short visFromNone = 0;

        public const short visLeftEdge = 1;

        public const short visCenterEdge = 2;

        public const short visRightEdge = 3;

        public const short visBottomEdge = 4;

        public const short visMiddleEdge = 5;

        public const short visTopEdge = 6;

        public const short visBeginX = 7;

        public const short visBeginY = 8;

        public const short visBegin = 9;

        public const short visEndX = 10;

        public const short visEndY = 11;

        public const short visEnd = 12;

        public const short visControlPoint = 100;

        /// <summary>
        /// The "connected to" codes use -1 for an error and 0 for none, then 1 and 2 for guides, 3
        /// for the whole shape and 100 for a connection point. visControlPoint and
        /// visConnectionPoint are both 100 but belong to opposite ends of a connection.
        /// </summary>
        public const short visConnectToError = -1;

        public const short visToNone = 0;

        public const short visGuideX = 1;

        public const short visGuideY = 2;

        public const short visConnectionPoint = 100;
        
        public const short visWholeShape = 3;
        
        /// <summary>
        /// visConnectError -1 repeats the error marker of the two groups above. visNone is 0, the
        /// same as visFromNone and visToNone.
        /// </summary>
        public const short visConnectError = -1;

        public const short visNone = 0;

        /// <summary>
        /// The UI object-set identifiers run contiguously from 1 to 21. Context sets and top-level
        /// sets are interleaved from 9 onward, so the numbering does not separate them.
        /// </summary>
        public const short visUIObjSetNoDocument = 1;

        public const short visUIObjSetDrawing = 2;

        public const short visUIObjSetStencil = 3;

        public const short visUIObjSetShapeSheet = 4;

        public const short visUIObjSetIcon = 5;

        public const short visUIObjSetInPlace = 6;

        public const short visUIObjSetPrintPreview = 7;

        public const short visUIObjSetText = 8;

        public const short visUIObjSetCntx_DrawObjSel = 9;

        public const short visUIObjSetCntx_DrawOleObjSel = 10;

        public const short visUIObjSetCntx_DrawNoObjSel = 11;

        public const short visUIObjSetCntx_InPlaceNoObj = 12;

        public const short visUIObjSetCntx_TextEdit = 13;

        public const short visUIObjSetCntx_StencilRO = 14;

        public const short visUIObjSetCntx_ShapeSheet = 15;

        public const short visUIObjSetCntx_Toolbar = 16;

        public const short visUIObjSetCntx_Icon = 17;

        public const short visUIObjSetBinderInPlace = 18;

        public const short visUIObjSetCntx_Debug = 19;

        public const short visUIObjSetCntx_StencilRW = 20;

        public const short visUIObjSetCntx_StencilDocked = 21;

        /// <summary>
        /// visCmdHierarchical 200 stands apart from the command ids, which start at visCmdFileNew
        /// 1001. The command ids are not contiguous, and some numbers such as 1008 and 1012 to 1015
        /// are not named here.
        /// </summary>
        public const short visCmdHierarchical = 200;

        public const short visCmdFileNew = 1001;

        public const short visCmdFileOpen = 1002;

        public const short visCmdFileClose = 1003;

        public const short visCmdFileSave = 1004;

        public const short visCmdFileSaveAs = 1005;

        public const short visCmdFileSaveWorkspace = 1006;

        public const short visCmdFileImport = 1007;

        public const short visCmdFileSummaryInfoDlg = 1009;

        public const short visCmdFilePrint = 1010;

        public const short visCmdFilePrinterSetup = 1011;

        public const short visCmdFileExit = 1016;

        public const short visCmdEditUndo = 1017;

        public const short visCmdEditRedo = 1018;

        public const short visCmdUFEditCut = 1020;

        public const short visCmdUFEditCopy = 1021;

        public const short visCmdUFEditPaste = 1022;

        public const short visCmdUFEditClear = 1023;


        public const short visCmdUFEditDuplicate = 1024;


        public const short visCmdUFEditSelectAll = 1025;


        public const short visCmdEditSelectSpecial = 1026;


        public const short visCmdEditPasteSpecial = 1027;


        public const short visCmdEditOpenObject = 1029;


        public const short visCmdEditLinks = 1030;


        public const short visCmdEditInsertObject = 1031;


        public const short visCmdEditInsertField = 1032;


        public const short visCmdViewFitInWindow = 1033;


        /// <summary>
        /// The zoom commands are split up: View75 to View200 are 1034 to 1037, but View50 is 1279
        /// and View400 is 1280. A range test on 1034 to 1037 therefore misses two zoom levels.
        /// </summary>
        public const short visCmdView75 = 1034;


        public const short visCmdView100 = 1035;


        public const short visCmdView150 = 1036;


        public const short visCmdView200 = 1037;


        public const short visCmdViewCustom = 1038;


        public const short visCmdViewRulers = 1039;


        public const short visCmdViewGrid = 1040;


        public const short visCmdViewGuides = 1041;


        public const short visCmdViewConnections = 1042;


        public const short visCmdEditFind = 1043;


        public const short visCmdViewStatusBar = 1044;


        public const short visCmdObjectBringForward = 1045;


        public const short visCmdObjectBringToFront = 1046;


        public const short visCmdObjectSendBackward = 1047;


        public const short visCmdObjectSendToBack = 1048;


        public const short visCmdObjectAlignObjects = 1049;


        public const short visCmdObjectConnectObjects = 1050;


        public const short visCmdObjectGroup = 1051;


        public const short visCmdObjectUngroup = 1052;


        public const short visCmdObjectAddToGroup = 1053;


        public const short visCmdObjectRemoveFromGroup = 1054;


        public const short visCmdObjectConvertToGroup = 1055;


        public const short visCmdObjectRotate90 = 1056;


        public const short visCmdObjectFlipVertical = 1057;


        public const short visCmdObjectFlipHorizontal = 1058;


        public const short visCmdObjectReverse = 1059;


        public const short visCmdObjectUnion = 1060;


        public const short visCmdObjectCombine = 1061;


        public const short visCmdObjectFragment = 1062;


        public const short visCmdFormatStyle = 1063;


        public const short visCmdFormatDefineStyles = 1064;


        public const short visCmdFormatLine = 1065;


        public const short visCmdFormatFill = 1066;


        public const short visCmdFormatText = 1067;


        public const short visCmdFormatParagraph = 1068;


        public const short visCmdFormatTabs = 1069;


        public const short visCmdFormatBlock = 1070;


        public const short visCmdFormatBehavior = 1071;


        public const short visCmdFormatProtection = 1072;


        public const short visCmdFormatSpecial = 1073;


        public const short visCmdOptionsEditDrawing = 1074;


        public const short visCmdOptionsEditBackground = 1075;


        public const short visCmdOptionsPageSetup = 1076;


        public const short visCmdOptionsGoToDrawing = 1077;


        public const short visCmdOptionsNewPage = 1078;


        public const short visCmdOptionsDeletePages = 1079;


        public const short visCmdOptionsReorderPages = 1080;


        public const short visCmdOptionsPreferences = 1081;


        public const short visCmdOptionsColorPaletteDlg = 1082;


        public const short visCmdOptionsProtectDocument = 1083;


        public const short visCmdOptionsSnapGlueSetup = 1084;


        public const short visCmdWindowNewWindow = 1085;


        public const short visCmdWindowCascadeAll = 1086;


        public const short visCmdWindowTileAll = 1087;


        public const short visCmdWindowShowShapeSheet = 1088;


        public const short visCmdWindowShowMasterObjects = 1089;


        public const short visCmdRunAddOnMenu = 1090;


        public const short visCmdWindowShowDrawPage = 1091;


        public const short visCmdHelpContents = 1092;


        public const short visCmdHelpQuickTour = 1099;


        public const short visCmdHelpAboutVisio = 1100;


        public const short visCmdStenEditIcon = 1101;


        public const short visCmdStenEditDrawing = 1102;


        public const short visCmdStenNameMaster = 1103;


        public const short visCmdStenNewMaster = 1104;


        public const short visCmdStenImageMaster = 1105;


        public const short visCmdStenCleanup = 1106;


        public const short visCmdSWShowValues = 1107;


        public const short visCmdSWShowFormulas = 1108;


        public const short visCmdSWShowSectionsDlg = 1109;


        public const short visCmdSWPasteNameDlg = 1110;


        public const short visCmdSWPasteFunctionDlg = 1111;


        public const short visCmdSWInsertRow = 1112;


        public const short visCmdSWInsertRowAfter = 1113;


        public const short visCmdSWChangeRowTypeDlg = 1114;


        public const short visCmdSWDeleteRow = 1115;


        public const short visCmdSWAddSectionDlg = 1116;


        public const short visCmdSWDeleteSection = 1117;


        public const short visCmdFormatDoubleClick = 1118;


        public const short visCmdDrawTextStyle = 1121;


        public const short visCmdDrawLineStyle = 1122;


        public const short visCmdDrawFillStyle = 1123;


        public const short visCmdDrawSnap = 1124;


        public const short visCmdDrawGlue = 1125;


        public const short visCmdDrawZoom = 1126;


        public const short visCmdTextStyle = 1128;


        public const short visCmdTextFont = 1129;


        public const short visCmdTextSize = 1130;


        public const short visCmdTextBold = 1131;


        public const short visCmdTextItalic = 1132;


        public const short visCmdTextSuperscript = 1134;


        public const short visCmdTextSubscript = 1135;


        public const short visCmdTextUline = 1136;


        public const short visCmdSWCancel = 1139;


        public const short visCmdSWAccept = 1140;


        public const short visCmdSWFormula = 1141;


        public const short visCmdIconLeftColor = 1143;


        public const short visCmdIconPencilTool = 1145;


        public const short visCmdRecalcObjectWH = 1146;


        public const short visCmdTurnToPrevPage = 1147;


        public const short visCmdTurnToNextPage = 1148;


        public const short visCmdEditReplace = 1179;


        /// <summary>
        /// The align commands run contiguously from 1196 to 1201, left, center, right, then top,
        /// middle, bottom. The distribute commands use only odd numbers, 1231 to 1237.
        /// </summary>
        public const short visCmdAlignObjectLeft = 1196;


        public const short visCmdAlignObjectCenter = 1197;


        public const short visCmdAlignObjectRight = 1198;


        public const short visCmdAlignObjectTop = 1199;


        public const short visCmdAlignObjectMiddle = 1200;


        public const short visCmdAlignObjectBottom = 1201;


        public const short visCmdCenterDrawing = 1202;


        public const short visCmdTextEditState = 1214;


        public const short visCmdZoomIn = 1216;


        public const short visCmdZoomOut = 1217;


        public const short visCmdDRPointerTool = 1219;


        public const short visCmdDRPencilTool = 1220;


        public const short visCmdDRLineTool = 1221;


        public const short visCmdDRQtrArcTool = 1222;


        public const short visCmdDRRectTool = 1223;


        public const short visCmdDROvalTool = 1224;


        public const short visCmdDRConnectorTool = 1225;


        public const short visCmdDRConnectionTool = 1226;


        public const short visCmdDRTextTool = 1227;


        public const short visCmdDRRotateTool = 1228;


        public const short visCmdObjectDistributeDlg = 1230;


        public const short visCmdDistributeHSpace = 1231;


        public const short visCmdDistributeCenter = 1233;


        public const short visCmdDistributeVSpace = 1235;


        public const short visCmdDistributeMiddle = 1237;


        public const short visCmdDlgLotusNotesFields = 1245;


        public const short visCmdToolsSpelling = 1270;


        public const short visCmdFormatPainter = 1271;


        public const short visCmdStenFloating = 1274;


        public const short visCmdView50 = 1279;


        public const short visCmdView400 = 1280;


        public const short visCmdSendAsMail = 1292;


        public const short visCmdShapeActions = 1309;


        public const short visCmdDRSplineTool = 1311;


        public const short visCmdFormatCustPropEdit = 1312;


        public const short visCmdRulerGridDlg = 1318;


        public const short visCmdFormatShadow = 1333;


        public const short visCmdFormatCorners = 1334;


        public const short visCmdToolsInventory = 1335;


        public const short visCmdPageSizeScale = 1339;


        public const short visCmdStenSwitchSides = 1342;


        public const short visCmdToolsArrayShapesAddOn = 1354;


        public const short visCmdSetLineWeight = 1355;


        public const short visCmdSetLinePattern = 1356;


        public const short visCmdSetLineEnds = 1357;


        public const short visCmdSetLineCornerStyle = 1358;


        public const short visCmdSetLineColor = 1359;


        public const short visCmdCloseWindow = 1361;


        public const short visCmdSetFillShadow = 1379;


        public const short visCmdSetFillColor = 1385;


        public const short visCmdHelpMode = 1386;


        public const short visCmdSetFillPattern = 1399;


        public const short visCmdSetCharColor = 1404;


        public const short visCmdSetCharSizeUp = 1405;


        public const short visCmdSetCharSizeDown = 1406;


        public const short visCmdTextHAlignLeft = 1407;


        public const short visCmdTextHAlignCenter = 1408;


        public const short visCmdTextHAlignRight = 1409;


        public const short visCmdTextHAlignJustify = 1412;


        public const short visCmdTextVAlignTop = 1413;


        public const short visCmdTextVAlignMiddle = 1414;


        public const short visCmdTextVAlignBottom = 1422;


        public const short visCmdStampTool = 1424;


        public const short visCmdObjectInfoDlg = 1425;


        public const short visCmdObjectHelp = 1428;


        public const short visCmdFileOpenStencil = 1442;


        public const short visCmdPrintPage = 1443;


        public const short visCmdSWShapeActionDlg = 1444;


        public const short visCmdLayerDlg = 1446;


        public const short visCmdLayerSetupDlg = 1448;


        public const short visCmdCropTool = 1449;


        public const short visCmdTextBlockTool = 1451;


        public const short visCmdStenClose = 1452;


        public const short visCmdIntersect = 1453;


        public const short visCmdSubtract = 1454;


        public const short visCmdStenActivate = 1458;


        public const short visCmdStenIconAndName = 1480;


        public const short visCmdStenIconOnly = 1481;


        public const short visCmdStenNameOnly = 1482;


        public const short visCmdStenAutoArrange = 1483;


        public const short visCmdPrintPreview = 1490;


        public const short visCmdOpenInVisio = 1491;


        public const short visCmdRotate90Clockwise = 1494;


        public const short visCmdZoomLast = 1495;


        public const short visCmdZoomPageWidth = 1496;


        public const short visCmdToolbarsDlg = 1500;


        public const short visCmdToolbarMSOffice = 1504;


        public const short visCmdToolbarLotus = 1505;


        public const short visCmdViewPageBreaks = 1509;


        public const short visCmdZoomSingleTile = 1512;


        public const short visCmdPreviousTile = 1513;


        public const short visCmdNextTile = 1514;


        public const short visCmdFirstTile = 1515;


        public const short visCmdLastTile = 1516;


        public const short visCmdInsertAutoCADAddOn = 1521;


        public const short visCmdJoin = 1533;


        public const short visCmdTrim = 1534;


        public const short visCmdDlgCustomFit = 1536;


        public const short visCmdFitCurve = 1538;


        public const short visCmdIconBucketTool = 1543;


        public const short visCmdIconLassoTool = 1544;


        public const short visCmdIconSelectNet = 1545;


        public const short visCmdToolsLayoutShapesDlg = 1574;


        public const short visCmdToolsRunVBE = 1576;


        public const short visCmdToolsMacroDlg = 1577;


        public const short visCmdFileNewBlankDrawing = 1579;


        public const short visCmdFileNewBlankStencil = 1582;


        public const short visCmdProgRefHelp = 1584;


        public const short visCmdInsertHyperLink = 1585;


        public const short visCmdHelpTemplates = 1586;


        public const short visCmdEmailRouting = 1588;


        public const short visCmdSendToExchange = 1589;


        public const short visCmdINETUserSearchPage = 1595;


        public const short visCmdINETVisioHomePage = 1596;


        public const short visCmdINETGoForward = 1598;


        public const short visCmdINETGoBack = 1599;


        /// <summary>
        /// The control-type values are bits, and the STATE variants add bit 1 to their base:
        /// STATE_BUTTON 3 = 1 | 2, STATE_HIERBUTTON 5 = 1 | 4 and STATE_DROPBUTTON 9 = 1 | 8.
        /// LISTBOXDRAW 513 is likewise LISTBOX 512 | 1, so bit 1 alone doesn't mean a state button.
        /// </summary>
        public const short visCtrlTypeEND = 0;


        public const short visCtrlTypeSTATE = 1;


        public const short visCtrlTypeBUTTON = 2;


        public const short visCtrlTypeSTATE_BUTTON = 3;


        public const short visCtrlTypeHIERBUTTON = 4;


        public const short visCtrlTypeSTATE_HIERBUTTON = 5;


        public const short visCtrlTypeDROPBUTTON = 8;


        public const short visCtrlTypeSTATE_DROPBUTTON = 9;


        public const short visCtrlTypeSPINBUTTON = 16;


        public const short visCtrlTypePUSHBUTTON = 32;


        public const short visCtrlTypeEDITBOX = 64;


        public const short visCtrlTypeCOMBOBOX = 128;


        public const short visCtrlTypeCOMBODRAW = 256;


        public const short visCtrlTypeLISTBOX = 512;


        public const short visCtrlTypeLISTBOXDRAW = 513;


        public const short visCtrlTypeCOLORBOX = 1024;


        public const short visCtrlTypeLABEL = 2048;


        public const short visCtrlTypeMESSAGE = 4096;


        public const short visCtrlTypeSPACER = 16384;


        /// <summary>
        /// The spacing options are bits 1 to 8 with NONE at 0. A variable gap and a fixed gap can
        /// be combined, as in VARIABLE_BEFORE | FIXED_AFTER = 9.
        /// </summary>
        public const short visCtrlSpacingNONE = 0;


        public const short visCtrlSpacingVARIABLE_BEFORE = 1;


        public const short visCtrlSpacingVARIABLE_AFTER = 2;


        public const short visCtrlSpacingFIXED_BEFORE = 4;


        public const short visCtrlSpacingFIXED_AFTER = 8;


        /// <summary>
        /// The BOX variants are BOX 128 ORed with the plain alignment bit: LEFTBOX 129 = 128 | 1,
        /// CENTERBOX 130 = 128 | 2 and RIGHTBOX 132 = 128 | 4.
        /// </summary>
        public const short visCtrlAlignmentLEFT = 1;


        public const short visCtrlAlignmentCENTER = 2;


        public const short visCtrlAlignmentRIGHT = 4;


        public const short visCtrlAlignmentBOX = 128;


        public const short visCtrlAlignmentLEFTBOX = 129;


        public const short visCtrlAlignmentCENTERBOX = 130;


        public const short visCtrlAlignmentRIGHTBOX = 132;


        /// <summary>
        /// Control ids 1 to 108 mostly carry the same number as the visIconIX index with a matching
        /// name. visCtrlIDNEW is 8383, while visIconIXNEW is 0, so mapping a control id to an icon
        /// index by equal value fails for that one entry.
        /// </summary>
        public const short visCtrlIDNEW = 8383;


        public const short visCtrlIDOPEN = 1;


        public const short visCtrlIDOPENSTEN = 2;


        public const short visCtrlIDSAVE = 3;


        public const short visCtrlIDPRINT = 4;


        public const short visCtrlIDPREVIEW = 5;


        public const short visCtrlIDCUT = 6;


        public const short visCtrlIDCOPY = 7;


        public const short visCtrlIDPASTE = 8;


        public const short visCtrlIDCLEAR = 9;


        public const short visCtrlIDUNDO = 10;


        public const short visCtrlIDREDO = 11;


        public const short visCtrlIDREPEAT = 12;


        public const short visCtrlIDPREVIOUSPAGE = 13;


        public const short visCtrlIDNEXTPAGE = 14;


        public const short visCtrlIDZOOMOUT = 15;


        public const short visCtrlIDZOOMIN = 16;


        public const short visCtrlIDZOOM100 = 17;


        public const short visCtrlIDFLIPHORZ = 18;


        public const short visCtrlIDFLIPVERT = 19;


        public const short visCtrlIDPOINTERTOOL = 20;


        public const short visCtrlIDPENCILTOOL = 21;


        public const short visCtrlIDLINETOOL = 22;


        public const short visCtrlIDQTRARCTOOL = 23;


        public const short visCtrlIDRECTTOOL = 24;


        public const short visCtrlIDOVALTOOL = 25;


        public const short visCtrlIDSTAMPTOOL = 26;


        public const short visCtrlIDTEXTTOOL = 27;


        public const short visCtrlIDROTATETOOL = 28;


        public const short visCtrlIDCROPTOOL = 29;


        public const short visCtrlIDCONNECTIONPTTOOL = 30;


        public const short visCtrlIDSNAP = 31;


        public const short visCtrlIDGLUE = 32;


        public const short visCtrlIDRULER = 33;


        public const short visCtrlIDGRID = 34;


        public const short visCtrlIDGUIDE = 35;


        public const short visCtrlIDCONNECT = 36;


        public const short visCtrlIDROTATECLOCKWISE = 37;


        public const short visCtrlIDROTATECOUNTER = 38;


        public const short visCtrlIDNEWWINDOW = 39;


        public const short visCtrlIDCORNERSTYLE = 40;


        public const short visCtrlIDLINEEND = 41;


        public const short visCtrlIDSHADOWSTYLE = 42;


        public const short visCtrlIDFILLCOLOR = 43;


        public const short visCtrlIDLINECOLOR = 44;


        public const short visCtrlIDLINEWEIGHT = 45;


        public const short visCtrlIDLINEPATTERN = 46;


        public const short visCtrlIDFILLPATTERN = 47;


        public const short visCtrlIDPOINTSIZEDOWN = 48;


        public const short visCtrlIDPOINTSIZEUP = 49;


        public const short visCtrlIDBOLD = 50;


        public const short visCtrlIDITALIC = 51;


        public const short visCtrlIDULINE = 52;


        public const short visCtrlIDSUPERSCRIPT = 53;


        public const short visCtrlIDSUBSCRIPT = 54;


        public const short visCtrlIDTEXTCOLOR = 55;


        public const short visCtrlIDTEXTLEFT = 56;


        public const short visCtrlIDTEXTCENTER = 57;


        public const short visCtrlIDTEXTRIGHT = 58;


        public const short visCtrlIDTEXTJUSTIFY = 59;


        public const short visCtrlIDTEXTTOP = 60;


        public const short visCtrlIDTEXTMIDDLE = 61;


        public const short visCtrlIDTEXTBOTTOM = 62;


        public const short visCtrlIDALIGN = 63;


        public const short visCtrlIDALIGNLEFT = 64;


        public const short visCtrlIDALIGNCENTER = 65;


        public const short visCtrlIDALIGNRIGHT = 66;


        public const short visCtrlIDALIGNTOP = 67;


        public const short visCtrlIDALIGNMIDDLE = 68;


        public const short visCtrlIDALIGNBOTTOM = 69;


        public const short visCtrlIDDISTRIBUTE = 70;


        public const short visCtrlIDDHORZ_EQSPACE = 71;


        public const short visCtrlIDDHORZ_CENTER = 72;


        public const short visCtrlIDDVERT_EQSPACE = 73;


        public const short visCtrlIDDVERT_MIDDLE = 74;


        public const short visCtrlIDCONNECTSHAPES = 75;


        public const short visCtrlIDFIRSTPAGE = 76;


        public const short visCtrlIDLASTPAGE = 77;


        public const short visCtrlIDPAGEBREAKS = 78;


        public const short visCtrlIDICONNAME = 80;


        public const short visCtrlIDICONONLY = 81;


        public const short visCtrlIDNAMEONLY = 82;


        public const short visCtrlIDARRANGEICONS = 83;


        public const short visCtrlIDCANCELFORMULA = 84;


        public const short visCtrlIDACCEPTFORMULA = 85;


        public const short visCtrlIDICONPENCIL = 86;


        public const short visCtrlIDICONBUCKET = 87;


        public const short visCtrlIDICONLASSO = 88;


        public const short visCtrlIDICONSELNET = 89;


        public const short visCtrlIDBRINGFRONT = 90;


        public const short visCtrlIDSENDBACK = 91;


        public const short visCtrlIDGROUP = 92;


        public const short visCtrlIDUNGROUP = 93;


        public const short visCtrlIDCASCADE = 94;


        public const short visCtrlIDTILE = 95;


        public const short visCtrlIDCONNECTORTOOL = 96;


        public const short visCtrlIDTEXTBLOCKTOOL = 97;


        public const short visCtrlIDWHOLEPAGE = 98;


        public const short visCtrlIDSINGLETILE = 99;


        /// <summary>
        /// For each style, zoom, font and point-size item, the list id is the combo id plus 20 and
        /// the label id is the combo id plus 200. For example, ZOOMCOMBO 204, ZOOMLIST 224 and
        /// ZOOMLABEL 404.
        /// </summary>
        public const short visCtrlIDFORMULA = 110;


        public const short visCtrlIDSPACER = 111;


        public const short visCtrlIDALLSTYLESCOMBO = 200;


        public const short visCtrlIDTEXTSTYLECOMBO = 201;


        public const short visCtrlIDLINESTYLECOMBO = 202;


        public const short visCtrlIDFILLSTYLECOMBO = 203;


        public const short visCtrlIDZOOMCOMBO = 204;


        public const short visCtrlIDFONTCOMBO = 205;


        public const short visCtrlIDPOINTSIZECOMBO = 206;


        public const short visCtrlIDALLSTYLESLIST = 220;


        public const short visCtrlIDTEXTSTYLELIST = 221;


        public const short visCtrlIDLINESTYLELIST = 222;


        public const short visCtrlIDFILLSTYLELIST = 223;


        public const short visCtrlIDZOOMLIST = 224;


        public const short visCtrlIDFONTLIST = 225;


        public const short visCtrlIDPOINTSIZELIST = 226;


        public const short visCtrlIDTOOLBARSLIST = 227;


        public const short visCtrlIDCLOSE = 240;


        public const short visCtrlIDLEFTCOLORBOX = 300;


        public const short visCtrlIDRIGHTCOLORBOX = 301;


        /// <summary>
        /// COLORn equals 301 + n for n from 1 to 16, so COLOR1 is 302 and COLOR16 is 317.
        /// TRANSPARENT 318 follows straight after.
        /// </summary>
        public const short visCtrlIDCOLOR1 = 302;


        public const short visCtrlIDCOLOR2 = 303;


        public const short visCtrlIDCOLOR3 = 304;


        public const short visCtrlIDCOLOR4 = 305;


        public const short visCtrlIDCOLOR5 = 306;


        public const short visCtrlIDCOLOR6 = 307;


        public const short visCtrlIDCOLOR7 = 308;


        public const short visCtrlIDCOLOR8 = 309;


        public const short visCtrlIDCOLOR9 = 310;


        public const short visCtrlIDCOLOR10 = 311;


        public const short visCtrlIDCOLOR11 = 312;


        public const short visCtrlIDCOLOR12 = 313;


        public const short visCtrlIDCOLOR13 = 314;


        public const short visCtrlIDCOLOR14 = 315;


        public const short visCtrlIDCOLOR15 = 316;


        public const short visCtrlIDCOLOR16 = 317;


        public const short visCtrlIDTRANSPARENT = 318;


        public const short visCtrlIDALLSTYLESLABEL = 400;


        public const short visCtrlIDTEXTSTYLELABEL = 401;


        public const short visCtrlIDLINESTYLELABEL = 402;


        public const short visCtrlIDFILLSTYLELABEL = 403;


        public const short visCtrlIDZOOMLABEL = 404;


        public const short visCtrlIDFONTLABEL = 405;


        public const short visCtrlIDPOINTSIZELABEL = 406;


        public const short visCtrlIDLEFTCOLORLABEL = 407;


        public const short visCtrlIDRIGHTCOLORLABEL = 408;


        public const short visCtrlIDSTATUSLABEL = 409;


        public const short visCtrlIDPREVIEWLABEL = 410;


        public const short visCtrlIDSTATUSREADOUT = 500;


        /// <summary>
        /// STATUSMSG_n equals 500 + n for n from 1 to 9. visCtrlIDSPLINETOOL 79 is declared after
        /// these but fills the gap between PAGEBREAKS 78 and ICONNAME 80 in value.
        /// </summary>
        public const short visCtrlIDSTATUSMSG_1 = 501;


        public const short visCtrlIDSTATUSMSG_2 = 502;


        public const short visCtrlIDSTATUSMSG_3 = 503;


        public const short visCtrlIDSTATUSMSG_4 = 504;


        public const short visCtrlIDSTATUSMSG_5 = 505;


        public const short visCtrlIDSTATUSMSG_6 = 506;


        public const short visCtrlIDSTATUSMSG_7 = 507;


        public const short visCtrlIDSTATUSMSG_8 = 508;


        public const short visCtrlIDSTATUSMSG_9 = 509;


        public const short visCtrlIDSPLINETOOL = 79;


        public const short visCtrlIDSPELLING = 100;


        public const short visCtrlIDFORMATPAINTER = 101;


        public const short visCtrlIDHELPMODE = 102;


        public const short visCtrlIDLAYERPROPERTIES = 103;


        public const short visCtrlIDLAYOUTSHAPES = 104;


        public const short visCtrlIDINSERTHYPERLINK = 105;


        public const short visCtrlIDSEARCHTHEWEB = 106;


        public const short visCtrlIDGOBACK = 107;


        public const short visCtrlIDGOFORWARD = 108;


        /// <summary>
        /// The icon indexes run without gaps from 0 to 108, 109 values in all, so an index can be
        /// checked against the range visIconIXNEW to visIconIXGOFORWARD.
        /// </summary>
        public const short visIconIXNEW = 0;


        public const short visIconIXOPEN = 1;


        public const short visIconIXOPENSTENCIL = 2;


        public const short visIconIXSAVE = 3;


        public const short visIconIXPRINT = 4;


        public const short visIconIXPRINTPREVIEW = 5;


        public const short visIconIXCUT = 6;


        public const short visIconIXCOPY = 7;


        public const short visIconIXPASTE = 8;


        public const short visIconIXCLEAR = 9;


        public const short visIconIXUNDO = 10;


        public const short visIconIXREDO = 11;


        public const short visIconIXREPEAT = 12;


        public const short visIconIXPREVIOUSPAGE = 13;


        public const short visIconIXNEXTPAGE = 14;


        public const short visIconIXZOOMOUT = 15;


        public const short visIconIXZOOMIN = 16;


        public const short visIconIXZOOM100 = 17;


        public const short visIconIXFLIPHORIZONTAL = 18;


        public const short visIconIXFLIPVERTICAL = 19;


        public const short visIconIXPOINTERTOOL = 20;


        public const short visIconIXPENCILTOOL = 21;


        public const short visIconIXLINETOOL = 22;


        public const short visIconIXQTRARCTOOL = 23;


        public const short visIconIXRECTANGLETOOL = 24;


        public const short visIconIXOVALTOOL = 25;


        public const short visIconIXSTAMPTOOL = 26;


        public const short visIconIXTEXTOOL = 27;


        public const short visIconIXROTATETOOL = 28;


        public const short visIconIXCROP = 29;


        public const short visIconIXCONNECTIONPTTOOL = 30;


        public const short visIconIXSNAP = 31;


        public const short visIconIXGLUE = 32;


        public const short visIconIXRULER = 33;


        public const short visIconIXGRID = 34;


        public const short visIconIXGUIDE = 35;


        public const short visIconIXCONNECTIONPOINTS = 36;


        public const short visIconIXROTATECLOCKWISE = 37;


        public const short visIconIXROTATECOUNTERCLOCKWISE = 38;


        public const short visIconIXNEWWINDOW = 39;


        public const short visIconIXCORNERSTYLE = 40;


        public const short visIconIXLINEEND = 41;


        public const short visIconIXSHADOWSTYLE = 42;


        public const short visIconIXFILLCOLOR = 43;


        public const short visIconIXLINECOLOR = 44;


        public const short visIconIXLINEWEIGHT = 45;


        public const short visIconIXLINEPATTERN = 46;


        public const short visIconIXFILLPATTERN = 47;


        public const short visIconIXPOINTSIZEDOWN = 48;


        public const short visIconIXPOINTSIZEUP = 49;


        public const short visIconIXBOLD = 50;


        public const short visIconIXITALIC = 51;


        public const short visIconIXUNDERLINE = 52;


        public const short visIconIXSUPERSCRIPT = 53;


        public const short visIconIXSUBSCRIPT = 54;


        public const short visIconIXTEXTCOLOR = 55;


        public const short visIconIXTEXTALIGNLEFT = 56;


        public const short visIconIXTEXTALIGNCENTER = 57;


        public const short visIconIXTEXTALIGNRIGHT = 58;


        public const short visIconIXTEXTALIGNJUSTIFY = 59;


        public const short visIconIXTEXTALIGNTOP = 60;


        public const short visIconIXTEXTALIGNMIDDLE = 61;


        public const short visIconIXTEXTALIGNBOTTOM = 62;


        public const short visIconIXALIGN = 63;


        public const short visIconIXALIGNLEFT = 64;


        public const short visIconIXALIGNCENTER = 65;


        public const short visIconIXALIGNRIGHT = 66;


        public const short visIconIXALIGNTOP = 67;


        public const short visIconIXALIGNMIDDLE = 68;


        public const short visIconIXALIGNBOTTOM = 69;


        public const short visIconIXDISTRIBUTE = 70;


        public const short visIconIXDHORZ_EQSPACE = 71;


        public const short visIconIXDHORZ_CENTER = 72;


        public const short visIconIXDVERT_EQSPACE = 73;


        public const short visIconIXDVERT_MIDDLE = 74;


        public const short visIconIXCONNECTSHAPES = 75;


        public const short visIconIXFIRSTPAGE = 76;


        public const short visIconIXLASTPAGE = 77;


        public const short visIconIXPAGEBREAKS = 78;


        public const short visIconIXSPLINETOOL = 79;


        public const short visIconIXICONNAME = 80;


        public const short visIconIXICONONLY = 81;


        public const short visIconIXNAMEONLY = 82;


        public const short visIconIXARRANGE = 83;


        public const short visIconIXCANCEL = 84;


        public const short visIconIXACCEPT = 85;


        public const short visIconIXICONPENCIL = 86;


        public const short visIconIXICONBUCKET = 87;


        public const short visIconIXICONLASSO = 88;


        public const short visIconIXICONSELNET = 89;


        public const short visIconIXBRINGFRONT = 90;


        public const short visIconIXSENDBACK = 91;


        public const short visIconIXGROUP = 92;


        public const short visIconIXUNGROUP = 93;


        public const short visIconIXCASCADE = 94;


        public const short visIconIXTILE = 95;


        public const short visIconIXCONNECTORTOOL = 96;


        public const short visIconIXTEXTBLOCKTOOL = 97;


        public const short visIconIXWHOLEPAGE = 98;


        public const short visIconIXSINGLETILE = 99;


        public const short visIconIXSPELLING = 100;


        public const short visIconIXFORMATPAINTER = 101;


        public const short visIconIXHELPMODE = 102;


        public const short visIconIXLAYERPROPERTIES = 103;


        public const short visIconIXLAYOUTSHAPES = 104;


        public const short visIconIXINSERTHYPERLINK = 105;


        public const short visIconIXSEARCHTHEWEB = 106;


        public const short visIconIXGOBACK = 107;


        public const short visIconIXGOFORWARD = 108;


        /// <summary>
        /// visStrIDBASESTRINGID and visStrIDALLSTYLES are both 2000. For 2000 to 2010, the string
        /// id is the matching label control id plus 1600; for example, visStrIDZOOM 2004 =
        /// visCtrlIDZOOMLABEL 404 + 1600.
        /// </summary>
        public const short visStrIDBASESTRINGID = 2000;


        public const short visStrIDALLSTYLES = 2000;


        public const short visStrIDTEXTSTYLE = 2001;


        public const short visStrIDLINESTYLE = 2002;


        public const short visStrIDFILLSTYLE = 2003;


        public const short visStrIDZOOM = 2004;


        public const short visStrIDFONT = 2005;


        public const short visStrIDPOINTSIZE = 2006;


        public const short visStrIDLEFTCOLOR = 2007;


        public const short visStrIDRIGHTCOLOR = 2008;


        public const short visStrIDSTATUS = 2009;


        public const short visStrIDPRINTPREVIEW = 2010;


        public const short visStrIDTEXTEDIT = 2011;


        public const short visStrIDCLOSE = 2050;


        public const short visStrIDNONE = 2300;


        public const short visStrIDCHANGE = 2301;


        public const short visStrIDSPACE = 2302;


        public const short visStrIDREADY = 2320;


        public const short visStrIDWAIT = 2321;


        public const short visStrIDDRAG = 2322;


        public const short visStrIDDRAW = 2323;


        public const short visStrIDEDIT = 2324;


        public const short visStrIDMOVE = 2325;


        public const short visStrIDSIZE = 2326;


        public const short visStrIDROTATE = 2327;


        public const short visStrIDCROP = 2328;


        public const short visStrIDSCROLL = 2329;


        public const short visStrIDADD = 2330;


        public const short visStrIDEXTEND = 2331;


        public const short visStrIDCOPY = 2332;


        /// <summary>
        /// These four match the numeric values of the DialogResult and MsgBoxResult members OK 1,
        /// Cancel 2, Yes 6 and No 7. So a result cast to short can be compared with them directly.
        /// </summary>
        public const short IDOK = 1; /*OK button pressed */
        public const short IDCANCEL = 2; /*Cancel button pressed */
        public const short IDYES = 6; /*Yes button pressed */
        public const short IDNO = 7; /*No button pressed */


        /// <summary>
        /// These are the window and message-box titles. The export and import error titles are
        /// separate strings, so export and import messages can be told apart by their caption.
        /// </summary>
        public const string Exp_Title = "Convert to NIF";
        public const string Imp_Title = "Import NIF";
        public const string Err_Title_Create = "Error Creating NIF";
        public const string Exp_Err_Title = "Error While Converting to NIF File";
        public const string Imp_Err_Title = "Error While Converting from NIF File";

        public const string WARNING_TITLE = "Warning";


        /// <summary>
        /// Err_DETAILS ends with a colon and a space, so appending the error text gives, for
        /// example, "Details: " followed by the message. Err_Shape has no trailing space or
        /// punctuation, so any appended text needs its own separator.
        /// </summary>
        public const string Err_OCCURRED = "An error has occurred during conversion.";
        public const string Err_DETAILS = "Details: ";
        public const string Err_DataBase = "Could not create NIF database.";
        public const string Err_Shape = "Failed to export shape";
        public const string Err_Import_Device = "Error while Importing a Device";
        public const string Err_CommndLine_1 = "First Command argument is not correct";
        public const string Err_CommndLine_2 = "Second Command argument is not correct";
        public const string Err_No_Document = "There is no open document.";
        public const string Err_No_Visio = "Visio is not running.";
        public const string Err_Wrong_File = "Incorrect path or file name.";
        public const string Err_File_Not_Found = "File not found.";
        public const string Err_File_Try_Again = "Please specify the location of the NIF file to be imported.";
        public const string Err_No_File_Given = "You must to specify the location of the NIF file to be imported.";
        public const string Err_Bad_File = "The NIF file is corrupted, and can not be opened.";

        //for debuggin display
        public const string FLAG_MAIN = "Main- ";
        /// <summary>
        /// Like FLAG_MAIN above, each debug prefix ends with a hyphen and a space. ITERATE_SHAPE +
        /// "3" reads "Iterate Shapes- 3" with no extra formatting.
        /// </summary>
        public const string ITERATE_SHAPE = "Iterate Shapes- ";
        public const string GET_SHAPE = "Get Shape- ";
        public const string PROCESS_TEXT = "Process Text- ";
        public const string CREATE_LINK = "Create Links- ";
        public const string CREATE_MASTERS = "Create Masters- ";
        public const string FORM_1 = "Form 1- ";

        //Strings for Export

        public const string Convert_End = "Conversion completed.";
        /// <summary>
        /// These are the completion and prompt messages shown to the user. Convert_End and
        /// Import_End are full sentences that need nothing appended.
        /// </summary>
        public const string Import_End = "Import from NIF completed.";
        public const string msg_Run_Visio = "Please run Visio and then call the Export feature.";
        public const string msg_SAVE_AND_RUN_AGAIN = "Save the document as a Visio file, and then try again.";
        public const string msg_Process_Group = "Processing Group information...";
        /// <summary>
        /// msg_Process_Shape and MSG_PROCESSING_MASTERS end with a space so that a shape or master
        /// name can be appended directly. msg_Locate_masters and msg_Ungroup end without one, so
        /// text appended to them would run on.
        /// </summary>
        public const string msg_Process_Shape = "Processing shape ";
        public const string MSG_PROCESSING_MASTERS = "Processing master ";
        public const string msg_Locate_masters = "Locating Masters";
        public const string msg_Ungroup = "Ungrouping";
        /// <summary>
        /// The last constant, a complete sentence with its own full stop, shown when no window
        /// holding a document is active.
        /// </summary>
        public const string msg_No_Active_Window = "Select the window containing the document you want to export, and then try again.";
    }

}
