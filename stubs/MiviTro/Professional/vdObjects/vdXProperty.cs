// Part of the engine stand-in (stubs/MiviTro): extended (user) properties of objects.
namespace MiviTro.Professional.vdObjects
{
    public class vdXProperty : vdBaseObject, IvdNamed
    {
        /// <summary>How a point or number value changes when its object is transformed.</summary>
        public enum TransformationType
        {
            ID_POINT = 1,
            ID_VECTOR = 2,
            ID_WCS3DVECTOR = 3,
            ID_OCS3DVECTOR = 4,
            ID_WCS_OCSDVECTOR = 5,
            None = 0,
            tr3DPoint = ID_POINT, Translation = tr3DPoint, tr3DVector1 = ID_VECTOR, Scale = tr3DVector1, tr3DVector2 = ID_WCS3DVECTOR, Rotation = tr3DVector2,
            trDimension = 6, Distance = trDimension, trNonUniform = 7, ScaleFactor = trNonUniform,
            tUnknown = None, tLocation = ID_POINT, tWidth = 8, tHeight = 9, tSizeAbove = 10, tSizeBelow = 11,
        }

        public string Name { get; set; } = "";
        public bool Deleted { get; set; }
        public object PropValue { get; set; }
        public TransformationType TransformID { get; set; }
    }
}
