// Stand-in for the missing VDrawI5 COM type library (its VdConst enums), written from the IxreNia classes that use them.
namespace VDrawI5
{
    // Members are those the IxreNia code names; values the code does not fix are numbered in order.
    // An enum with no members is only cast to and from numbers or engine enums by that code.
    public enum VdConstAngDir { }
    public enum VdConstAunits { }
    public enum VdConstCodePage { }
    public enum VdConstCoordMode { }
    public enum VdConstDimAZin { }
    public enum VdConstDimTextHorRot { }
    public enum VdConstDimTextVerJust { }
    public enum VdConstDimZin { }
    public enum VdConstGripBlock { }
    public enum VdConstGripSnap { }
    public enum VdConstHorJust { }
    public enum VdConstImg { }
    public enum VdConstInters { }
    public enum VdConstLineWeight { }
    public enum VdConstLunits { }
    public enum VdConstLWDisplay { }
    public enum VdConstPen { }
    public enum VdConstPerspectiveMod { }
    public enum VdConstPlineFlag { }
    public enum VdConstSnapIso { }
    public enum VdConstSnapStyle { }
    public enum VdConstSpaceMode { }
    public enum VdConstSplineFlag { }
    public enum VdConstTextstyleFlag { }
    public enum VdConstVerJust { }
    public enum VdDropEffect { }

    /// <summary>
    /// cvdDimension.dimType adds UserPosition to the engine's dimension type when the text has been
    /// moved, so it is a bit above every engine type number (the DXF dimension-type flag 128).
    /// </summary>
    public enum VdConstDimType { UserPosition = 128 }

    public enum VdConstDimOverWrite
    {
        Scale, ArrowSize, TextHeight, TextDist, TextAngle, TextVerJust, TextHorRotation, TextColor, ExtLineColor,
        ExtLineDist1, ExtLineDist2, ExtLineIsVisible, DimPrecision, Scale2, LineIsInvisible, LUnitsType, AunitsType,
        AngleDecimalPrecision, DimTollerance, Tp, ArrowBlock, DimZin, DimaZin, DimTm, DimLineColor, DimPostString
    }

    /// <summary>
    /// cvdLayout.View3DMode splits the svd values at svdFlatShadedWithWireframe, and cvdViewport.View3DMode
    /// splits the vdDM values at 16, so each group keeps that order around its split.
    /// </summary>
    public enum VdConstDrawMode
    {
        svdWireframe, svdWireframe3D, svdFlatShaded, svdFlatShadedWithWireframe,
        svdGroudShaded, svdGroudShadedWithWireframe, svdPhongShaded,
        vdDMHiddenEdges, vdDMWireFrame, vdDMHardWare, vdDMFlat,
        vdDMFlatWireFrame = 17, vdDMHardWareWireFrame, vdDMGouraud
    }

    public enum VdConstExplodeEx { vdConstExplodeRegularly, vdConstExplodeSolids, vdConstExplodeTexts, vdConstExplodeHatch }

    /// <summary>The member name is what cvdDocument.SaveAs and ExportDistributionFiles hand to the engine as the version.</summary>
    public enum VdConstFileVer { vdFileDefault }

    /// <summary>cvdFillFigure casts the engine's fill mode to this enum, so pattern, block and image fills keep the engine's numbers (2, 3, 4).</summary>
    public enum VdConstFill
    {
        VdFillModeHatchPatter = 2, VdFillModeBlock = 3, VdFillModeHatchImage = 4, VdFillModeLinear, VdFillModeSpherical, VdFillModeHemispherical,
        VdFillModeCurved, VdFillModeReflected, VdFillModeGlow, VdFillModeGradient, VdFillModeCylinder
    }

    public enum VdConstHighLight { VdHighLightNone, VdHighLightOn, VdHighLightOff, VdNormal, VdHighLight, VdNoDisplay }

    public enum VdConstObjectType
    {
        VD_X, VD_POLYLINE, VD_LINE, VD_ARC, VD_CIRCLE, VD_TEXT, VD_ATTRIB, VD_ELLIPSE, VD_IMAGE, VD_RECT, VD_DIMENSION,
        VD_POINT, VD_FACE3D, VD_POLYFACE, VD_POLYHATCH, VD_VIEWPORT, VD_INSERT, VD_BLOCK, VD_DIMSTYLE, VD_LAYER,
        VD_LAYOUT, VD_TEXTSTYLE, VD_POINT3D, VD_POINT3DLIST, VD_MATRIX, VD_RENDER, VD_FILTEROBJECT, VD_COLOR,
        VD_HATCHPATTERN, VD_PRINT, VD_LINETYPE
    }

    public enum VdConstShowEdge { svdHideLine, svdShowEdge, vdShowEdge, vdShowAllEdge }

    public enum VdConstXPropType
    {
        VdXXP_TYPE_StrVar, VdXXP_TYPE_LongVar, VdXXP_TYPE_LongLongVar, VdXXP_TYPE_EntVar, VdXXP_TYPE_BinaryVar,
        VdXXP_TYPE_DoubleVar, VdXXP_TYPE_DoubleVarModWidth, VdXXP_TYPE_DoubleVarModHeight, VdXXP_TYPE_3DPointVar,
        VdXXP_TYPE_3DPointVarModPos, VdXXP_TYPE_3DPointVarModAbove, VdXXP_TYPE_3DPointVarModBelow
    }

    public enum VdConstXrefFlag { veXrefNone, veXrefExternal }
}
