// Part of the engine stand-in (stubs/MiviTro): enumerations of the object model.
using System;

namespace MiviTro.Professional.Constants
{
    /// <summary>Values of vdDocument.PointStyleMode.</summary>
    public static class PointStyle { public const int Show_DocumentSizePixel = 64; }

    /// <summary>Line weights in hundredths of a millimetre; negative values refer to the layer, the block or the default.</summary>
    public enum VdConstLineWeight { LW_DEFAULT = -3, LW_BYBLOCK = -2, LW_BYLAYER = -1 }

    public enum VdConstFill
    {
        vdFillModeNone = 0,
        vdFillModeSolid = 1,
        vdFillModeHatchUserDefined = 2,
        vdFillModeBlockFill = 3,
        vdFillModeRasterFill = 4,
        VdFillModeHatchBlock = vdFillModeBlockFill,
        VdFillModeHatchImage = vdFillModeRasterFill,
        VdFillModeNone = vdFillModeNone, VdFillModeNull = vdFillModeNone, VdFillModeSolid = vdFillModeSolid, VdFillModePattern = vdFillModeHatchUserDefined, VdFillModeImage = vdFillModeRasterFill,
        VdFillModeHatchBDiagonal = 5, VdFillModeHatchFDiagonal = 6, VdFillModeHatchHorizontal = 7, VdFillModeHatchVertical = 8, VdFillModeHatchCross = 9, VdFillModeHatchDiagCross = 10,
        VdFillModeSingleHatch = 11, VdFillModeDoubleHatch = 12, VdFillModeFromLibPattern = 13, VdFillModeGradient = 14, VdFillModeGeneralGradient = 15,
        VdFillModeSolidPen = 16, VdFillModeSolidCurrent = 17, VdFillModeSolidBrush = 18,
    }

    /// <summary>Types of extended property values (the DXF group codes of the values).</summary>
    public enum VdConstXPropType
    {
        PropString = 1000,
        vdConstXPropString = PropString,
        PropByteArray = 1004,
        vdConstXPropOpaque = PropByteArray,
        TypeHandle = 1005,
        vdConstXPropBinary = TypeHandle,
        vdConstXPropWPoint = 1010,
        vdConstXPropUVector = 1011,
        vdConstXPropVVector = 1012,
        vdConstXPropSVector = 1013,
        vdConstXPropCoordinate = 1040,
        vdConstXPropDistance = 1041,
        vdConstXPropDirection = 1042,
        vdConstXPropInt32 = 1070,
        vdConstXPropAInt32 = 1071,
        vdxpNone = 0, vdxpString = PropString, vdxpByteArray = PropByteArray, vdxpHandle = TypeHandle, vdxpPoint = vdConstXPropWPoint,
        vdxpPointX = vdConstXPropUVector, vdxpPointY = vdConstXPropVVector, vdxpPointZ = vdConstXPropSVector, vdxpDouble = vdConstXPropCoordinate,
        vdxpX = vdConstXPropDistance, vdxpY = vdConstXPropDirection, vdxpInt16 = vdConstXPropInt32, vdxpInt64 = vdConstXPropAInt32,
    }

    /// <summary>View modes of the old file format.</summary>
    public enum ViewModeValuesEnum
    {
        WIREFRAMEMODE = 2,
        HIDELINEMODE = 8,
        FLATSHADEDMODE = 16,
        GOURAUDSHADEDMODE = 32,
        FLATSHADEDWITHWIREFRAMEMODE = 40,
        TEXTURESHADEDMODE = 64,
    }

