/*
 * Exposes an arc figure to COM callers by forwarding every member to the wrapped arc held in the
 * inherited mObj field. Points and vectors are converted between variants and the library's point
 * type on each read and write. Wrapper casts mObj on every access, so the object passed to the
 * constructor decides what each member reads and writes.
 */
using System;
using System.Runtime.InteropServices;

namespace IxreNia
{
    [ComVisible(true)]
    [Guid("F78D3410-A5C8-4609-B8A3-E2A62492C7A9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdArc))]
    public class cvdArc : cvdFillFigure, VDrawI5.vdArc
    {
        /// <summary>
        /// The cast in Wrapper assumes mObj keeps holding an arc.
        /// </summary>
        internal cvdArc(MiviTro.Professional.vdFigures.vdArc wrapObj)
            : base()
        {
            mObj = wrapObj;
        }

        #region MiviTro COM implementation
        /// <summary>
        /// The sampled points are transformed in place by the arc's ECS matrix before being packed
        /// into a variant, so callers receive the transformed coordinates rather than the arc's
        /// own.
        /// </summary>
        public override object GetSamplePoints(int CurveResolution, double PixelSize)
        {
            MiviTro.Geometry.gPoints pnts = Wrapper.GetSamplePoints(CurveResolution, PixelSize);
            Wrapper.ECSMatrix.Transform(pnts);
            object outpnts = Variants.GPoints2Variant(pnts);
            return outpnts;
        }
        public override double Area
        {
            get
            {
                // The absolute value keeps the reported area non-negative whatever sign the
                // wrapped calculation gives.
                double outval = Math.Abs(Wrapper.Area());
                return outval;
            }
        }
        public object CenterPoint
        {
            get
            {
                object outobj = Variants.GPoint2Variant(Wrapper.Center);
                return outobj;
            }
            set
            {
                Wrapper.Center = Variants.Variant2GPoint(value);
            }
        }
        public double EndAngle
        {
            get
            {
                double outobj = Wrapper.EndAngle;
                return outobj;
            }
            set
            {
                Wrapper.EndAngle = value;
            }
        }
        public override object ExtrusionVector
        {
            get
            {
                object outobj = Variants.GPoint2Variant(Wrapper.ExtrusionVector);
                return outobj;
            }
            set
            {
                // The variant is read as a point and then wrapped as a Vector before it is
                // assigned.
                Wrapper.ExtrusionVector = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(value));
            }
        }
        public override double Length
        {
            get
            {
                // Computed from the wrapped arc on every read, not stored here.
                double l = Wrapper.Length();
                return l;
            }
        }
        public double Radius
        {
            get
            {
                double outobj = Wrapper.Radius;
                return outobj;
            }
            set
            {
                Wrapper.Radius = value;
            }
        }
        public double StartAngle
        {
            get
            {
                double outobj = Wrapper.StartAngle;
                return outobj;
            }
            set
            {
                Wrapper.StartAngle = value;
            }
        }
        public override double Thickness
        {
            get { return Wrapper.Thickness; }
            set
            {
                Wrapper.Thickness = value;
            }
        }
        internal MiviTro.Professional.vdFigures.vdArc Wrapper
        {
            get
            {
                MiviTro.Professional.vdFigures.vdArc obj = (MiviTro.Professional.vdFigures.vdArc)mObj;
                return obj;
            }
        }
        #endregion
    }
}
