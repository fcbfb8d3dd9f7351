// Part of the engine stand-in (stubs/MiviTro): lights of shaded views (kept, not rendered).
using System.Drawing;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;

namespace MiviTro.Professional.vdFigures
{
    /// <summary>
    /// Holds the settings of a parallel, point or spot light as plain properties; each Set method
    /// picks the light type and fills only the fields that type uses, leaving the others as they
    /// were.
    /// </summary>
    public class vdLight : vdBaseObject, IvdNamed
    {
        public enum LightType { vdLightParallel = 0, vdLightPoint = 1, vdLightSpot = 2, Infinite = vdLightParallel, Point = vdLightPoint, Spot = vdLightSpot }
        public enum LightIntensity
        {
            int0Percent = 0, int25Percent = 1, int50Percent = 2, int75Percent = 3, int100Percent = 4,
            Off = int0Percent, Faint = int25Percent, Dim = int50Percent, Standard = int75Percent, Bright = int100Percent,
            MIN = int0Percent, MEDIUM1 = int25Percent, MEDIUM2 = int50Percent, MEDIUM3 = int75Percent, MAX = int100Percent,
        }

        public string Name { get; set; } = "";
        public bool Deleted { get; set; }
        public bool Enable { get; set; } = true;
        public LightType TypeOfLight { get; set; }
        public LightIntensity Intensity { get; set; } = LightIntensity.int100Percent;
        public Color color { get; set; } = Color.White;
        public Vector Direction { get; set; } = new Vector(0, 0, -1);
        public gPoint Position { get; set; } = new gPoint();
        /// <summary>The cone angle of a spot light in degrees.</summary>
        public double SpotAngle { get; set; }
        public Vector SpotDirection { get; set; } = new Vector(0, 0, -1);

        public void SetDirectionalLight(Vector direction, LightIntensity intensity, Color lightColor)
        {
            TypeOfLight = LightType.vdLightParallel;
            Direction = direction;
            Intensity = intensity;
            color = lightColor;
        }

        public void SetPositionlLight(gPoint position, LightIntensity intensity, Color lightColor)
        {
            TypeOfLight = LightType.vdLightPoint;
            Position = position;
            Intensity = intensity;
            color = lightColor;
        }

        public void SetSpotLight(gPoint position, Vector direction, double angle, LightIntensity intensity, Color lightColor)
        {
            TypeOfLight = LightType.vdLightSpot;
            Position = position;
            SpotDirection = direction;
            SpotAngle = angle;
            Intensity = intensity;
            color = lightColor;
        }
    }
}
