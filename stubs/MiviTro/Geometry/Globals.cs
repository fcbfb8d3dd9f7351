// Part of the engine stand-in (stubs/MiviTro): numeric helpers and unit settings.
using System;

namespace MiviTro.Geometry
{
    public static class Globals
    {
        public const double DefaultPointEquality = 1e-10;
        public const double DefaultAreaEquality = 1e-10;
        public const double DefaultEquality = 1e-10;

        public static bool AreEqual(double a, double b) { return AreEqual(a, b, DefaultEquality); }
        public static bool AreEqual(double a, double b, double equality) { return Math.Abs(a - b) <= equality; }

        public static double DegreesToRadians(double degrees) { return degrees * Math.PI / 180.0; }
    }

    /// <summary>Polygon clipping operations.</summary>
    public static class GpcWrapper
    {
        public enum ClippingOperation
        {
            GPC_INT = 1,
            AND = GPC_INT,
            vdCoIncludeIfSet = 2,
            Union = 3,
        }
    }

    /// <summary>Angular units of a drawing.</summary>
    public class AUnits
    {
        public enum AUnitType { }
        public enum AZeroSuppression { }
        public AUnitType UType { get; set; }
        public short Precision { get; set; }
    }

    /// <summary>Linear units of a drawing.</summary>
    public class LUnits
    {
        public enum LUnitType { Decimal = 2 }
        public enum LZeroSuppression { }
        public LUnitType UType { get; set; } = LUnitType.Decimal;
        public short Precision { get; set; } = 4;
    }
}
