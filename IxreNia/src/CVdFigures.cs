using System;
using System.Collections.Generic;
using VDrawI5;
using System.Runtime.InteropServices;
using System.Collections;
using vdHatchProperties = MiviTro.Professional.vdObjects.vdHatchProperties;
namespace IxreNia
{
    /// <summary>
    /// vdFillFigure class provides methods to manipulate objects which have a hatch pattern, or a solid-fill.
    /// This objects are vdCircle, vdRectangle, vdHatch, vdEllipse, vdPolyface, vdTextLine, vdMText, vdShape.
    /// </summary>
    [ComVisible(false)]
    public abstract class cvdFillFigure : cvdFigure
    {
        /// <summary>
        /// Base for wrappers whose engine object implements IvdHatchFigure. Every fill member goes
        /// through getHatchProperties, which throws if the wrapped object is not a hatch figure.
        /// </summary>
        protected cvdFillFigure()
            : base()
        {

        }

        /// <summary>
        /// Gets the vdHatchPattern class which holds the object hach properties.
        /// </summary>
        /// <returns>vdHatchPattern class</returns>
        public vdHatchPattern GetHatchPattern()
        {
            // Wraps the engine pattern directly. Changes made through the returned object act on
            // this figure's hatch properties rather than on a detached copy.
            cvdHatchPattern res = new cvdHatchPattern(this.getHatchProperties(true).HatchPattern);
            return res;
        }
        /// <summary>
        /// Gets obect's hatch properties.
        /// </summary>
        /// <param name="isForGetMethod">if is set to false, then it lock the layer insert ignore deleted, else you don't need to lock-unlock insert ignore deleted.</param>
        /// <returns>vdHatchProperties with object's current hatch properties</returns>
        vdHatchProperties getHatchProperties(bool isForGetMethod)
        {
            // The wrapped engine object must be an IvdHatchFigure. Otherwise every fill property
            // throws "Invalid Property" instead of returning a default.
            MiviTro.Professional.vdObjects.IvdHatchFigure hatchFigure = this.Wrapper as MiviTro.Professional.vdObjects.IvdHatchFigure;
            if (hatchFigure == null)
                throw new MiviTro.Professional.Exceptions.vdGeneralException("Invalid Property");
            // Hatch properties are created lazily on first access, so both getters and setters can
            // rely on a non-null result after this block.
            if (hatchFigure.HatchProperties == null)
            {
                bool temp = false;
                // Only the getter path pushes the InsertIgnore lock itself. Setters pass false
                // because their caller is expected to already be inside the lock push/pop. Pushing
                // here as well would nest the same mode twice. With no document there is no lock
                // stack, so creation proceeds unguarded.
                if (isForGetMethod && this.Wrapper.Document != null)// when it's called from a set method, you must call it with in layerIgnorInsert then out. 
                {
                    // The push and the Pop below must stay paired around the assignment. Leaving
                    // the mode on the stack would affect every later layer-lock check on the
                    // document.
                    this.Wrapper.Document.LockLayerMethodStack.Push(MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.InsertIgnore);

                    temp = true;
                }
                // This assignment is the only step done under the InsertIgnore mode. It lets a
                // read on an object whose layer is locked still attach default hatch properties.
                hatchFigure.HatchProperties = new MiviTro.Professional.vdObjects.vdHatchProperties();
                // Pop only if this call pushed, so a stack entry owned by the caller is never
                // removed.
                if (temp)
                {
                    this.Wrapper.Document.LockLayerMethodStack.Pop();
                }

            }
            // Never null at this point, so the null checks in the setters never skip the
            // assignment.
            return hatchFigure.HatchProperties;
        }
        /// <summary>
        /// Sets a new vdHatchPattern to the object.
        /// </summary>
        /// <param name="pattern">new vdHatchPattern class</param>
        public void SetHatchPattern(vdHatchPattern pattern)
        {
            // Passes false because this is a setter path; see getHatchProperties for the lock
            // rule.
            vdHatchProperties hf = getHatchProperties(false);
            if (hf != null)
            {
                // The pattern must be the concrete cvdHatchPattern wrapper, since only its engine
                // object is stored.
                hf.HatchPattern = (pattern as cvdHatchPattern).Wrapper;
            }
        }
        /// <summary>
        /// Gets or sets the method to be used when paint pattern to a polygon,is in disable state.
        /// </summary>
        /// <value>true,false</value>
        public bool DrawPatternMethod2
        {
            // Fixed value: the getter always reports true, and the setter discards whatever is
            // assigned.
            get
            {
                bool bVal = true;
                return bVal;
            }
            set { }
        }
        /// <summary>
        /// Gets the background color used in Hatch-Image fill mode.
        /// </summary>
        /// <value>the background color used in Hatch-Image fill mode.</value>
        /// <remarks>
        /// This property returns vdColor object, it acts like database color object of MiviTro Professional.
        /// You can set fill mode background color, hatch pattern background color, hatch pattern color with this property. Example is given below.
        /// <code>polyline.GetHatchProperties(<see cref="VdConstFill.VdFillModeHatchImage"/>).FillBkColor.ColorIndex = 1;</code></remarks>
        public vdColor FillBkColor
        {
            get
            {
                // The returned color wraps the live engine color, so setting ColorIndex on it
                // changes the figure directly.
                vdColor bVal = new cvdColor(this.getHatchProperties(true).FillBkColor);
                return bVal;
            }
        }
        /// <summary>
        /// Gets the foreground color used in Hatch-Image fill mode.
        /// </summary>
        /// <value>the foreground color, used in Hatch-Image fill mode.</value>
        /// <remarks>
        /// This property returns vdColor object, it acts like database color object of MiviTro Professional.
        /// You can set fill mode foreground color, hatch pattern foreground color, hatch pattern color with this property. Example is given below.
        /// <code>polyline.GetHatchProperties(<see cref="VdConstFill.VdFillModeHatchImage"/>).FillColor.ColorIndex = 1;</code></remarks>
        public vdColor FillColor
        {
            get
            {
                // Same as FillBkColor: edits through the returned object go straight to the
                // figure's fill color.
                vdColor bVal = new cvdColor(this.getHatchProperties(true).FillColor);
                return bVal;
            }
        }
        /// <summary>
        /// Gets the type used in filing objects.
        /// </summary>
        /// <value>the type used in filing objects.</value>
        public VdConstFill FillMode
        {
            get
            {
                VdConstFill bVal = (VDrawI5.VdConstFill)this.getHatchProperties(true).FillMode;
                return bVal;
            }
            set
            {
                // Setting the mode does not clear or change the image, block or pattern reference.
                // Switching back later finds the earlier reference still in place.
                vdHatchProperties hf = getHatchProperties(false);
                if (hf != null)
                    hf.FillMode = (MiviTro.Professional.Constants.VdConstFill)value;
            }
        }
        /// <summary>
        /// Gets or sets a value that specifies the angle of the hatch lines with respect to the X-axis.
        /// </summary>
        /// <value>An angle in degrees.</value>
        public double hatchAngle
        {
            set
            {
                vdHatchProperties hf = getHatchProperties(false);
                if (hf != null)
                    hf.HatchAngle = value;
            }
            get
            {
                double bVal = getHatchProperties(true).HatchAngle;
                return bVal;
            }
        }
        /// <summary>
        /// Gets or sets the type of hatch image to be used when filling the object.
        /// </summary>
        /// <value>A hatch image identified by a string.</value>
        /// <remarks>When set to a vdHatchPattern pattern, the hatch image specified
        /// by Name is used when filling the object. A pattern fill is enabled by setting the FillMode property to <see cref="VdConstFill.VdFillModeHatchPatter"/> value.
        /// Default value of this property is "" so only solid fill is displayed.
        /// </remarks>
        public string hatchBlock
        {
            // The name is interpreted according to the current FillMode. Set FillMode before
            // hatchBlock, or the name lands in the wrong slot or is ignored.
            set
            {
                vdHatchProperties hf = getHatchProperties(false);
                if (hf != null)
                    switch ((VdConstFill)hf.FillMode)
                    {
                        case VdConstFill.VdFillModeLinear: break;
                        case VdConstFill.VdFillModeSpherical: break;
                        case VdConstFill.VdFillModeHemispherical: break;
                        case VdConstFill.VdFillModeCurved: break;
                        case VdConstFill.VdFillModeReflected: break;
                        case VdConstFill.VdFillModeGlow: break;
                        case VdConstFill.VdFillModeGradient: break;
                        case VdConstFill.VdFillModeCylinder: break;
                        case VdConstFill.VdFillModeHatchImage:
                            {
                                // In image mode the name is passed to Images.Add rather than
                                // looked up, so an image entry is added to or taken from the
                                // document's image collection. A document is required here.
                                hf.HatchImage = Wrapper.Document.Images.Add(value);
                                break;
                            }
                        case VdConstFill.VdFillModeBlock:
                            {
                                // Block and pattern modes resolve the name against the document's
                                // existing collections. They do not create anything.
                                hf.HatchBlock = Wrapper.Document.Blocks.FindName(value);
                                break;
                            }
                        case VdConstFill.VdFillModeHatchPatter:
                            {
                                hf.HatchPattern = Wrapper.Document.HatchPatterns.FindName(value);
                                break;
                            }

                    }
            }
            // Returns "" both for modes that have no named source and when the mode's reference
            // has not been set.
            get
            {
                vdHatchProperties hf = getHatchProperties(true);
                string bVal = "";
                switch ((VdConstFill)hf.FillMode)
                {
                    case VdConstFill.VdFillModeLinear: break;
                    case VdConstFill.VdFillModeSpherical: break;
                    case VdConstFill.VdFillModeHemispherical: break;
                    case VdConstFill.VdFillModeCurved: break;
                    case VdConstFill.VdFillModeReflected: break;
                    case VdConstFill.VdFillModeGlow: break;
                    case VdConstFill.VdFillModeGradient: break;
                    case VdConstFill.VdFillModeCylinder: break;
                    case VdConstFill.VdFillModeHatchImage:
                        {
                            if (hf.HatchImage != null)
                                bVal = hf.HatchImage.Name;
                            break;
                        }
                    case VdConstFill.VdFillModeBlock:
                        {
                            if (hf.HatchBlock != null)
                                bVal = hf.HatchBlock.Name;
                            break;
                        }
                    case VdConstFill.VdFillModeHatchPatter:
                        {
                            if (hf.HatchPattern != null)
                                bVal = hf.HatchPattern.Name;
                            break;
                        }

                }
                return bVal;
            }
        }
        /// <summary>
        /// Gets or sets the scale applied to hatch lines before displaying them to screen.
        /// </summary>
        /// <value>A double value that represents hatch scale.</value>
        public double hatchScale
        {
            set
            {
                // Scale, angle and boundary setters all create hatch properties on demand, so
                // setting one on a figure that was never hatched attaches defaults first.
                vdHatchProperties hf = getHatchProperties(false);
                if (hf != null)
                    hf.HatchScale = value;
            }
            get
            {
                double bVal = getHatchProperties(true).HatchScale;
                return bVal;
            }
        }
        /// <summary>
        /// Determines whether Hatch boundary should be shown when object is hatched.
        /// </summary>
        /// <remarks>Default value of this property is false. This property could be used to edit hatch boundary, because when hatch boundary
        /// is turned on, every vertex displayed. User can move, insert, or delete this vertexes.</remarks>
        /// <value>true to display Hatch Boundary, false otherwise</value>
        public bool ShowBoundary
        {
            set
            {
                vdHatchProperties hf = getHatchProperties(false);
                if (hf != null)
                    hf.DrawBoundary = value;
            }
            get
            {
                bool bVal = getHatchProperties(true).DrawBoundary;
                return bVal;
            }
        }
        /// <summary>
        /// Gets/Sets the transparency used in hatching.
        /// </summary>
        /// <value>Int value which specifies transparency of filling</value>
        /// <remarks>Instead of filling hatch patterns with solid contious fills, a user
        /// can apply a level of transparency the pattern fill could be a hatch pattern, a block or an image. 
        /// When a location in an area is filled using transparency, 
        /// the background shows through the foreground at a percentage controlled by the transparency amount. A value of 0 uses full transparency 
        /// and 100 no transparency at all</remarks>
        public int SolidFillTransparency
        {
            set
            {
                // The cast to byte keeps only the low 8 bits without a range check. Unchecked, 300
                // is stored as 44 and -1 as 255, so callers must pass 0 to 255.
                vdHatchProperties hf = getHatchProperties(false);
                if (hf != null)
                    hf.Solid2dTransparency = (byte)value;
            }
            get
            {
                // Always returns 0 to 255, because the stored value is a byte.
                int bVal = getHatchProperties(true).Solid2dTransparency;
                return bVal;
            }
        }
    }
    /// <summary>
    /// COM-visible wrapper over the engine rectangle. Clients reach it only through the vdRect
    /// interface because no class interface is generated.
    /// </summary>
    [Guid("AF32C297-D72D-4414-A8DC-10930E9A0A61"), ComVisible(true), ComDefaultInterface(typeof(vdRect)), ClassInterface(ClassInterfaceType.None)]
    public class cvdRect : cvdFillFigure, vdRect
    {
        internal cvdRect() : base()
        {
        }
        internal cvdRect(MiviTro.Professional.vdFigures.vdRect wrapObj)
            : base()
        {
            mObj = wrapObj;
        }

