using System;

namespace IxreNia
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(VDrawI5.vdLayout))]
    [System.Runtime.InteropServices.Guid("77CCD086-F8D1-4009-8E2C-7F056AD5F188")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class cvdLayout : cvdPrimary, VDrawI5.vdLayout
    {
        cvdColor color = new cvdColor(new MiviTro.Professional.vdObjects.vdColor());

        private cvdRender mRender = new cvdRender();

        internal cvdLayout(MiviTro.Professional.vdPrimaries.vdLayout wrapObj)
        {
            mObj = wrapObj;

            // The background colour wrapper starts as a copy of the layout colour and is
            // unregistered from the document; changes made through COM reach the layout only
            // through the handler below.
            color.Wrapper.FromSystemColor(Wrapper.BkColorEx);
            color.Wrapper.SetUnRegisterDocument(Wrapper.Document);
            color.OnColorValueChanged += new cvdColor.ColorValueChanged(color_OnColorValueChanged);
            // A single render wrapper is created per layout and bound once here, so the Render
            // property always returns the same instance.
            mRender.SelectWrapper(Wrapper.Render, Wrapper.Document);
        }

        private void color_OnColorValueChanged(object sender)
        {
            // A colour that is neither an index nor a true colour (for example ByLayer or ByBlock)
            // has no system colour equivalent, so the layout background is cleared to Color.Empty.
            if (!color.Wrapper.IsColorIndexOrTrueColor)
            {
                this.Wrapper.BkColorEx = System.Drawing.Color.Empty;
            }
            else
            {
                this.Wrapper.BkColorEx = color.Wrapper.AsSystemColor();
            }
        }

        ~cvdLayout()
        {
            // Detaches the handler so the colour object no longer calls back into this layout.
            color.OnColorValueChanged -= new cvdColor.ColorValueChanged(color_OnColorValueChanged);
        }
        /// <summary>
        /// Definition GetBoundingBox method.The GetBoundingBox method calculates the aligned coordinate bounding box.
        /// </summary>
        public object GetBoundingBox()
        {
            // The box covers the layout entities; when there are none the layout limits, moved
            // from user to world coordinates, are returned instead so callers always get a usable
            // extent.
            MiviTro.Geometry.Box interBox = new MiviTro.Geometry.Box(this.Wrapper.Entities.GetBoundingBox(true, true));
            if (interBox.IsEmpty)
            {
                MiviTro.Geometry.Box boxdoc = new MiviTro.Geometry.Box(this.Wrapper.Limits);
                boxdoc.TransformBy(this.Wrapper.User2WorldMatrix);
                interBox.AddBox(boxdoc);
            }
            object coorDown = Variants.Box2variant(interBox);
            return coorDown;
        }

        private MiviTro.Geometry.Matrix GetFromToMatrix(int from, int to)
        {
            MiviTro.Geometry.Matrix fromToMatrix = new MiviTro.Geometry.Matrix();
            // Coordinate system codes: 0 is World, 1 is User (World2UserMatrix) and 2 is View
            // (World2ViewMatrix). Only the six ordered pairs of distinct codes are accepted; equal
            // codes or any other value throw.
            if (from == 0 && to == 2)
            {
                fromToMatrix = new MiviTro.Geometry.Matrix(this.Wrapper.World2ViewMatrix);
            }
            else if (from == 2 && to == 0)
            {
                fromToMatrix = new MiviTro.Geometry.Matrix(this.Wrapper.World2ViewMatrix.GetInvertion());
            }
            else if (from == 0 && to == 1)
            {
                fromToMatrix = new MiviTro.Geometry.Matrix(this.Wrapper.World2UserMatrix);
            }
            else if (from == 1 && to == 2)
            {
                // User to View is composed as inverse(World2User) then World2View, going through
                // World; the multiplication order matters and this branch returns directly.
                fromToMatrix = new MiviTro.Geometry.Matrix(this.Wrapper.World2UserMatrix.GetInvertion());
                fromToMatrix.Multiply(this.Wrapper.World2ViewMatrix);
                return fromToMatrix;
            }
            else if (from == 1 && to == 0)
            {
                fromToMatrix = new MiviTro.Geometry.Matrix(this.Wrapper.World2UserMatrix.GetInvertion());
            }
            else if (from == 2 && to == 1)
            {
                // View to User goes back to World with inverse(World2View) and then forward with
                // World2User.
                fromToMatrix = new MiviTro.Geometry.Matrix(this.Wrapper.World2ViewMatrix.GetInvertion());
                fromToMatrix.Multiply(this.Wrapper.World2UserMatrix);
                return fromToMatrix;
            }
            else
            {
                throw new Exception("Wrong parameters.");
            }
            return fromToMatrix;
        }

        /// <summary>
        /// Definition Rp2World method.This method transforms viewport space to real world coordinate coordinates based at the current view.
        /// </summary>
        public void Rp2World(ref object point)
        {
            // Uses the document's active render, not this layout's, so the result depends on which
            // layout is currently active.
            MiviTro.Geometry.gPoint pt = this.Wrapper.Document.ActiveRender.ViewToRealWorldPoint(Variants.Variant2GPoint(point));
            point = Variants.GPoint2Variant(pt);
        }

        /// <summary>
        /// Definition TransBoundary method.This method transforms Boundary from World to our choice coordinate system.
        /// </summary>
        public void TransBoundary(ref object Boundary, int from, int to)
        {
            MiviTro.Geometry.Matrix fromtomatrix = GetFromToMatrix(from, to);
            MiviTro.Geometry.Box bxx = Variants.Variant2Box(Boundary);
            bxx.TransformBy(fromtomatrix);
            Boundary = Variants.Box2variant(bxx);
        }

        /// <summary>
        /// Definition TransEntity method.This method transforms Entity from World to our choice coordinate system
        /// for example -->  THIS.TransEntity(ent, 0, 1) ,(from World to User based) 
        /// </summary>
        public void TransEntity(VDrawI5.vdFigure entity, int from, int to)
        {
            MiviTro.Geometry.Matrix fromtomatrix = GetFromToMatrix(from, to);
            // Entities whose wrapped object is not a vdFigure are left unchanged without an error.
            MiviTro.Professional.vdPrimaries.vdFigure fig = entity.WrapperObject as MiviTro.Professional.vdPrimaries.vdFigure;
            if (fig != null)
            {
                fig.Transformby(fromtomatrix);
            }
        }

        /// <summary>
        /// Definition TransPoint method.This method transforms point from World space to our choice coordinate coordinates.
        /// </summary>
        public void TransPoint(ref object point, int from, int to)
        {
            MiviTro.Geometry.Matrix fromtomatrix = GetFromToMatrix(from, to);
            MiviTro.Geometry.gPoint pt = Variants.Variant2GPoint(point);
            pt = fromtomatrix.Transform(pt);
            point = Variants.GPoint2Variant(pt);
        }

        /// <summary>
        /// Definition ActiveViewPort property.Sets active viewport of layout based by current ViewPortA value;
        /// </summary>
        public VDrawI5.vdViewport ActiveViewPort
        {
            get
            {
                if (Wrapper.ActiveViewPort == null)
                {
                    return null;
                }
                // A new wrapper is created on every read, so two reads give different COM objects
                // for the same viewport.
                return new cvdViewport(Wrapper.ActiveViewPort);
            }
            set
            {
                if (value == null)
                {
                    Wrapper.ActiveViewPort = null;
                }
                else
                {
                    // The cast requires a viewport created by this library; any other
                    // implementation of vdViewport throws InvalidCastException.
                    Wrapper.ActiveViewPort = ((cvdViewport)value).Wrapper;
                }
            }
        }

        /// <summary>
        ///  Definition Axis3DRotations property.Gets and Sets the 3D rotation axis angles for x,y,z axis in degrees.
        ///  Value is Array of 3 Double Values;
        /// </summary>
        public object Axis3DRotations
        {
            get
            {
                double xrot = 0.0;
                double yrot = 0.0;
                double zrot = 0.0;
                // The getter reads rotations from the inverse of World2View (view-to-world), so
                // angles describe the camera orientation in world space rather than the
                // world-to-view transform.
                MiviTro.Geometry.MatrixProperties.getRotations(Wrapper.World2ViewMatrix.GetInvertion(), out xrot, out yrot, out zrot);
                return new double[3] { xrot, yrot, zrot };
            }
            set
            {
                MiviTro.Geometry.gPoint pt = Variants.Variant2GPoint(value);
                // Incoming angles are in degrees; each is converted to radians and normalized with
                // FixAngle before building the matrix, so values such as 450 or -90 are reduced to
                // the equivalent angle.
                pt.x = MiviTro.Geometry.Globals.FixAngle(MiviTro.Geometry.Globals.DegreesToRadians(pt.x));
                pt.y = MiviTro.Geometry.Globals.FixAngle(MiviTro.Geometry.Globals.DegreesToRadians(pt.y));
                pt.z = MiviTro.Geometry.Globals.FixAngle(MiviTro.Geometry.Globals.DegreesToRadians(pt.z));
                // The current view origin is taken from the inverse matrix before the reset below,
                // because IdentityMatrix discards it and the new matrix must keep the same target
                // position.
                MiviTro.Geometry.gPoint offset = new MiviTro.Geometry.gPoint(Wrapper.World2ViewMatrix.GetInvertion().Offset);
                //with Translating --> make Identity Matrix
                Wrapper.World2ViewMatrix.IdentityMatrix();
                //Translate the Matrix to (0,0,0);
                Wrapper.World2ViewMatrix.TranslateMatrix(-offset.x, -offset.y, -offset.z);

                //Rotations of the Matrix in Z --> Y --> X Axis
                Wrapper.World2ViewMatrix.RotateZMatrix(-pt.z);
                Wrapper.World2ViewMatrix.RotateYMatrix(-pt.y);
                Wrapper.World2ViewMatrix.RotateXMatrix(-pt.x);
            }
        }

        /// <summary>
        /// Definition BkColorEx property. Gets the back ground color of the layout.
        /// </summary>
        public VDrawI5.vdColor BkColorEx
        {
            get
            {
                return  color;
            }
        }

        /// <summary>
        /// Definition Elevation property. Sets or Gets the Z coordinates of the document this layout 
        /// </summary>
        public double Elevation
        {
            get
            {
                // Elevation is only defined when the user Z axis is world Z; for any tilted user
                // system the getter reports 0 and the setter does nothing.
                if (!Wrapper.World2UserMatrix.Zdir.Is001())
                {
                    return 0.0;
                }
                return Wrapper.World2UserMatrix.Offset.z;
            }
            set
            {
                if (Wrapper.World2UserMatrix.Zdir.Is001())
                {
                    MiviTro.Geometry.gPoint pt = new MiviTro.Geometry.gPoint(Wrapper.World2UserMatrix.Offset);
                    pt.z = value;
                    Wrapper.World2UserMatrix.Offset = pt;
                }
            }
        }

        /// <summary>
        /// Definition Entities property.Gets Entities vdCollection of Layouts
        /// </summary>
        public VDrawI5.vdEntities Entities
        {
            get
            {
                return new cvdEntities(Wrapper.Entities);
            }
        }

        /// <summary>
        /// Definition FocalLength property.Sets or Gets the 3D Camera-Lense focal Length in millimeters;
        /// if value is 0 then layout is in 2d orhographic mode;
        /// </summary>
        public double FocalLength
        {
            get
            {
                return Wrapper.FocalLength;
            }
            set
            {
                Wrapper.FocalLength = value;
            }
        }

        /// <summary>
        ///  Definition LensAngle property. Sets or Gets the 3D Camera-Lense Lense in degrees;
        /// </summary>
        public double LensAngle
        {
            get
            {
                return Wrapper.LensAngle;
            }
            set
            {
                Wrapper.LensAngle = value;
            }
        }

        /// <summary>
        /// Definition Limits property. Sets or Gets the points for the left-low corner and the upper-right of the limits: imaginary rectangle,
        /// beyond which the regeneration entities, that are out of this a box or they are not in the region are not completed;
        /// </summary>
        public object Limits
        {
            get
            {
                return Variants.Box2variant(Wrapper.Limits);
            }
            set
            {
                Wrapper.Limits = Variants.Variant2Box(value);
            }
        }


        /// <summary>
        /// Definition Matrix property. Gets World To View Matrix of the layout
        /// </summary>
        public VDrawI5.vdmatrix Matrix
        {
            get
            {
                return new cvdmatrix(Wrapper.World2ViewMatrix);
            }
        }

        /// <summary>
        /// Definition Name property. Sets or Gets the Name of the layout
        /// </summary>
        public string Name
        {
            get
            {
                return Wrapper.Name;
            }
            set
            {
                // Names are compared case-insensitively; renaming to the same name with different
                // casing skips the duplicate check and keeps the stored name unchanged.
                if (string.Compare(value, Wrapper.Name, true) != 0)
                {
                    // Throws when another layout already uses the name, so names stay unique
                    // within the document.
                    if (Wrapper.Document.LayOuts.FindName(value) != null)
                        throw (new Exception("Name already exists."));
                    Wrapper.Name = value;
                }
            }
        }

        /// <summary>
        /// Definition PerspectiveMod property. Sets or Gets the vdConstPerspectiveMod flag static of the layout
        /// </summary>
        public VDrawI5.VdConstPerspectiveMod PerspectiveMod
        {
            get
            {
                return (VDrawI5.VdConstPerspectiveMod)Wrapper.PerspectiveMod;
            }
            set
            {
                Wrapper.PerspectiveMod = (MiviTro.Render.vdRender.VdConstPerspectiveMod)value;
            }
        }

        public VDrawI5.vdPrint Printer
        {
            get
            {
                return new cvdPrint(Wrapper.Printer);
            }
        }

        /// <summary>
        /// Definition Render property. Gets the vdRender properties of the current layout
        /// </summary>
        public VDrawI5.vdRender Render
        {
            get
            {
                return mRender;
            }
        }

        /// <summary>
        /// Definition Sections property.Gets Sections vdCollection of Layouts
        /// </summary>
        public VDrawI5.vdSectionClips Sections
        {
            get
            {
                return new cvdSectionCLips(Wrapper.Sections);
            }
        }

        /// <summary>
        /// Definition ShowEdge property. Sets or Gets the vdConstShowEdge flag static value of the layout
        /// </summary>
        public VDrawI5.VdConstShowEdge showEdge
        {
            get
            {
                VDrawI5.VdConstShowEdge res;
                // Only two states are exposed: hidden edges off reads as svdHideLine, on as
                // svdShowEdge. The setter treats any value other than svdShowEdge as off.
                if (Wrapper.ShowHidenEdges == false)
                {
                    res = VDrawI5.VdConstShowEdge.svdHideLine;
                }
                else
                {
                    res = VDrawI5.VdConstShowEdge.svdShowEdge;
                }
                return res;
            }
            set
            {
                Wrapper.ShowHidenEdges = value == VDrawI5.VdConstShowEdge.svdShowEdge ? true : false;
            }
        }

        /// <summary>
        /// Definition SpaceMode property. Sets or Gets the vdConstSpaceMode flag static value of the layout.
        /// </summary>
        public VDrawI5.VdConstSpaceMode SpaceMode
        {
            get
            {
                return (VDrawI5.VdConstSpaceMode)Wrapper.SpaceMode;
            }
            set
            {
                Wrapper.SpaceMode = (MiviTro.Professional.Constants.VdConstSpaceMode)value;
            }
        }

        /// <summary>
        /// Definition TargetPoint property. Sets or gets the TargetPoint of this current layout
        /// </summary>
        public object TargetPoint
        {
            get
            {
                // The target point is the offset of the inverted World2View matrix, that is, the
                // view origin expressed in world coordinates.
                MiviTro.Geometry.Matrix invMatrix = new MiviTro.Geometry.Matrix(this.Wrapper.World2ViewMatrix);
                invMatrix.Invert();
                MiviTro.Geometry.gPoint pt = new MiviTro.Geometry.gPoint(invMatrix.Offset);
                return Variants.GPoint2Variant(pt);
            }
            set
            {
                MiviTro.Geometry.gPoint pt = Variants.Variant2GPoint(value);
                MiviTro.Geometry.Matrix invMatrix = new MiviTro.Geometry.Matrix(this.Wrapper.World2ViewMatrix);
                invMatrix.Invert();
                MiviTro.Geometry.gPoint pt1 = new MiviTro.Geometry.gPoint(invMatrix.Offset);
                // The inverse matrix is shifted by the difference between the new and the current
                // target, then inverted back, so rotation and scale of the view are kept and only
                // the origin moves.
                invMatrix.TranslateMatrix(pt - pt1);
                invMatrix.Invert();
                this.Wrapper.World2ViewMatrix = invMatrix;
            }
        }

        /// <summary>
        /// Definition View3DMode property. Sets or Gets the vdConstDrawMode flag static value of the layout.
        /// </summary>
        public VDrawI5.VdConstDrawMode View3DMode
        {
            get
            {
                switch (Wrapper.RenderMode)
                {
                    case MiviTro.Render.vdRender.Mode.WireFrame:
                        return VDrawI5.VdConstDrawMode.svdWireframe;
                    case MiviTro.Render.vdRender.Mode.FlatShaded:
                        return VDrawI5.VdConstDrawMode.svdFlatShaded;
                    case MiviTro.Render.vdRender.Mode.FlatShadedWithWireframe:
                        return VDrawI5.VdConstDrawMode.svdFlatShadedWithWireframe;
                    case MiviTro.Render.vdRender.Mode.GroudShaded:
                        return VDrawI5.VdConstDrawMode.svdGroudShaded;
                    case MiviTro.Render.vdRender.Mode.GroudShadedWithWireframe:
                        return VDrawI5.VdConstDrawMode.svdGroudShadedWithWireframe;
                    case MiviTro.Render.vdRender.Mode.PhongShaded:
                        return VDrawI5.VdConstDrawMode.svdPhongShaded;
                    default:
                        // Any render mode not listed above is reported as svdWireframe3D; the
                        // setter maps svdWireframe3D back to WireFrame, so a round trip can change
                        // the value.
                        return VDrawI5.VdConstDrawMode.svdWireframe3D;
                }
            }
            set
            {
                VDrawI5.VdConstDrawMode v=value;
                // Values up to svdFlatShadedWithWireframe map to the wireframe and flat modes and
                // the rest to the Gouraud and Phong modes; a value matching no case leaves
                // RenderMode unchanged.
                if (v <= VDrawI5.VdConstDrawMode.svdFlatShadedWithWireframe)
                {
                    switch (v)
                    {
                        case VDrawI5.VdConstDrawMode.svdWireframe:
                        case VDrawI5.VdConstDrawMode.svdWireframe3D:
                            Wrapper.RenderMode = MiviTro.Render.vdRender.Mode.WireFrame;
                            break;
                        case VDrawI5.VdConstDrawMode.svdFlatShaded:
                            Wrapper.RenderMode = MiviTro.Render.vdRender.Mode.FlatShaded;
                            break;
                        case VDrawI5.VdConstDrawMode.svdFlatShadedWithWireframe:
                            Wrapper.RenderMode = MiviTro.Render.vdRender.Mode.FlatShadedWithWireframe;
                            break;
                    }
                }
                else
                {
                    switch (v)
                    {
                        case VDrawI5.VdConstDrawMode.svdGroudShaded:
                            Wrapper.RenderMode = MiviTro.Render.vdRender.Mode.GroudShaded;
                            break;
                        case VDrawI5.VdConstDrawMode.svdGroudShadedWithWireframe:
                            Wrapper.RenderMode = MiviTro.Render.vdRender.Mode.GroudShadedWithWireframe;
                            break;
                        case VDrawI5.VdConstDrawMode.svdPhongShaded:
                            Wrapper.RenderMode = MiviTro.Render.vdRender.Mode.PhongShaded;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Definition ViewCenter property. Sets or Gets the ViewCenter of the layout : Value is Point coordinate values x ,y;
        /// </summary>
        public object ViewCenter
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.ViewCenter);
            }
            set
            {
                Wrapper.ViewCenter = Variants.Variant2GPoint(value);
            }
        }

        /// <summary>
        ///  Definition ViewSize property. Sets or Gets the ViewSize of the layout
        /// </summary>
        public double ViewSize
        {
            get
            {
                return Wrapper.ViewSize;
            }
            set
            {
                Wrapper.ViewSize = value;
            }
        }
        internal MiviTro.Professional.vdPrimaries.vdLayout Wrapper
        {
            get
            {
                return (MiviTro.Professional.vdPrimaries.vdLayout)this.mObj;
            }
        }
    }

    

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("9A533B91-88AD-4002-95A6-EFC8E5B3B3F5")]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(VDrawI5.vdLayer))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class cvdLayer : cvdPrimary, VDrawI5.vdLayer
    {
        internal cvdLayer(MiviTro.Professional.vdPrimaries.vdLayer wrapObj)
        {
            mObj = wrapObj;
        }

        /// <summary>
        /// Definition Frozen property. Sets or Gets the flag frozen-off of the layer.
        /// value is boolean;
        /// </summary>
        public bool Frozen
        {
            get
            {
                return Wrapper.Frozen;
            }
            set
            {
                Wrapper.Frozen = value;
            }
        }

        /// <summary>
        /// Definition LayerName property. Sets or Gets Name of the layer
        /// </summary>
        public string LayerName
        {
            get
            {
                return Wrapper.Name;
            }
            set
            {
                if (string.Compare(value, Wrapper.Name, true) != 0)
                {
                    // Layer names must be unique in the document; the comparison ignores case, so
                    // a case-only rename is skipped.
                    if (Wrapper.Document.Layers.FindName(value) != null)
                        throw (new Exception("Name already exists."));
                    Wrapper.Name = value;
                }
            }
        }

        /// <summary>
        ///  Definition LineWeight property. Sets or Gets LineWeight of the layer.
        /// </summary>
        public VDrawI5.VdConstLineWeight LineWeight
        {
            get
            {
                return (VDrawI5.VdConstLineWeight)Wrapper.LineWeight;
            }
            set
            {
                Wrapper.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)value;
            }
        }

        /// <summary>
        /// Definition Lock property. Sets or Gets the flag lock-off of the layer. value is boolean;
        /// </summary>
        public bool Lock
        {
            get
            {
                return Wrapper.Lock;
            }
            set
            {
                Wrapper.Lock = value;
            }
        }


        /// <summary>
        /// Definition PenColor property.Gets the PenColor of the layer.
        /// </summary>
        public VDrawI5.vdColor PenColor
        {
            get
            {
                return new cvdColor(Wrapper.PenColor);
            }
        }

        /// <summary>
        /// Definition PenStyle property.Gets or Sets the PenStyle of the layer based on vdConstPen enum, vdlines collection
        /// </summary>
        public VDrawI5.VdConstPen PenStyle
        {
            get
            {
                // Negative line type codes from the conversion are reported offset by 1000, so -1
                // becomes 999 and -2 becomes 998 to fit the enum.
                int lineTypeCode = OpenVDF.StreamReader.ConvertToVDF(Wrapper.LineType, Wrapper.Document.LineTypes);
                if (lineTypeCode < 0)
                    lineTypeCode = 1000 + lineTypeCode;
                return (VDrawI5.VdConstPen)lineTypeCode;
            }
            set
            {
                //this is made to adopt the old VDPro5 line Types  files(*.lin)
                int lineTypeCode = 0;
                // Reverses the getter mapping: 999 goes back to -1 and 998 to -2; all other values
                // pass through unchanged.
                if ((int)value == 999)
                    lineTypeCode = -1;
                else if ((int)value == 998)
                    lineTypeCode = -2;
                else
                    lineTypeCode = (int)value;
                Wrapper.LineType = OpenVDF.StreamReader.ConvertFromVDF(lineTypeCode, Wrapper.Document.LineTypes);
            }
        }

        internal MiviTro.Professional.vdPrimaries.vdLayer Wrapper
        {
            get
            {
                return (MiviTro.Professional.vdPrimaries.vdLayer)this.mObj;
            }
        }
    }

    
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("31573586-1962-46a1-870E-33A9357F5385")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(VDrawI5.vdAttrib))]
    public class cvdAttrib : cvdText, VDrawI5.vdAttrib
    {
        internal cvdAttrib(MiviTro.Professional.vdFigures.vdAttrib wrapObj)
        {
            mObj = wrapObj;
        }

        internal cvdAttrib(MiviTro.Professional.vdFigures.vdAttribDef wrapObj)
        {
            mObj = wrapObj;
        }
        /// <summary>
        /// Definition InVisibleMode property.Sets or Gets visible mode of the attribute.
        /// if value = 0 then the attribute is visible else InVisible;
        /// </summary>
        public bool InVisibleMode
        {
            get
            {
                if (isAttribDef)
                {
                    return WrapperAttribDef.InVisibleMode;
                }
                else
                {
                    return this.WrapperAttrib.InVisibleMode;
                }
            }
            set
            {
                if (isAttribDef)
                {
                   WrapperAttribDef.InVisibleMode=value;
                }
                else
                {
                    this.WrapperAttrib.InVisibleMode = value;
                }
            }
        }

        private bool isAttribDef
        {
            get
            {
                // The wrapped object is either a vdAttrib or a vdAttribDef, and every member below
                // branches on this test.
                Object obj = Wrapper as MiviTro.Professional.vdFigures.vdAttribDef;
                if (obj != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Definition PromptString property.Sets or Gets the Prompt string of the attribute definition.
        /// value is string
        /// </summary>
        public string PromptString
        {
            get
            {
                if (isAttribDef)
                {
                    return WrapperAttribDef.PromptString;
                }
                // Plain attributes have no prompt, so the getter returns an empty string and the
                // setter ignores the value.
                return "";
            }
            set
            {
                if (isAttribDef)
                {
                    this.WrapperAttribDef.PromptString = value;
                }
            }
        }

        /// <summary>
        ///Definition TagString property.Sets or Gets the TagString of the attribute.
        ///Valuse is string
        /// </summary>
        public string TagString
        {
            get
            {
                if (isAttribDef)
                {
                    return WrapperAttribDef.TagString;
                }
                return WrapperAttrib.TagString;
            }
            set
            {
                if (isAttribDef)
                {
                    this.WrapperAttribDef.TagString = value;
                }
                else
                {
                    this.WrapperAttrib.TagString = value;
                }
            }
        }


        /// <summary>
        ///Definition ValueString property.Sets or Gets the value string of the attribute.
        ///value is string
        /// </summary>
        public string ValueString
        {
            get
            {
                if (isAttribDef)
                {
                    return WrapperAttribDef.ValueString;
                }
                return WrapperAttrib.ValueString;
            }
            set
            {
                if (isAttribDef)
                {
                    this.WrapperAttribDef.ValueString = value;
                }
                else
                {
                    this.WrapperAttrib.ValueString = value;
                }
            }
        }

        internal MiviTro.Professional.vdFigures.vdText Wrapper
        {
            get
            {
                return (MiviTro.Professional.vdFigures.vdText)this.mObj;
            }
        }

        private MiviTro.Professional.vdFigures.vdAttrib WrapperAttrib
        {
            get
            {
                return Wrapper as MiviTro.Professional.vdFigures.vdAttrib;
            }
        }

        private MiviTro.Professional.vdFigures.vdAttribDef WrapperAttribDef
        {
            get
            {
                return Wrapper as MiviTro.Professional.vdFigures.vdAttribDef;
            }
        }
    }

    /// <summary>
    /// Represents a textstyle object: a font descriptor for readable text.
    /// </summary>
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(VDrawI5.vdTextstyle))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("A53B2ABE-201E-4c31-9227-9E5425C652DD")]
    public class cvdTextstyle : cvdPrimary, VDrawI5.vdTextstyle
    {
        internal cvdTextstyle(MiviTro.Professional.vdPrimaries.vdTextstyle wrapObj)
        {
            mObj = wrapObj;
        }

        /// <summary>
        ///  Definition BigFontFile property. Sets or Gets bigfontfile, ie spefific filename which desribes big asiatic text;
        /// </summary>
        public string BigFontFile
        {
            get
            {
                // Strings are copied in both directions so the COM caller and the engine never
                // share the same instance; a null value passed to a setter throws on ToCharArray.
                return new string(Wrapper.BigFontFile.ToCharArray());
            }
            set
            {
                Wrapper.BigFontFile = new string(value.ToCharArray());
            }
        }

        /// <summary>
        /// Definition Extra property.Sets or Gets Extra;
        /// </summary>
        public short Extra
        {
            get
            {
                // Bit layout of Extra: 2 bold, 4 italic, 8 underline, 16 strikeout, 1024 outline.
                // For example bold with italic gives 6. The setter decodes the same bits and
                // ignores all others.
                short flag = 0;
                {
                    if (Wrapper.Extra.Bold == true)
                    {
                        flag |= 2;
                    }
                }
                {
                    if (Wrapper.Extra.IsItalic == true)
                    {
                        flag |= 4;
                    }
                }
                {
                    if (Wrapper.Extra.IsUnderLine == true)
                    {
                        flag |= 8;
                    }
                }
                {
                    if (Wrapper.Extra.IsStrikeOut == true)
                    {
                        flag |= 16;
                    }
                }
                {
                    if (Wrapper.Extra.DrawOutline == true)
                    {
                        flag |= (1 << 10); //'tag 1024          
                    }
                }
                return flag;
            }
            set
            {
                // The setter builds a fresh style, so every flag whose bit is not set in the value
                // is cleared.
                MiviTro.Render.grTextStyleExtra res=new MiviTro.Render.grTextStyleExtra();
                {
                    if ((value & 2) == 2)
                    {
                        res.Bold = true;
                    }
                }
                {
                    if ((value & 4) == 4)
                    {
                        res.IsItalic = true;
                    }
                }
                {
                    if ((value & 8) == 8)
                    {
                        res.IsUnderLine = true;
                    }
                }
                {
                    if ((value & 16) == 16)
                    {
                        res.IsStrikeOut = true;
                    }
                }
                {
                    if ((value & (1 << 10)) == (1 << 10)) //svd_TEXTSTYLE_OUTLINE   1024 
                    {
                        res.DrawOutline = true;
                    }
                }
                Wrapper.Extra = res;
            }
        }

        /// <summary>
        /// Definition flag property is a combination of isbasedOnFilename,isbasedOnCharSet,isShxFont,isTrueTypeFont.
        /// Sets or Gets the vdConstTextstyleFlag flag static value of the textstyle.
        /// </summary>
        public VDrawI5.VdConstTextstyleFlag flag
        {
            get
            {
                return (VDrawI5.VdConstTextstyleFlag)Wrapper.Flag;
            }
            set
            {
                Wrapper.Flag = (MiviTro.Professional.Constants.VdConstTextstyleFlag)value;
            }
        }

        /// <summary>
        /// Definition FontFile property. Sets or Gets FontFile;
        /// </summary>
        public string FontFile
        {
            get
            {
                return new string(Wrapper.FontFile.ToCharArray());
            }
            set
            {
                Wrapper.FontFile = new string(value.ToCharArray());
            }
        }

        public string FontFullName
        {
            get
            {
                // For SHX fonts the full path is looked up through the document's file search;
                // when the lookup fails the result is the value it leaves in shxname. For other
                // fonts the font family name is returned.
                if (Wrapper.GrTextStyle.IsSHX)
                {
                    string shxname = Wrapper.FontFile;
                    Wrapper.Document.FindFile(Wrapper.FontFile, out shxname);
                    return shxname;
                }
                else
                {
                    return Wrapper.GrTextStyle.FontFamily.Name;
                }
            }
        }

        /// <summary>
        /// Definition  Height property. Sets or Gets the height in World units or Rendering units of the textstyle;
        /// </summary>
        public double Height
        {
            get
            {
                return Wrapper.Height;
            }
            set
            {
                Wrapper.Height = value;
            }
        }

        /// <summary>
        /// Definition Name property. Sets or Gets the Name of the textstyle
        /// </summary>
        public string StyleName
        {
            get
            {
                return Wrapper.Name;
            }
            set
            {
                if (string.Compare(value, Wrapper.Name, true) != 0)
                {
                    // Text style names must be unique in the document; the comparison ignores
                    // case, so a case-only rename is skipped.
                    if (Wrapper.Document.TextStyles.FindName(value) != null)
                        throw (new Exception("Name already exists."));
                    Wrapper.Name = value;
                }
            }
        }

        /// <summary>
        /// Definition WidthFactor property. Sets or Gets the WidthFactor of the Textstyle.
        /// WidthFactor specifies adjustment of the "width" of the text, varying from more narrow (when the value is less
        /// than 100.0), or wider (when the valus is more than 100
        /// </summary>
        public double WidthFactor
        {
            get
            {
                return Wrapper.WidthFactor;
            }
            set
            {
                Wrapper.WidthFactor = value;
            }
        }
        internal MiviTro.Professional.vdPrimaries.vdTextstyle Wrapper
        {
            get
            {
                return (MiviTro.Professional.vdPrimaries.vdTextstyle)this.mObj;
            }
        }
    }
}
