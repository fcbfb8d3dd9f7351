/*
 * Exposes a text figure to COM, forwarding position, size, justification, flags and string to the
 * wrapped text held in the inherited mObj field. Points cross the boundary as variants, and
 * enumerations are cast between the COM and library enum types by numeric value. GetTextBox
 * returns the text's four box corners as a flat array of coordinates. StyleName is the only setter
 * that checks its input, looking the style up by name in the owning document.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IxreNia
{
    [ComVisible(true)]
    [Guid("D8F01C8D-4873-4d83-BF47-878C16259C5A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdText))]
    public class cvdText : IxreNia.cvdFigure, VDrawI5.vdText
    {
        #region MiviTro COM implementation

        /// <summary>
        /// Leaves mObj unset, so members that read the wrapped text fail until a text object is
        /// assigned.
        /// </summary>
        internal cvdText()
            : base()
        {
        }

        internal cvdText(MiviTro.Professional.vdFigures.vdText wrapObj)
            : base()
        {
            mObj = wrapObj;
        }

        public object GetTextBox()
        {
            // The TextBox corners are gathered into a new collection and transformed by the ECS
            // matrix before being flattened.
            MiviTro.Geometry.gPoints pnts = new MiviTro.Geometry.gPoints();
            pnts.AddRange(Wrapper.TextBox);
            Wrapper.ECSMatrix.Transform(pnts);
            // Twelve slots hold the four corners as x, y, z in corner order. Corners (0,0,0),
            // (2,0,0), (2,1,0) and (0,1,0) give [0,0,0, 2,0,0, 2,1,0, 0,1,0].
            double[] dim = new double[12];
            int i = 0;
            dim[i] = pnts[0].x;
            i++;
            dim[i] = pnts[0].y;
            i++;
            dim[i] = pnts[0].z;
            i++;
            dim[i] = pnts[1].x;
            i++;
            dim[i] = pnts[1].y;
            i++;
            dim[i] = pnts[1].z;
            i++;
            dim[i] = pnts[2].x;
            i++;
            dim[i] = pnts[2].y;
            i++;
            dim[i] = pnts[2].z;
            i++;
            dim[i] = pnts[3].x;
            i++;
            dim[i] = pnts[3].y;
            i++;
            dim[i] = pnts[3].z;
            i++;
            object outobj = dim;
            return outobj;
        }

        public object AlignmentPoint
        {
            get
            {
                object outobj = Variants.GPoint2Variant(Wrapper.AlignmentPoint);
                return outobj;
            }
            set
            {
                Wrapper.AlignmentPoint = Variants.Variant2GPoint(value);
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
                Wrapper.ExtrusionVector = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(value));
            }
        }
        public VDrawI5.VdConstTextstyleFlag flag
        {
            get
            {
                // The cast goes by numeric value, so the COM and library flag enums must keep the
                // same member values; the same holds for both justification properties.
                VDrawI5.VdConstTextstyleFlag outobj = (VDrawI5.VdConstTextstyleFlag)Wrapper.Flag;
                return outobj;
            }
            set
            {
                Wrapper.Flag = (MiviTro.Professional.Constants.VdConstTextstyleFlag)value;
            }
        }
        public double Height
        {
            get
            {
                double outobj = Wrapper.Height;
                return outobj;
            }
            set
            {
                Wrapper.Height = value;
            }
        }
        public VDrawI5.VdConstHorJust HorJustify
        {
            get
            {
                VDrawI5.VdConstHorJust outobj = (VDrawI5.VdConstHorJust)Wrapper.HorJustify;
                return outobj;
            }
            set
            {
                Wrapper.HorJustify = (MiviTro.Professional.Constants.VdConstHorJust)value;
            }
        }
        public object InsertionPoint
        {
            get
            {
                object outobj = Variants.GPoint2Variant(Wrapper.InsertionPoint);
                return outobj;
            }
            set
            {
                Wrapper.InsertionPoint = Variants.Variant2GPoint(value);
            }
        }
        public double Rotation
        {
            get
            {
                double outobj = Wrapper.Rotation;
                return outobj;
            }
            set
            {
                Wrapper.Rotation = value;
            }
        }
        public string StyleName
        {
            get
            {
                string outobj = Wrapper.Style.Name;
                return outobj;
            }
            set
            {
                // The comparison ignores case, so "standard" against "Standard" skips the lookup.
                // Any other name must exist in the document's TextStyles, or a vdGeneralException
                // is thrown and the style stays unchanged.
                if (String.Compare(value, Wrapper.Style.Name, true) != 0)
                {
                    MiviTro.Professional.vdPrimaries.vdTextstyle style = Wrapper.Document.TextStyles.FindName(value);
                    if (style == null)
                        throw new MiviTro.Professional.Exceptions.vdGeneralException("Table Name does not exist.");
                    Wrapper.Style = style;
                }
            }
        }
        public string TextString
        {
            get { return Wrapper.TextString; }
            set
            {
                Wrapper.TextString = value;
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
        public VDrawI5.VdConstVerJust VerJustify
        {
            get
            {
                VDrawI5.VdConstVerJust outobj = (VDrawI5.VdConstVerJust)Wrapper.VerJustify;
                return outobj;
            }
            set
            {
                Wrapper.VerJustify = (MiviTro.Professional.Constants.VdConstVerJust)value;
            }
        }
        public double WidthFactor
        {
            get
            {
                double outobj = Wrapper.WidthFactor;
                return outobj;
            }
            set
            {
                Wrapper.WidthFactor = value;
            }
        }

        internal MiviTro.Professional.vdFigures.vdText Wrapper
        {
            get
            {
                // Cast on every access, so mObj must hold a text figure. A null mObj passes the
                // cast and fails at the first member access.
                return (MiviTro.Professional.vdFigures.vdText)mObj;
            }
        }

        #endregion
    }
}