        #region vdRect Members

        /// <summary>
        /// Returns the objects points needed to render it in a screening process, using the given parameters.
        /// </summary>
        /// <param name="CurveResolution">0 for curved edges.</param>
        /// <param name="PixelSize">0 for curved edges</param>
        /// <returns>double array containing object's sample points</returns>
        /// <remarks><code>(double[])entity.GetSamplePoints(0,0);</code></remarks>
        public override object GetSamplePoints(int CurveResolution, double PixelSize)
        {
            // Sample points come back in the object's own coordinate system. They are transformed
            // by the ECS matrix so COM clients receive world coordinates.
            MiviTro.Geometry.gPoints pts = this.Wrapper.GetSamplePoints(CurveResolution, PixelSize);
            Wrapper.ECSMatrix.Transform(pts);
            object newVar = Variants.GPoints2Variant(pts);
            return newVar;
        }

        public override double Area
        {
            get
            {
                // The engine area can be signed by orientation. The absolute value is returned, so
                // a clockwise rectangle of area -6 reports 6.
                double newVar = Math.Abs(this.Wrapper.Area());
                return newVar;
            }
        }

        /// <summary>
        /// Gets or sets the extrusion vector of the object.
        /// </summary>
        /// <value>array of 3 double values, x,y,z double values of extrusion vector of the object</value>
        public override object ExtrusionVector
        {
            get
            {
                object newVar = Variants.GPoint2Variant(this.Wrapper.ExtrusionVector);
                return newVar;
            }
            set
            {
                // The incoming three-value array is converted to a point and then wrapped as a
                // Vector, because the engine property takes a vector type.
                this.Wrapper.ExtrusionVector = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(value));
            }
        }

