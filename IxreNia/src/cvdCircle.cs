/*
 * Exposes a drawing-library circle to COM clients through the vdCircle interface, converting
 * between COM variants and the library's point, vector and point-list types on each access. Every
 * member reads or writes the wrapped circle held in mObj through the typed Wrapper property, so no
 * state is kept here.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MiviTro.Geometry;
using VDrawI5;
namespace IxreNia
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("DFED15D2-4474-4144-9156-4E4B13FA3E1C"), ComDefaultInterface(typeof(vdCircle))]
    public class cvdCircle : cvdFillFigure, vdCircle
    {
       internal cvdCircle(MiviTro.Professional.vdFigures.vdCircle wrapObj)
        {
            mObj = wrapObj;
        }

        #region vdFigure Members

        /// <summary>
        /// Samples the circle into points, then applies the circle's ECSMatrix to that point list
        /// before packing it into a variant.
        /// </summary>
        public override Object GetSamplePoints(int CurveResolution, double PixelSize)
        {
            gPoints pt=Wrapper.GetSamplePoints(CurveResolution, PixelSize);
            Wrapper.ECSMatrix.Transform(pt);
            Object obPoints = Variants.GPoints2Variant(pt);
            return obPoints;
        }
        public override double  Area
        {
	        get 
            {
                // The absolute value keeps the reported area non-negative whatever sign Area()
                // returns.
                return Math.Abs(Wrapper.Area());
            }
        }
        #endregion
        #region vdCircle Members
        public object CenterPoint
        {
            get { Object vCenter = Variants.GPoint2Variant(Wrapper.Center); return vCenter; }
            set { Wrapper.Center = Variants.Variant2GPoint(value); }
        }
        public double Radius
        {
            get { return Wrapper.Radius ; }
            set { Wrapper.Radius = value; }
        }
        #endregion

        /// <summary>
        /// Hides the base Wrapper with the circle type; the cast fails if mObj holds anything other
        /// than a circle.
        /// </summary>
        internal new MiviTro.Professional.vdFigures.vdCircle Wrapper
        {
            get { return (MiviTro.Professional.vdFigures.vdCircle)this.mObj; }
        }
        public override object ExtrusionVector
        {
            get
            {
                object obj2 = Variants.GPoint2Variant(Wrapper.ExtrusionVector);
                return obj2;
            }
            set
            {
                // The variant is read as a point and turned into a Vector, since the wrapped
                // property takes a vector.
                Wrapper.ExtrusionVector = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(value));
            }
        }
        public override double Length
        {
            get
            {
                return Wrapper.Length();
            }
        }
        public override double Thickness
        {
            get
            {
                return Wrapper.Thickness;
            }
            set
            {
                Wrapper.Thickness = value;
            }
        }

      
    }
}
