/*
 * Exposes a viewport figure to COM clients. A cvdColor that is kept for the life of the object
 * mirrors the background colour: it is loaded from BkColorEx when the wrapper is built, and its
 * change event writes edits back to the viewport. A cvdRender is bound to the viewport's render
 * object in the constructor. The view orientation properties read and rebuild World2ViewMatrix,
 * treating the offset of its inverse as the viewer's target position. Draw-mode and edge settings
 * are mapped by hand between the COM constants and the render mode and ShowHidenEdges flag.
 */
using System;
using VDrawI5;
using System.Runtime.InteropServices;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;
using MiviTro.Render;
namespace IxreNia
{
    [Guid("3750F35C-345A-4dc2-93C7-42093526B0B2"),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(VDrawI5.vdViewport)),
    ComVisible(true)]
    public class cvdViewport : cvdFigure, VDrawI5.vdViewport
    {
        /// <summary>
        /// One colour object per viewport, so BkColorEx returns the same instance every time and
        /// edits to it reach the change handler.
        /// </summary>
        private cvdColor color = new cvdColor(new MiviTro.Professional.vdObjects.vdColor());
        private cvdRender mRender = new cvdRender();

        internal cvdViewport(MiviTro.Professional.vdFigures.vdViewport wrapObj)
        {
            mObj = wrapObj;
            color.Wrapper.FromSystemColor(Wrapper.BkColorEx);
            color.Wrapper.SetUnRegisterDocument(Wrapper.Document);
            // The handler is attached only after the initial value is loaded, so that loading step
            // cannot call it and write back to the viewport.
            color.OnColorValueChanged += new IxreNia.cvdColor.ColorValueChanged(color_OnColorValueChanged);
            mRender.SelectWrapper(Wrapper.Render,Wrapper.Document);
        }

        /// <summary>
        /// Pushes colour edits back to the viewport. A colour that is neither an index colour nor a
        /// true colour clears the background to Color.Empty.
        /// </summary>
        void color_OnColorValueChanged(object sender)
        {
            if (!color.Wrapper.IsColorIndexOrTrueColor)
                Wrapper.BkColorEx = System.Drawing.Color.Empty;
            else
                Wrapper.BkColorEx = color.Wrapper.AsSystemColor();
        }
        /// <summary>
        /// Detaches the change handler when the wrapper is finalized.
        /// </summary>
        ~cvdViewport()
        {
            color.OnColorValueChanged -= new IxreNia.cvdColor.ColorValueChanged(color_OnColorValueChanged);
        }
        internal new MiviTro.Professional.vdFigures.vdViewport Wrapper
        {
            get
            {
                MiviTro.Professional.vdFigures.vdViewport i = (MiviTro.Professional.vdFigures.vdViewport)mObj;
                return i;
            }
        }

        #region Implementation of vdViewport

        public object Axis3DRotations
        {
            get
            {
                double xrotation = 0;
                double yrotation = 0;
                double zrotation = 0;
                // The rotations are taken from the inverse of the world-to-view matrix and
                // returned to COM as an array of three doubles in x, y, z order.
                MiviTro.Geometry.MatrixProperties.getRotations(Wrapper.World2ViewMatrix.GetInvertion(), out xrotation, out yrotation, out zrotation);
                object r = new double[] { xrotation, yrotation, zrotation }; ;
                return r;
            }
            set
            {
                // The input is taken as three angles in degrees; each one is converted to radians
                // and normalised by FixAngle before use.
                gPoint grd = Variants.Variant2GPoint(value);
                grd.x = MiviTro.Geometry.Globals.FixAngle(MiviTro.Geometry.Globals.DegreesToRadians(grd.x));
                grd.y = MiviTro.Geometry.Globals.FixAngle(MiviTro.Geometry.Globals.DegreesToRadians(grd.y));
                grd.z = MiviTro.Geometry.Globals.FixAngle(MiviTro.Geometry.Globals.DegreesToRadians(grd.z));
                // The current target offset is read from the inverse before the matrix is reset,
                // because IdentityMatrix discards it.
                gPoint off = new gPoint(Wrapper.World2ViewMatrix.GetInvertion().Offset);
                // The matrix is rebuilt as a translation by the negated offset, followed by Z, Y
                // and X rotations by the negated angles; changing this order gives a different
                // view orientation.
                Wrapper.World2ViewMatrix.IdentityMatrix();
                Wrapper.World2ViewMatrix.TranslateMatrix(-off.x, -off.y, -off.z);
                Wrapper.World2ViewMatrix.RotateZMatrix(-grd.z);
                Wrapper.World2ViewMatrix.RotateYMatrix(-grd.y);
                Wrapper.World2ViewMatrix.RotateXMatrix(-grd.x);
            }
        }

        public VDrawI5.vdColor BkColorEx
        {
            get
            {
                 VDrawI5.vdColor i = this.color;
                return i;
            }
        }

        public object Center
        {
            get
            {
                object i = Variants.GPoint2Variant(Wrapper.Center);
                return i;
            }
            set
            {
                Wrapper.Center = Variants.Variant2GPoint(value);
            }
        }

        public string ClipObjHandle
        {
            get
            {
                string handlr;
                if (Wrapper.ClipObj == null)
                    handlr = "";
                else
                    handlr = ((MiviTro.Professional.vdFigures.vdCurve)Wrapper.ClipObj).Handle.ToStringValue();
                return handlr;
            }
            set
            {
                MiviTro.Professional.vdObjects.vdHandle handle = new MiviTro.Professional.vdObjects.vdHandle(value);
                // The lookup is limited to vdCurve objects, and "as" turns any other result into
                // null, which clears the clip object.
                Wrapper.ClipObj = Wrapper.Document.FindFromHandle(handle, typeof(MiviTro.Professional.vdFigures.vdCurve)) as MiviTro.Professional.vdFigures.vdCurve;
            }
        }

        public object FrozenLayerList
        {
            get
            {
                object i = Variants.StringsArray2Variant(Wrapper.FrozenLayerList);
                return i;
            }
            set
            {
                Wrapper.FrozenLayerList = Variants.Variant2StringsArray(value);
            }
        }

        public double Height
        {
            get
            {
                double i = Wrapper.Height;
                return i;
            }
            set
            {
                Wrapper.Height = value;
            }
        }

        public VDrawI5.vdRender Render
        {
            get
            {
                VDrawI5.vdRender i = mRender;
                return i;
            }
        }

        public VDrawI5.vdSectionClips Sections
        {
            get
            {
                // Each read creates a new collection wrapper around the same underlying Sections.
                VDrawI5.vdSectionClips i = new cvdSectionCLips(Wrapper.Sections);
                return i;
            }
        }

        public VdConstShowEdge showEdge
        {
            get
            {
                VdConstShowEdge i;
                // Maps false to vdShowEdge and true to vdShowAllEdge. In the setter, any value
                // other than vdShowEdge turns hidden edges on.
                if (!Wrapper.ShowHidenEdges)
                    i = VdConstShowEdge.vdShowEdge ;
                else
                    i = VdConstShowEdge.vdShowAllEdge ;
                return i;
            }
            set
            {
                
                Wrapper.ShowHidenEdges = value != VdConstShowEdge.vdShowEdge ;

            }
        }

        public object TargetPoint
        {
            get
            {
                // The matrix is copied so that inverting it does not change the viewport's own
                // matrix.
                Matrix mat = new Matrix(Wrapper.World2ViewMatrix);
                mat.Invert();
                gPoint p = new gPoint(mat.Offset);
                object i = Variants.GPoint2Variant(p);
                return i;
            }
            set
            {
                gPoint p = Variants.Variant2GPoint(value);
                Matrix mat = new Matrix(Wrapper.World2ViewMatrix);
                mat.Invert();
                gPoint p1 = new gPoint(mat.Offset);
                // The inverse is shifted by the difference between the requested target and the
                // current one, inverted back and only then stored, so the viewport's matrix
                // changes in a single assignment.
                mat.TranslateMatrix(p -p1);
                mat.Invert();
                Wrapper.World2ViewMatrix = mat;
            }
        }

        public VdConstDrawMode View3DMode
        {
            get
            {
                VdConstDrawMode i;
                // Render modes 0 to 5 map to the six named draw modes; any other mode is reported
                // as vdDMHiddenEdges.
                switch (Wrapper.RenderMode)
                {
                    case (MiviTro.Render.vdRender.Mode)0:
                        i = VdConstDrawMode.vdDMWireFrame ;
                        break;
                    case (MiviTro.Render.vdRender.Mode)(1):
                        i = VdConstDrawMode.vdDMHardWare ;
                        break;
                    case (MiviTro.Render.vdRender.Mode)(2):
                        i = VdConstDrawMode.vdDMFlat ;
                        break;
                    case (MiviTro.Render.vdRender.Mode)(3):
                        i = VdConstDrawMode.vdDMFlatWireFrame;
                        break;
                    case (MiviTro.Render.vdRender.Mode)(4):
                        i = VdConstDrawMode.vdDMHardWareWireFrame;
                        break;
                    case (MiviTro.Render.vdRender.Mode)(5):
                        i = VdConstDrawMode.vdDMGouraud ;
                        break;
                    default:
                        i = VdConstDrawMode.vdDMHiddenEdges ;
                        break;
                }
                return i;
            }
            set
            {
                
                VdConstDrawMode val = value;
                // Values up to 16 go through the first switch, where vdDMHiddenEdges and
                // vdDMWireFrame both set mode 0, so setting HiddenEdges reads back as WireFrame.
                // Constants not listed in either switch return without changing RenderMode.
                if ((int)val <= 16)
                {
                    switch (val)
                    {
                        case VdConstDrawMode.vdDMHiddenEdges :
                        case VdConstDrawMode.vdDMWireFrame :
                            Wrapper.RenderMode = (MiviTro.Render.vdRender.Mode)0;
                            return;
                        case VdConstDrawMode.vdDMHardWare :
                            Wrapper.RenderMode = (MiviTro.Render.vdRender.Mode)(1);
                            return;
                        case VdConstDrawMode.vdDMFlat :
                            Wrapper.RenderMode = (MiviTro.Render.vdRender.Mode)(2);
                            return;
                    }
                    return;
                }
                switch (val)
                {
                    case VdConstDrawMode.vdDMFlatWireFrame :
                        Wrapper.RenderMode = (MiviTro.Render.vdRender.Mode)(3);
                        return;
                    case VdConstDrawMode.vdDMHardWareWireFrame :
                        Wrapper.RenderMode = (MiviTro.Render.vdRender.Mode)(4);
                        return;
                    case VdConstDrawMode.vdDMGouraud :
                        Wrapper.RenderMode = (MiviTro.Render.vdRender.Mode)(5);
                        return;
                    default:
                        return;
                }
            }
        }

        public object ViewCenter
        {
            get
            {
                object i = Variants.GPoint2Variant(Wrapper.ViewCenter);
                return i;
            }
            set
            {
                
                Wrapper.ViewCenter = Variants.Variant2GPoint(value);

            }
        }

        public double ViewSize
        {
            get
            {
                double i = Wrapper.ViewSize;
                return i;
            }
            set
            {
                
                Wrapper.ViewSize = value;

            }
        }

        public double Width
        {
            get
            {
                double i = Wrapper.Width;
                return i;
            }
            set
            {
                
                Wrapper.Width = value;

            }
        }
        #endregion
    }
}