        /// <summary>
        /// Gets or sets the height of the rectangle.
        /// </summary>
        /// <value>a double value for the height of the rectangle</value>
        public double Height
        {
            get
            {
                double newVar = this.Wrapper.Height;
                return newVar;
            }
            set
            {
                this.Wrapper.Height = value;
            }
        }

        /// <summary>
        /// Gets or sets the insertion point of the rectangle.
        /// </summary>
        /// <value>array of 3 double values, x,y,z double values of insertion point of the rectangle</value>
        public object InsertionPoint
        {
            get
            {
                object newVar = Variants.GPoint2Variant(this.Wrapper.InsertionPoint);
                return newVar;
            }
            set
            {
                this.Wrapper.InsertionPoint = Variants.Variant2GPoint(value);
            }
        }

        public override double Length
        {
            get
            {
                double newVar = this.Wrapper.Length();
                return newVar;
            }
        }

        /// <summary>
        /// Gets or sets the rotation angle of the rectangle.
        /// </summary>
        /// <value>a double value for the rotation angle of the rectangle</value>
        public double Rotation
        {
            get
            {
                double newVar = this.Wrapper.Rotation;
                return newVar;
            }
            set
            {
                this.Wrapper.Rotation = value;
            }
        }

        /// <summary>
        /// Gets or sets the thickness of the rectangle.
        /// </summary>
        /// <value>a double value for the thickness of the rectangle</value>
        public override double Thickness
        {
            get
            {
                double newVar = this.Wrapper.Thickness;
                return newVar;
            }
            set
            {
                this.Wrapper.Thickness = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the rectangle.
        /// </summary>
        /// <value>a double value for the width of the rectangle</value>
        public double Width
        {
            get
            {
                double newVar = this.Wrapper.Width;
                return newVar;
            }
            set
            {
                this.Wrapper.Width = value;
            }
        }

        #endregion

        #region IvdFigure Members

        /// <summary>
        /// Casts the shared base field on every access. This is valid only because the constructors
        /// store an engine vdRect in mObj.
        /// </summary>
        internal MiviTro.Professional.vdFigures.vdRect Wrapper
        {
            get
            {
                MiviTro.Professional.vdFigures.vdRect newVar = (MiviTro.Professional.vdFigures.vdRect)mObj;
                return newVar;
            }
        }

        #endregion
    }
    /// <summary>
    /// COM wrapper over an engine point. It derives from cvdFigure, not cvdFillFigure, so it
    /// exposes no fill or hatch members.
    /// </summary>
    [Guid("4CBC49AA-AF68-4933-AF4E-ED52B17DDF2D"), ComVisible(true), ComDefaultInterface(typeof(vdPoint)), ClassInterface(ClassInterfaceType.None)]
    public class cvdPoint : cvdFigure, vdPoint
    {
        internal cvdPoint(MiviTro.Professional.vdFigures.vdPoint wrapObj)
            : base()
        {
            mObj = wrapObj;
        }

        #region vdPoint Members

        public override object ExtrusionVector
        {
            get
            {
                object newVar = Variants.GPoint2Variant(this.Wrapper.ExtrusionVector);
                return newVar;
            }
            set
            {
                this.Wrapper.ExtrusionVector = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(value));
            }
        }

        public object InsertionPoint
        {
            get
            {
                object newVar = Variants.GPoint2Variant(this.Wrapper.InsertionPoint);
                return newVar;
            }
            set
            {
                this.Wrapper.InsertionPoint = Variants.Variant2GPoint(value);
            }
        }

        #endregion
        #region IvdFigure Members

        internal MiviTro.Professional.vdFigures.vdPoint Wrapper
        {
            get
            {
                MiviTro.Professional.vdFigures.vdPoint newVar = (MiviTro.Professional.vdFigures.vdPoint)mObj;
                return newVar;
            }
        }

        #endregion
    }
    /// <summary>
    /// COM wrapper over the engine ellipse, with fill support inherited from cvdFillFigure.
    /// </summary>
    [Guid("B9BD7977-1969-40ec-8A47-12315D11C0C8"), ComVisible(true), ComDefaultInterface(typeof(vdEllipse)), ClassInterface(ClassInterfaceType.None)]
    public class cvdEllipse : cvdFillFigure, vdEllipse
    {
        internal cvdEllipse(MiviTro.Professional.vdFigures.vdEllipse wrapObj)
            : base()
        {
            mObj = wrapObj;
        }

