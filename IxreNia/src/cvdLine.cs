/*
 * Exposes a line figure through the COM vdLine interface by forwarding properties to the wrapped
 * vdLine, which Wrapper casts from the base mObj field. Start point, end point and extrusion
 * vector are converted between gPoint values and COM variants by the Variants helpers. Sample
 * points are taken from the line and passed through its ECS matrix before they are converted. Area
 * is fixed at zero, since a line encloses no region.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using MiviTro.Render;
using VDrawI5;
using MiviTro.Professional;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Dialogs;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.Utilities;
using MiviTro.Serialize;
using MiviTro.Generics;


namespace IxreNia
{
    /// <summary>
    /// Represents the line primitive object
    /// </summary>
    [ComVisible(true)]
    [Guid("FC7A3914-8BBF-4fba-A0CB-76E7CED5424D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdLine))]
    public class cvdLine : cvdFigure, VDrawI5.vdLine
    {

        #region Constractors
        /// <summary>
        /// Stores the wrapped line in the base mObj field that Wrapper casts back.
        /// </summary>
        internal cvdLine(MiviTro.Professional.vdFigures.vdLine wrapObj) { mObj = wrapObj; }
        #endregion

        
        // redifine to get points in WCS
        public override object GetSamplePoints(int CurveResolution, double PixelSize)
        {
            gPoints pts;
            // Samples come from the wrapped line using the caller's curve resolution and pixel
            // size.
            pts = Wrapper.GetSamplePoints(CurveResolution, PixelSize);
            // Applies the line's ECS matrix to the sampled points before they are packed into a
            // variant.
            Wrapper.ECSMatrix.Transform(pts);
            object var;
            var = Variants.GPoints2Variant(pts);
            return var;
        }

        public override double Area
        {
            get { 
                // A line always reports zero area, whatever its endpoints.
                double value = 0.0;
                return value; 
            }
        }

        
        public object EndPoint
        {
            get { 
                object value;
                value = Variants.GPoint2Variant(Wrapper.EndPoint);
                return value; 
            }
            set { 
                // The variant is converted to a gPoint, and that point becomes the new end of the
                // line.
                Wrapper.EndPoint = Variants.Variant2GPoint(value); 
            }
        }

        public override object ExtrusionVector
        {
            get { 
                object value;
                value = Variants.GPoint2Variant(Wrapper.ExtrusionVector);
                return value;
            }
            set { 
                // Converts the variant to a gPoint and wraps it in a Vector to give the extrusion
                // direction.
                Wrapper.ExtrusionVector = new Vector(Variants.Variant2GPoint(value)); 
            }
        }

        public override double Length
        {
            get { 
                double value;
                // Length is computed by the wrapped line's Length method on every read.
                value = Wrapper.Length();
                return value;
            }
        }

       
        public object StartPoint
        {
            get { 
                object value;
                value = Variants.GPoint2Variant(Wrapper.StartPoint);
                return value; 
            }
            set { 
                // The variant is converted to a gPoint, and that point becomes the new start of
                // the line.
                Wrapper.StartPoint = Variants.Variant2GPoint(value); 
            }
        }

        public override double Thickness
        {
            get { 
                double value;
                value = Wrapper.Thickness;
                return value; 
            }
            set { 
                Wrapper.Thickness = value; 
            }
        }


        internal  MiviTro.Professional.vdFigures.vdLine Wrapper
        {
            get {
                // The cast holds because the only constructor accepts a vdLine.
                return (MiviTro.Professional.vdFigures.vdLine)mObj;
            }
        }
    }
}
