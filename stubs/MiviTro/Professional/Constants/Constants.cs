// Part of the engine stand-in (stubs/MiviTro): enumerations of the object model.
using System;

namespace MiviTro.Professional.Constants
{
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

    public enum VdConstHorJust { VdTextHorLeft = 0, VdTextHorCenter = 1, VdTextHorRight = 2 }
    public enum VdConstVerJust { VdTextVerBaseLine = 0, VdTextVerBottom = 1, VdTextVerCen = 2, VdTextVerTop = 3 }
    [Flags]
    public enum VdConstPlineFlag { PlFlagCLOSE = 1 }
    public enum VdConstSplineFlag { }
    public enum VdConstTextstyleFlag { }
    public enum VdConstSpaceMode { vdPaperSpace = 1 }
    public enum VdConstImg { }
    public enum VdConstAngDir { }
    public enum VdConstDimType { }
    public enum VdConstDimTextVerJust { }
    public enum VdConstDimTextHorRot { }
}