        #region vdEllipse Members

        /// <summary>
        /// Returns the objects points needed to render it in a screening process, using the given parameters.
        /// </summary>
        /// <param name="CurveResolution">0 for curved edges.</param>
        /// <param name="PixelSize">0 for curved edges</param>
        /// <returns>double array containing object's sample points</returns>
        /// <remarks><code>(double[])entity.GetSamplePoints(0,0);</code></remarks>
        public override object GetSamplePoints(int CurveResolution, double PixelSize)
        {
            MiviTro.Geometry.gPoints pts = this.Wrapper.GetSamplePoints(CurveResolution, PixelSize);
            // Converts sample points from ECS to world coordinates before returning them, as the
            // rectangle wrapper does.
            Wrapper.ECSMatrix.Transform(pts);
            object newVar = Variants.GPoints2Variant(pts);
            return newVar;
        }

        public override double Area
        {
            get
            {
                // Orientation-signed area is reported as a magnitude, so it is never negative.
                double newVar = Math.Abs(Wrapper.Area());
                return newVar;
            }
        }

        public object CenterPoint
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.Center);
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
                double newVar = Wrapper.EndAngle;
                return newVar;
            }
            set
            {
                Wrapper.EndAngle = value;
            }
        }

        /// <summary>
        /// Gets or sets the extrusion vector of the object.
        /// </summary>
        /// <value>array of 3 double values, x,y,z double values of extrusion vector of the object</value>
        public override object ExtrusionVector
        {
            get
            {
                object newVar = Variants.GPoint2Variant(Wrapper.ExtrusionVector);
                return newVar;
            }
            set
            {
                Wrapper.ExtrusionVector = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(value));
            }
        }

        public override double Length
        {
            get
            {
                double newVar = Wrapper.Length();
                return newVar;
            }
        }

        public double MajorAngle
        {
            get
            {
                double newVar = Wrapper.MajorAngle;
                return newVar;
            }
            set
            {
                Wrapper.MajorAngle = value;
            }
        }

        public double MajorLength
        {
            get
            {
                double newVar = Wrapper.MajorLength;
                return newVar;
            }
            set
            {
                // Lengths are stored as magnitudes, so setting -3 stores 3. The sign cannot be
                // used to flip the ellipse.
                Wrapper.MajorLength = Math.Abs(value);
            }
        }

        public double MinorLength
        {
            get
            {
                double newVar = Wrapper.MinorLength;
                return newVar;
            }
            set
            {
                // Same rule as MajorLength: a negative value is stored as its absolute value.
                Wrapper.MinorLength = Math.Abs(value);
            }
        }

        public double StartAngle
        {
            get
            {
                double newVar = Wrapper.StartAngle;
                return newVar;
            }
            set
            {
                Wrapper.StartAngle = value;
            }
        }

        /// <summary>
        /// Gets or sets the thickness of the object.
        /// </summary>
        /// <value>thickness of the object</value>
        public override double Thickness
        {
            get
            {
                double newVar = Wrapper.Thickness;
                return newVar;
            }
            set
            {
                Wrapper.Thickness = value;
            }
        }

        #endregion
        #region IvdFigure Members

        internal MiviTro.Professional.vdFigures.vdEllipse Wrapper
        {
            get
            {
                MiviTro.Professional.vdFigures.vdEllipse newVar = (MiviTro.Professional.vdFigures.vdEllipse)mObj;
                return newVar;
            }
        }

        #endregion
    }
    /// <summary>
    /// Collection wrapper for dimension styles. When the document-wide mIgnoreDeleted flag is set,
    /// counting, indexing, enumeration and list walking all skip items marked Deleted.
    /// </summary>
    [Guid("B5F670B8-6946-4258-AFEA-317365D49FBA"), ComVisible(true), ComDefaultInterface(typeof(vdDimstyles)), ClassInterface(ClassInterfaceType.None)]
    public class cvdDimstyles : cvdObject, vdDimstyles, IEnumerable
    {
        internal cvdDimstyles(MiviTro.Professional.vdCollections.vdDimstyles wrapObj)
            : base()
        {
            mObj = wrapObj;
        }

        #region IvdEntities Members
        /// <summary>
        /// Adds a vdDimstyle to the collection with the given Name.If a dimension style exists with the same name then this function returns this 
        /// existing vdDimstyle class.<see cref="vdDimstyle"/>
        /// </summary>
        /// <param name="Name">the name of the new vdDimstyle</param>
        /// <returns><see cref="vdDimstyle"/></returns>
        public vdDimstyle Add(string Name)
        {
            // The engine Add returns an existing style when the name is already taken, so repeated
            // calls with one name wrap the same engine object.
            vdDimstyle newVar = new cvdDimstyle(this.Wrapper.Add(Name));
            return newVar;
        }

        public bool AddItem(vdDimstyle Object)
        {
            // Returns true whatever the engine does with the item. The argument must be a
            // cvdDimstyle.
            this.Wrapper.AddItem((Object as cvdDimstyle).Wrapper);
            return true;
        }


        /// <summary>
        /// Returns the vdDimstyle with the given name.If no vdDimstyle exists with the given name it returns null.<see cref="vdDimstyle"/>
        /// </summary>
        /// <param name="Name">the name of the vdDimstyle</param>
        /// <returns><see cref="vdDimstyle"/></returns>
        public vdDimstyle FindName(string Name)
        {
            MiviTro.Professional.vdPrimaries.vdDimstyle res = this.Wrapper.FindName(Name);
            vdDimstyle newVar;
            // A missing name gives null rather than a wrapper around null.
            if (res == null)
            {
                newVar = null;
            }
            else
            {
                newVar = new cvdDimstyle(res);
            }
            return newVar;
        }

        public IEnumerator GetEnumerator()
        {
            int i = 0;
            // The array is sized from Count, which already excludes deleted items when ignoring
            // them. The filtered copy therefore fills it exactly, with no empty trailing slots.
            Array res = Array.CreateInstance(typeof(object), this.Count);
            foreach (MiviTro.Professional.vdPrimaries.vdDimstyle item in Wrapper)
            {
                // Enumeration works on a snapshot. Styles added or removed after this call are not
                // seen by the returned enumerator.
                if (IgnoreDeleted == false || item.Deleted == false)
                {
                    object resitem = new cvdDimstyle(item);
                    res.SetValue(resitem, i);
                    i++;
                }
            }
            return res.GetEnumerator();
        }

        public bool RemoveItem(vdDimstyle Object)
        {
            bool newVar = this.Wrapper.RemoveItem((Object as cvdDimstyle).Wrapper);
            return newVar;
        }

        /// <summary>
        /// Sets the list pointer to the vdDimstyle.
        /// </summary>
        /// <param name="entity">the vdDimstyle</param>
        /// <returns>A boolean value, True if the operation succeeded, False otherwise.</returns>
        public bool SetPosition(vdDimstyle entity)
        {
            bool newVar = this.Wrapper.ListPosition.SetPosition((entity as cvdDimstyle).Wrapper);
            return newVar;
        }

        public int Count
        {
            get
            {
                // Without the ignore flag this is the engine count. With it, the count is
                // recomputed by a full scan on every call, so loops that call Count each iteration
                // scan repeatedly.
                if (IgnoreDeleted == false)
                    return Wrapper.Count;
                else
                {
                    int i = 0;
                    foreach (MiviTro.Professional.vdPrimaries.vdDimstyle item in Wrapper)
                    {
                        if (item.Deleted == false)
                            i++;
                    }
                    return i;
                }
            }
        }

        private bool IgnoreDeleted
        {
            get
            {
                // Reads a document-wide static flag, so all collections share one setting. A
                // change made elsewhere alters results here between calls.
                return cvdDocument.mIgnoreDeleted;
            }
        }
        /// <summary>
        /// Returns the vdDimstyle in the Index position of the collection.
        /// </summary>
        ///<param name="Index">Specifies the position of the vdDimstyle in the collection</param>
        /// <value><see cref="vdDimstyle"/></value>
        public vdDimstyle this[int Index]
        {
            get
            {
                // When ignoring deleted items, Index counts only live items. Example: with items
                // [A, deleted B, C], index 1 gives C.
                if (IgnoreDeleted)
                {
                    int i = 0;
                    foreach (MiviTro.Professional.vdPrimaries.vdDimstyle item in Wrapper)
                    {
                        if (item.Deleted == false)
                        {
                            if (i == Index)
                                return new cvdDimstyle(item);
                            i++;
                        }
                    }
                }
                // Reached when deleted items are not ignored, or when no live item sits at Index.
                // In both cases the raw engine position is used.
                return new cvdDimstyle(Wrapper[Index]);
            }
        }

        /// <summary>
        /// Returns the last vdDimstyle in the collection.
        /// </summary>
        /// <value><see cref="vdDimstyle"/></value>
        public vdDimstyle Last
        {
            get
            {
                // Last, Next, Previous and Start all move the collection's shared list pointer.
                // Skipping deleted items advances it further, so the pointer ends on the returned
                // item.
                object res = this.Wrapper.ListPosition.Last();
                if (IgnoreDeleted)
                {
                    MiviTro.Professional.vdPrimaries.vdDimstyle item = (res as MiviTro.Professional.vdPrimaries.vdDimstyle);
                    // Walks backwards from the end past deleted items. It returns null if every
                    // item is deleted.
                    while (item != null && item.Deleted == true)
                    {
                        item = this.Wrapper.ListPosition.Previous();
                    }
                    res = item;
                }
                if (res == null)
                    return null;
                return new cvdDimstyle(res as MiviTro.Professional.vdPrimaries.vdDimstyle);
            }
        }

        /// <summary>
        /// Returns the next vdDimstyle in the collection.
        /// </summary>
        /// <value><see cref="vdDimstyle"/></value>
        public vdDimstyle Next
        {
            get
            {
                object res = this.Wrapper.ListPosition.Next();
                if (IgnoreDeleted)
                {
                    MiviTro.Professional.vdPrimaries.vdDimstyle item = (res as MiviTro.Professional.vdPrimaries.vdDimstyle);
                    // Keeps stepping forward until a live item or the end of the list. The pointer
                    // is left on the returned item.
                    while (item != null && item.Deleted == true)
                    {
                        item = this.Wrapper.ListPosition.Next();
                    }
                    res = item;
                }
                if (res == null)
                    return null;
                return new cvdDimstyle(res as MiviTro.Professional.vdPrimaries.vdDimstyle);
            }
        }

        /// <summary>
        /// Returns the previous vdDimstyle in the collection.
        /// </summary>
        /// <value><see cref="vdDimstyle"/></value>
        public vdDimstyle Previous
        {
            get
            {
                object res = this.Wrapper.ListPosition.Previous();
                if (IgnoreDeleted)
                {
                    MiviTro.Professional.vdPrimaries.vdDimstyle item = (res as MiviTro.Professional.vdPrimaries.vdDimstyle);
                    // Keeps stepping back past deleted items, ending at a live item or null.
                    while (item != null && item.Deleted == true)
                    {
                        item = this.Wrapper.ListPosition.Previous();
                    }
                    res = item;
                }
                if (res == null)
                    return null;
                return new cvdDimstyle(res as MiviTro.Professional.vdPrimaries.vdDimstyle);
            }
        }

        /// <summary>
        /// Returns the first vdDimstyle in the collection.
        /// </summary>
        /// <value><see cref="vdDimstyle"/></value>
        public vdDimstyle Start
        {
            get
            {
                object res = this.Wrapper.ListPosition.Start();
                if (IgnoreDeleted)
                {
                    MiviTro.Professional.vdPrimaries.vdDimstyle item = (res as MiviTro.Professional.vdPrimaries.vdDimstyle);
                    // From the first position, steps forward so Start returns the first live item.
                    while (item != null && item.Deleted == true)
                    {
                        item = this.Wrapper.ListPosition.Next();
                    }
                    res = item;
                }
                if (res == null)
                    return null;
                return new cvdDimstyle(res as MiviTro.Professional.vdPrimaries.vdDimstyle);
            }
        }

        #endregion
        #region IvdCollection Members


        internal MiviTro.Professional.vdCollections.vdDimstyles Wrapper
        {
            get
            {
                MiviTro.Professional.vdCollections.vdDimstyles newVar = (MiviTro.Professional.vdCollections.vdDimstyles)mObj;
                return newVar;
            }
        }

        #endregion

    }
    /// <summary>
    /// COM wrapper around a geometry point held directly rather than through the figure base. The
    /// wrapped point can be shared with the code that supplied it.
    /// </summary>
    [Guid("02209453-C8D0-4fff-A365-D662B6EE67DA"), ComVisible(true), ComDefaultInterface(typeof(vdxyz)), ClassInterface(ClassInterfaceType.None)]
    public class cvdxyz : VDrawI5.vdObject, VDrawI5.vdxyz
    {
        protected MiviTro.Geometry.gPoint mObj;
        public cvdxyz()
        {
            mObj = new MiviTro.Geometry.gPoint();
        }
        public cvdxyz(MiviTro.Geometry.gPoint wrapObj)
        {
            // Keeps the given point instance, so changes through this wrapper are visible to
            // whoever else holds that gPoint.
            mObj = wrapObj;
        }
        /// <summary>
        /// Sets each value of the vector.
        /// </summary>
        /// <param name="x">X value of vector</param>
        /// <param name="y">Y valye of vector</param>
        /// <param name="z">Z value of vector</param>
        public void SetValueEx(double x, double y, double z)
        {
            Wrapper.x = x;
            Wrapper.y = y;
            Wrapper.z = z;
        }

        /// <summary>
        /// Transforms coordinates of the vdxyz with the given vdmatrix.
        /// </summary>
        /// <param name="mat">vdmatrix which specifies transformation material</param>
        /// <remarks>The vdmatrix could be get from ActiveDocument.ModelSpace.UserCoordinateSystem.GetWCSMatrix()</remarks>
        public void Transformby(vdmatrix mat)
        {
            MiviTro.Geometry.Matrix m = (mat as cvdmatrix).Wrapper;
            // Transforms in place with CopyFrom, so the point's identity, and any sharing of it,
            // is preserved.
            Wrapper.CopyFrom(m.Transform(Wrapper));
        }

        /// <summary>
        /// Gets the memory info about the object.
        /// </summary>
        /// <value>memory info</value>
        public int objectptr
        {
            get
            {
                // Returns the COM IUnknown pointer of the point as a 32-bit integer.
                int newVar = Marshal.GetIUnknownForObject(Wrapper).ToInt32();
                return newVar;
            }
        }

        /// <summary>
        /// Returns the class name of wrapper object.
        /// </summary>
        /// <value>Class name of wrapper object</value>
        public string ObjectType
        {
            get
            {
                string newVar = this.Wrapper.GetType().Name.ToUpper();
                return newVar;
            }
        }

        /// <summary>
        /// Gets or sets the value of the de vdxyz.
        /// </summary>
        /// <value>Object value containing an 3 element array of x,y,z values</value>
        /// <remarks>This value should be a 3 element array</remarks>
        /// <example>You can set the value of the property giving this array : (2.0,3.0,4.0).It will set the value to v.x=2.0,v.y=3.0,v.z=4.0</example>
        public object Value
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper);
            }
            set
            {
                // Copies into the existing point instead of replacing it, keeping references held
                // elsewhere valid.
                Wrapper.CopyFrom(Variants.Variant2GPoint(value));
            }
        }

        internal MiviTro.Geometry.gPoint Wrapper
        {
            get
            {
                MiviTro.Geometry.gPoint newVar = mObj;
                return newVar;
            }
        }


        /// <summary>
        /// Gets the actual wrapper object.
        /// </summary>
        /// <value>gPoint class</value>
        public object WrapperObject
        {
            get
            {
                return Wrapper;
            }
        }

        /// <summary>
        /// Gets or sets the first element of the de vdxyz.
        /// </summary>
        /// <value>double value x</value>
        public double x
        {
            get
            {
                double newVar = Wrapper.x;
                return newVar;
            }
            set
            {
                Wrapper.x = value;
            }
        }

        /// <summary>
        /// Gets or sets the second element of the de vdxyz.
        /// </summary>
        /// <value>double value y</value>
        public double y
        {
            get
            {
                double newVar = Wrapper.y;
                return newVar;
            }
            set
            {
                Wrapper.y = value;
            }
        }
        /// <summary>
        /// Gets or sets the third element of the de vdxyz.
        /// </summary>
        /// <value>double value z</value>
        public double z
        {
            get
            {
                double newVar = Wrapper.z;
                return newVar;
            }
            set
            {
                Wrapper.z = value;
            }
        }

    }
    /// <summary>
    /// COM wrapper over the engine polyface mesh. Faces are exposed as flat integer groups of five.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComVisible(true), Guid("1964D543-ADF0-4b04-9B71-62018C7C7AD3"), ComDefaultInterface(typeof(vdPolyface))]
    public class cvdPolyface : cvdFigure, vdPolyface
    {
        internal cvdPolyface(MiviTro.Professional.vdFigures.vdPolyface wrapObj)
            : base()
        {
            mObj = wrapObj;
        }
        #region vdPolyface Members



        public override double Area
        {
            get
            {
                double newVar = Math.Abs(this.Wrapper.Area());
                return newVar;
            }
        }

        /// <summary>
        /// Each face is five integers: four vertex indices, then a color. The engine stores the
        /// color zero-based with -1 as a marker, while clients see a one-based index with 256 for
        /// that marker.
        /// </summary>
        public object FaceList
        {
            get
            {
                MiviTro.Professional.vdObjects.vdColor newColor = new MiviTro.Professional.vdObjects.vdColor();
                newColor.Palette = (((this.Wrapper.Document == null) == false) ? this.Wrapper.Document.Palette : new MiviTro.Professional.vdObjects.vdPalette());
                MiviTro.Geometry.Int32Array list = new MiviTro.Geometry.Int32Array();
                // The face list is read in steps of five, so its count is expected to be a
                // multiple of five.
                for (int i = 0; i < Wrapper.FaceList.Count; i += 5)
                {
                    list.AddItem(Wrapper.FaceList[i]);
                    list.AddItem(Wrapper.FaceList[i + 1]);
                    list.AddItem(Wrapper.FaceList[i + 2]);
                    list.AddItem(Wrapper.FaceList[i + 3]);
                    // An engine color of -1 is reported as 256.
                    if (Wrapper.FaceList[i + 4] == -1)
                    {
                        list.AddItem(256);
                    }
                    else
                    {
                        // Other colors shift up by one. An engine value of 4 is reported as 5.
                        list.AddItem(((Wrapper.FaceList[i + 4] + 1)));
                    }
                }
                object res = Variants.Int32Array2Variant(list);
                return res;
            }
            set
            {
                MiviTro.Professional.vdObjects.vdColor newColor = new MiviTro.Professional.vdObjects.vdColor();
                newColor.Palette = (((this.Wrapper.Document == null) == false) ? this.Wrapper.Document.Palette : new MiviTro.Professional.vdObjects.vdPalette());
                MiviTro.Geometry.Int32Array list = Variants.Variant2Int32Array(value);
                // Reverse mapping of the getter: 0 or 256 becomes -1, and other values shift down
                // by one, so 5 becomes 4. A round trip therefore turns 0 into 256.
                for (int i = 0; i < list.Count; i += 5)
                {
                    if (list[i + 4] == 0 || list[i + 4] == 256)
                        list[i + 4] = -1;
                    else
                        list[i + 4] = (short)(-1 + list[i + 4]);
                }
                // The converted array replaces the engine face list as a whole.
                Wrapper.FaceList = list;
            }
        }

        public object VertexList
        {
            get
            {
                object res = Variants.GPoints2Variant(this.Wrapper.VertexList);
                return res;
            }
            set
            {
                // Replaces the whole vertex list. Face indices that refer to positions beyond the
                // new list are not checked here.
                Wrapper.VertexList = Variants.Variant2GPoints(value);
            }
        }

        #endregion
        #region IvdEntity Members

        internal MiviTro.Professional.vdFigures.vdPolyface Wrapper
        {
            get
            {
                MiviTro.Professional.vdFigures.vdPolyface newVar = (MiviTro.Professional.vdFigures.vdPolyface)mObj;
                return newVar;
            }
        }

        #endregion
    }
}