    /// <summary>
    /// Horizontal justification of texts, numbered as the DXF codes: left 0, center 1, right 2,
    /// aligned 3, middle 4, fit 5. The Hori* names are those of one DXF writer, numbered by the
    /// codes it writes for them; 6 is a justification the stand-in never sets.
    /// </summary>
    public enum VdConstHorJust
    {
        VdTextHorLeft = 0, VdTextHorCenter = 1, VdTextHorRight = 2, VdTextHorAligned = 3, VdTextHorMiddle = 4, VdTextHorFit = 5,
        vdTextHorLeft = 0, vdTextHorCenter = 1, vdTextHorRight = 2, vdTextHorAligned = 3, vdTextHorMiddle = 4, vdTextHorFit = 5,
        Left = 0, Center = 1, Right = 2, VdTextHCenter = 1, hjLeft = 0, hjCenter = 1, hjRight = 2, hjAligned = 3, hjMiddle = 4, hjFit = 5,
        VdLeftJust = 0, VdCenterJust = 1, VdRightJust = 2, VdAlignedJust = 3, VdMiddleJust = 4, VdFitJust = 5, VdHomogenousJust = 6,
        HoriLeft = 0, HoriMid = 1, HoriRight = 2, HoriCenter = 3, HoriFit = 4, HoriAligned = 5, HoriFix = 6,
        VdTextLeft = 0, VdhjCenter = 1,
    }
    /// <summary>Vertical justification of texts, numbered as the DXF codes: baseline 0, bottom 1, middle 2, top 3 (ver* as VdConstHorJust's Hori*).</summary>
    public enum VdConstVerJust
    {
        VdTextVerBaseLine = 0, VdTextVerBottom = 1, VdTextVerCen = 2, VdTextVerTop = 3, vdTextVerBase = 0, vdTextVerBottom = 1, vdTextVerMiddle = 2, vdTextVerTop = 3,
        VdTextVBottom = 1, Base = 0, Bottom = 1, Center = 2, Middle = 2, Top = 3, VdBaseJust = 0, VdBottomJust = 1, VdMiddleJust = 2, VdTopJust = 3,
        verBaseline = 0, verTop = 1, verMiddle = 2, verBottom = 3,
        VdTextBaseline = 0, VdvjBaseLine = 0, VdvjMiddle = 2,
    }
    [Flags]
    public enum VdConstPlineFlag { PlFlagCLOSE = 1, PlineClose = PlFlagCLOSE, PlineClosed = PlFlagCLOSE, VdConstPlineClosed = PlFlagCLOSE }
    public enum VdConstSplineFlag { NoSpline = 0, VdSplineNull = 0, vdSplineNone = 0, splineNone = 0, SFlagFITTING = 1, SFlagCONTROLPOINTS = 2, VdSplineCubic = 2, VdSplineQuadratic = 3, SFlagCUBIC = 4, VdSplineBezier = 4 }
    public enum VdConstTextstyleFlag { tfFlagStandard = 0 }
    public enum VdConstSpaceMode { vdPaperSpace = 1, PaperSpace = vdPaperSpace }
    /// <summary>Which grips of a block insert show: its insertion point only, or those of its figures too.</summary>
    public enum VdConstGripBlock { InsertionPoint = 0, AllFigures = 1 }
    public enum VdConstImg { Default = 0, ImageShow = 1, ClippingEnabled = 4, TransparencyOn = 8 }
    public enum VdConstAngDir { }
    public enum VdConstDimType { dimRotated = 0, Rotated = 0, dimAligned = 1, Aligned = 1, dimAngular = 2, dimDiameter = 3, Diametric = 3, dimRadial = 4, Radial = 4, dimAngular3P = 5, ThreePointAngular = 5,
        dim_Rotated = 0, dim_Aligned = 1, dim_Diameter = 3, dim_Radial = 4, dim_Angular3P = 5 }
    public enum VdConstDimTextVerJust { Centered = 0, Center = 0, AboveDimline = 1, Up = 1, vdTDBasetextBelowThelineAbove = 1 }
    public enum VdConstDimTextHorRot { }
    /// <summary>The job for which the document asks whether a figure is left out.</summary>
    public enum VdConstFilterFig { }
    /// <summary>Which of two figures may be extended to find where they meet.</summary>
    public enum VdConstInters { VdIntOnBothOperands = 0, VdIntExtendThis = 1, VdIntExtendArg = 2, VdIntExtendBoth = 3, VdIntExtendBothOperands = VdIntExtendBoth }
    public enum VdConstDimTextMovement { dimMoveDim = 0 }
    /// <summary>How a colour is given, as numbers of vdColor.ColorType.</summary>
    public enum VdConstColor { ByARGB = 3 }
}
