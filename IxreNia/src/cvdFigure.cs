/*
 * Wraps a library figure object behind the COM-visible vdFigure interface and forwards editing,
 * geometry, style and display calls to it. The constructor stores the library figure in mObj, and
 * Wrapper casts it back on each use. Static factories choose the concrete wrapper subclass in
 * three ways: from a type-name string, from `is` tests in CreateCommonType, or from the exact
 * runtime type name in CreateEx. Results that hold library figures, such as Break, Explode and
 * GetDefaultInterface, go back through Create so that callers always receive the most specific
 * wrapper. Point, index and box arguments pass through the Variants helpers, and the transforms
 * build a Matrix and hand it to Transformby. Several properties map COM enums onto library enums
 * by numeric cast or by a small translation.
 */
using System;
using MiviTro.Professional.Constants;
namespace IxreNia
{
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    /// <summary>
    /// ClassInterfaceType.None stops .NET from generating a class interface, so COM clients reach
    /// this object only through vdFigure, which is named as the default interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(VDrawI5.vdFigure)), ComVisible(true), Guid("03A9B6AF-12CD-4d68-86EA-3D9832DB9B75")]
    public class cvdFigure : cvdPrimary, VDrawI5.vdFigure
    {

        /// <summary>
        /// Does not assign mObj itself, so Wrapper only returns a figure if mObj is set some other
        /// way before any member that uses it is called.
        /// </summary>
        internal cvdFigure()
        {

        }

        internal cvdFigure(MiviTro.Professional.vdPrimaries.vdFigure wrapObj)
        {
            // Wrapper casts this field back to vdFigure on every access, so it must hold a
            // vdFigure or null.
            mObj = wrapObj;
        }

        /// <summary>
        /// Splits a curve between two points. Both ref outputs are set before any check, so a COM
        /// caller gets defined values on every path, including the early false returns.
        /// </summary>
        public bool Break(object p1, object p2, ref VDrawI5.vdFigure thisEntity, ref VDrawI5.vdFigure newEntity)
        {
            newEntity = null;
            // thisEntity refers to the current figure even when the break fails or is not
            // supported.
            thisEntity = cvdFigure.Create(Wrapper);
            MiviTro.Professional.vdFigures.vdCurve vdCurve = Wrapper as MiviTro.Professional.vdFigures.vdCurve;
            // Only vdCurve figures can be broken; any other figure returns false with newEntity
            // null and thisEntity still set.
            if (vdCurve == null)
            {
                return false;
            }
            MiviTro.Geometry.gPoint gPoint = Variants.Variant2GPoint(p1);
            MiviTro.Geometry.gPoint gPoint2 = Variants.Variant2GPoint(p2);

            MiviTro.Professional.vdPrimaries.vdFigure vdFigure = null;
            // The library writes the second piece, if one is created, into vdFigure; a false
            // result leaves newEntity null.
            bool bRet = vdCurve.Break(gPoint, gPoint2, out vdFigure);
            if (!bRet)
                return false;
            // A break can succeed without a second piece, for example when only one end is
            // trimmed, and then newEntity stays null.
            if (vdFigure != null)
            {
                newEntity = cvdFigure.Create(vdFigure);
            }
            // If the library removed the original during the break, thisEntity is cleared so the
            // caller does not keep a deleted figure.
            if (Wrapper.Deleted)
            {
                thisEntity = null;
            }
            return bRet;
        }

        /// <summary>
        /// Builds a new, empty library figure from a type name. ToLower makes the match
        /// case-insensitive, so "vdLine" and "VDLINE" both give a cvdLine. Attribute definitions
        /// and attributes share the cvdAttrib wrapper. Unknown names return null, and a null
        /// argument throws when ToLower is called.
        /// </summary>
        public static cvdFigure Create(string primarytype)
        {
            switch (primarytype.ToLower())
            {
                case "vdattribdef":
                    return new cvdAttrib(new MiviTro.Professional.vdFigures.vdAttribDef());
                case "vdattrib":
                    return new cvdAttrib(new MiviTro.Professional.vdFigures.vdAttrib());
                case "vdimage":
                    return new cvdImage(new MiviTro.Professional.vdFigures.vdImage());
                case "vd3dface":
                    return new cvd3DFace(new MiviTro.Professional.vdFigures.vd3DFace());
                case "vdarc":
                    return new cvdArc(new MiviTro.Professional.vdFigures.vdArc());
                case "vdcircle":
                    return new cvdCircle(new MiviTro.Professional.vdFigures.vdCircle());
                case "vddimension":
                    return new cvdDimension(new MiviTro.Professional.vdFigures.vdDimension());
                case "vdellipse":
                    return new cvdEllipse(new MiviTro.Professional.vdFigures.vdEllipse());
                case "vdinsert":
                    return new cvdInsert(new MiviTro.Professional.vdFigures.vdInsert());
                case "vdline":
                    return new cvdLine(new MiviTro.Professional.vdFigures.vdLine());
                case "vdpoint":
                    return new cvdPoint(new MiviTro.Professional.vdFigures.vdPoint());
                case "vdpolyface":
                    return new cvdPolyface(new MiviTro.Professional.vdFigures.vdPolyface());
                case "vdpolyhatch":
                    return new cvdPolyhatch(new MiviTro.Professional.vdFigures.vdPolyhatch());
                case "vdpolyline":
                    return new cvdPolyline(new MiviTro.Professional.vdFigures.vdPolyline());
                case "vdrect":
                    return new cvdRect(new MiviTro.Professional.vdFigures.vdRect());
                case "vdtext":
                    return new cvdText(new MiviTro.Professional.vdFigures.vdText());
                case "vdviewport":
                    return new cvdViewport(new MiviTro.Professional.vdFigures.vdViewport());
            }
            return null;
        }

        /// <summary>
        /// Main entry for wrapping library results. A library object that already implements
        /// VDrawI5.vdFigure is returned unchanged, with no new wrapper; null gives null; anything
        /// else goes to CreateEx.
        /// </summary>
        public static VDrawI5.vdFigure Create(MiviTro.Professional.vdPrimaries.vdFigure wrapObj)
        {
            if (wrapObj == null)
                return null;
            if (wrapObj is VDrawI5.vdFigure)
                return wrapObj as VDrawI5.vdFigure;
            return cvdFigure.CreateEx(wrapObj);
        }

        /// <summary>
        /// Picks a wrapper with `is` tests, so the first test that matches wins. A class derived
        /// from a listed type, for example one derived from vdLine, gets that type's wrapper. Proxy
        /// figures get cvdProxyFigure, and any other figure falls back to the generic cvdFigure.
        /// </summary>
        public static cvdFigure CreateCommonType(MiviTro.Professional.vdPrimaries.vdFigure wrapObj)
        {
            if (wrapObj == null)
                return null;
            if (wrapObj is MiviTro.Professional.vdFigures.vdAttribDef)
                return new cvdAttrib(wrapObj as MiviTro.Professional.vdFigures.vdAttribDef);
            if (wrapObj is MiviTro.Professional.vdFigures.vdAttrib)
                return new cvdAttrib(wrapObj as MiviTro.Professional.vdFigures.vdAttrib);
            if (wrapObj is MiviTro.Professional.vdFigures.vdImage)
                return new cvdImage(wrapObj as MiviTro.Professional.vdFigures.vdImage);
            if (wrapObj is MiviTro.Professional.vdFigures.vd3DFace)
                return new cvd3DFace(wrapObj as MiviTro.Professional.vdFigures.vd3DFace);
            if (wrapObj is MiviTro.Professional.vdFigures.vdArc)
                return new cvdArc(wrapObj as MiviTro.Professional.vdFigures.vdArc);
            if (wrapObj is MiviTro.Professional.vdFigures.vdCircle)
                return new cvdCircle(wrapObj as MiviTro.Professional.vdFigures.vdCircle);
            if (wrapObj is MiviTro.Professional.vdFigures.vdDimension)
                return new cvdDimension(wrapObj as MiviTro.Professional.vdFigures.vdDimension);
            if (wrapObj is MiviTro.Professional.vdFigures.vdEllipse)
                return new cvdEllipse(wrapObj as MiviTro.Professional.vdFigures.vdEllipse);
            if (wrapObj is MiviTro.Professional.vdFigures.vdInsert)
                return new cvdInsert(wrapObj as MiviTro.Professional.vdFigures.vdInsert);
            if (wrapObj is MiviTro.Professional.vdFigures.vdLine)
                return new cvdLine(wrapObj as MiviTro.Professional.vdFigures.vdLine);
            if (wrapObj is MiviTro.Professional.vdFigures.vdPoint)
                return new cvdPoint(wrapObj as MiviTro.Professional.vdFigures.vdPoint);
            if (wrapObj is MiviTro.Professional.vdFigures.vdPolyface)
                return new cvdPolyface(wrapObj as MiviTro.Professional.vdFigures.vdPolyface);
            if (wrapObj is MiviTro.Professional.vdFigures.vdPolyhatch)
                return new cvdPolyhatch(wrapObj as MiviTro.Professional.vdFigures.vdPolyhatch);
            if (wrapObj is MiviTro.Professional.vdFigures.vdPolyline)
                return new cvdPolyline(wrapObj as MiviTro.Professional.vdFigures.vdPolyline);
            if (wrapObj is MiviTro.Professional.vdFigures.vdRect)
                return new cvdRect(wrapObj as MiviTro.Professional.vdFigures.vdRect);
            if (wrapObj is MiviTro.Professional.vdFigures.vdText)
                return new cvdText(wrapObj as MiviTro.Professional.vdFigures.vdText);
            if (wrapObj is MiviTro.Professional.vdFigures.vdViewport)
                return new cvdViewport(wrapObj as MiviTro.Professional.vdFigures.vdViewport);
            if (wrapObj is MiviTro.Serialize.IvdProxyFigure)
                return new cvdProxyFigure(wrapObj);
            return new cvdFigure(wrapObj);
        }

        /// <summary>
        /// Matches the exact runtime type name, case-sensitively, rather than the type hierarchy. A
        /// subclass of vdLine with its own name therefore misses every case here and becomes a
        /// proxy or generic cvdFigure, although CreateCommonType would give it a cvdLine.
        /// </summary>
        public static cvdFigure CreateEx(MiviTro.Professional.vdPrimaries.vdFigure wrapObj)
        {
            if (wrapObj == null)
                return null;
            switch (wrapObj.GetType().Name)
            {
                case "vdAttribDef":
                    return new cvdAttrib(wrapObj as MiviTro.Professional.vdFigures.vdAttribDef);
                case "vdAttrib":
                    return new cvdAttrib(wrapObj as MiviTro.Professional.vdFigures.vdAttrib);
                case "vdImage":
                    return new cvdImage(wrapObj as MiviTro.Professional.vdFigures.vdImage);
                case "vd3DFace":
                    return new cvd3DFace(wrapObj as MiviTro.Professional.vdFigures.vd3DFace);
                case "vdArc":
                    return new cvdArc(wrapObj as MiviTro.Professional.vdFigures.vdArc);
                case "vdCircle":
                    return new cvdCircle(wrapObj as MiviTro.Professional.vdFigures.vdCircle);
                case "vdDimension":
                    return new cvdDimension(wrapObj as MiviTro.Professional.vdFigures.vdDimension);
                case "vdEllipse":
                    return new cvdEllipse(wrapObj as MiviTro.Professional.vdFigures.vdEllipse);
                case "vdInsert":
                    return new cvdInsert(wrapObj as MiviTro.Professional.vdFigures.vdInsert);
                case "vdLine":
                    return new cvdLine(wrapObj as MiviTro.Professional.vdFigures.vdLine);
                case "vdPoint":
                    return new cvdPoint(wrapObj as MiviTro.Professional.vdFigures.vdPoint);
                case "vdPolyface":
                    return new cvdPolyface(wrapObj as MiviTro.Professional.vdFigures.vdPolyface);
                case "vdPolyhatch":
                    return new cvdPolyhatch(wrapObj as MiviTro.Professional.vdFigures.vdPolyhatch);
                case "vdPolyline":
                    return new cvdPolyline(wrapObj as MiviTro.Professional.vdFigures.vdPolyline);
                case "vdRect":
                    return new cvdRect(wrapObj as MiviTro.Professional.vdFigures.vdRect);
                case "vdText":
                    return new cvdText(wrapObj as MiviTro.Professional.vdFigures.vdText);
                case "vdViewport":
                    return new cvdViewport(wrapObj as MiviTro.Professional.vdFigures.vdViewport);
            }
            if (wrapObj is MiviTro.Serialize.IvdProxyFigure)
                return new cvdProxyFigure(wrapObj);
            return new cvdFigure(wrapObj);
        }

        /// <summary>
        /// Draws the grips straight onto the document's active render. If a draw session is already
        /// running, the caller owns it and this method only adds to it; otherwise the method starts
        /// its own session and ends and refreshes it afterwards.
        /// </summary>
        public void DrawGrips()
        {
            MiviTro.Professional.vdObjects.vdDocument doc = this.Wrapper.Document;
            bool bStarted = doc.ActiveActionRender.Started;
            if (!bStarted)
                doc.ActiveActionRender.StartDraw(true);

            // The previous mix mode and black-and-white flag are saved here so they can be
            // restored after drawing, and COPYPEN is set for the grips.
            MiviTro.Render.GDIDraw.drawingMode mod = doc.ActiveActionRender.SetMixMode(MiviTro.Render.GDIDraw.drawingMode.COPYPEN);
            bool cr = doc.ActiveActionRender.IsBlackAndWhite;

            // Colour output is forced so grips appear in GripColor even on a monochrome render.
            doc.ActiveActionRender.IsBlackAndWhite = false;
            doc.ActiveActionRender.PushPenstyle(doc.ActiveActionRender.GlobalProperties.GripColor);
            // The clip and pen pushes must be popped in reverse order, as below, or later drawing
            // would inherit this clip or pen.
            doc.ActiveActionRender.PushClipPerigram(new MiviTro.Geometry.Matrix(), null);
            this.Wrapper.DrawGrips(doc.ActiveActionRender);
            doc.ActiveActionRender.PopClipPerigram();
            doc.ActiveActionRender.PopPenstyle();

            doc.ActiveActionRender.IsBlackAndWhite = cr;
            doc.ActiveActionRender.SetMixMode(mod);

            // Only a session started here is ended and refreshed; ending a caller's session would
            // cut off its drawing.
            if (!bStarted)
            {
                doc.ActiveActionRender.EndDraw();
                doc.ActiveActionRender.Refresh();
            }
        }
        /// <summary>
        /// Explodes the figure into its component figures. A null or empty result returns null and
        /// leaves the original untouched.
        /// </summary>
        public object Explode(bool KeepEntity)
        {
            MiviTro.Professional.vdCollections.vdEntities ents = this.Wrapper.Explode();
            if (ents == null || ents.Count == 0)
                return null;
            // The pieces are added to the owner, and the original deleted, only when the owner is
            // an entities collection. Otherwise KeepEntity has no effect and the pieces are
            // returned without being added anywhere.
            MiviTro.Professional.vdCollections.vdEntities owner = this.Wrapper.Owner as MiviTro.Professional.vdCollections.vdEntities;
            if (owner != null)
            {
                if (!KeepEntity)
                    Wrapper.Deleted = true;
                foreach (MiviTro.Professional.vdPrimaries.vdFigure item in ents)
                {
                    owner.AddItem(item);
                }
            }
            // The array is typed as vdFigure rather than object, and each element is wrapped
            // through Create so it has its specific wrapper type.
            Array arrRet = Array.CreateInstance(typeof(VDrawI5.vdFigure), ents.Count);
            int ind = 0;
            foreach (MiviTro.Professional.vdPrimaries.vdFigure item in ents)
            {
                arrRet.SetValue(cvdFigure.Create(item), ind);
                ind++;
            }
            return arrRet;
        }
        public object GetBoundingBox()
        {
            return Variants.Box2variant(Wrapper.BoundingBox);
        }
        /// <summary>
        /// Returns a fresh wrapper from Create, so a generic cvdFigure that holds a line comes back
        /// as a cvdLine.
        /// </summary>
        public override object GetDefaultInterface()
        {
            return cvdFigure.Create(Wrapper);
        }
        /// <summary>
        /// Only curves and polyhatches can be meshed, using the given number of curve segments; any
        /// other figure returns null unless a subclass overrides this.
        /// </summary>
        public virtual VDrawI5.vdPolyface GetPolyFace(int numCurveSegmnets)
        {
            if (Wrapper is MiviTro.Professional.vdFigures.vdCurve)
                return new cvdPolyface((Wrapper as MiviTro.Professional.vdFigures.vdCurve).ToMesh(numCurveSegmnets));
            if (Wrapper is MiviTro.Professional.vdFigures.vdPolyhatch)
                return new cvdPolyface((Wrapper as MiviTro.Professional.vdFigures.vdPolyhatch).ToMesh(numCurveSegmnets));
            return null;
        }
        /// <summary>
        /// The base figure has no sample points and returns an empty array rather than null.
        /// </summary>
        public virtual object GetSamplePoints(int CurveResolution, double PixelSize)
        {
            return new object[0];
        }
        public object IntersectWith(VDrawI5.vdFigure pEntity, VDrawI5.VdConstInters intersectOption)
        {
            MiviTro.Geometry.gPoints gPoints = new MiviTro.Geometry.gPoints();
            // The other figure's WrapperObject must be a library vdFigure. The option is converted
            // by numeric cast, so the COM and library enum values have to match.
            bool bRes = this.Wrapper.IntersectWith(pEntity.WrapperObject as MiviTro.Professional.vdPrimaries.vdFigure, (VdConstInters)intersectOption, gPoints);
            // No intersection gives null, not an empty array.
            if (!bRes)
                return null;
            return Variants.GPoints2Variant(gPoints);
        }
        public void Invalidate()
        {
            Wrapper.Invalidate();
        }
        /// <summary>
        /// Only the difference between the points matters: moving from (1,1,0) to (4,5,0)
        /// translates the figure by (3,4,0).
        /// </summary>
        public void Move(object FromPoint, object ToPoint)
        {
            MiviTro.Geometry.gPoint basePt = Variants.Variant2GPoint(FromPoint);
            MiviTro.Geometry.gPoint offset = Variants.Variant2GPoint(ToPoint);
            MiviTro.Geometry.Matrix m = new MiviTro.Geometry.Matrix();
            m.TranslateMatrix(offset - basePt);
            this.Wrapper.Transformby(m);
        }
        public void MoveGripPointsAt(object Indexes, double dx, double dy, double dz)
        {
            // The same dx, dy and dz offset is applied to every grip whose index is listed.
            MiviTro.Geometry.Int32Array indxs = Variants.Variant2Int32Array(Indexes);
            this.Wrapper.MoveGripPointsAt(indxs, dx, dy, dz);
        }
        /// <summary>
        /// Rotates about the Z axis through BasePoint: the steps move BasePoint to the origin,
        /// rotate, and move back, so BasePoint itself stays fixed.
        /// </summary>
        public void Rotate(object BasePoint, double RotAngle)
        {
            MiviTro.Geometry.Matrix m = new MiviTro.Geometry.Matrix();
            MiviTro.Geometry.gPoint basePt = Variants.Variant2GPoint(BasePoint);
            MiviTro.Geometry.gPoint offset = new MiviTro.Geometry.gPoint(-basePt.x, -basePt.y, -basePt.z);
            m.TranslateMatrix(offset);
            m.RotateZMatrix(RotAngle);
            m.TranslateMatrix(basePt);
            this.Wrapper.Transformby(m);

        }
        /// <summary>
        /// Scales uniformly in x, y and z about BasePoint using the same move, transform, move back
        /// sequence as Rotate. With base (1,1,0) and factor 2, the point (2,1,0) goes to (3,1,0).
        /// </summary>
        public void Scale(object BasePoint, double ScaleFactor)
        {
            MiviTro.Geometry.Matrix m = new MiviTro.Geometry.Matrix();
            MiviTro.Geometry.gPoint basePt = Variants.Variant2GPoint(BasePoint);
            MiviTro.Geometry.gPoint offset = new MiviTro.Geometry.gPoint(-basePt.x, -basePt.y, -basePt.z);
            m.TranslateMatrix(offset);
            m.ScaleMatrix(ScaleFactor, ScaleFactor, ScaleFactor);
            m.TranslateMatrix(basePt);
            this.Wrapper.Transformby(m);
        }
        public void ScaleEntity(object BasePoint, double ScaleFactor)
        {
            Scale(BasePoint, ScaleFactor);
        }
        public void Transformby(VDrawI5.vdmatrix mat)
        {
            // The matrix must be a cvdmatrix; any other vdmatrix implementation gives null from
            // the cast and the call fails.
            Wrapper.Transformby((mat as cvdmatrix).Wrapper);
        }
        /// <summary>
        /// The base figure reports no area; subclasses with a measurable area override this.
        /// </summary>
        public virtual double Area
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// The base figure always reports the +Z axis (0,0,1), and its setter discards the value.
        /// </summary>
        public virtual object ExtrusionVector
        {
            get
            {
                return Variants.GPoint2Variant(new MiviTro.Geometry.gPoint(0, 0, 1));
            }
            set
            {

            }
        }
        public object Grips
        {
            get
            {
                return Variants.GPoints2Variant(this.Wrapper.GetGripPoints());
            }
        }
        /// <summary>
        /// Maps the three-state COM value onto two library flags. Off hides the figure and leaves
        /// HighLight alone; On sets HighLight and leaves visibility alone; any other value makes
        /// the figure visible and clears HighLight.
        /// </summary>
        public VDrawI5.VdConstHighLight HighLight
        {
            set
            {
                if (value == VDrawI5.VdConstHighLight.VdHighLightOff)
                {
                    Wrapper.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;
                }
                else if (value == VDrawI5.VdConstHighLight.VdHighLightOn)
                {
                    Wrapper.HighLight = true;
                }
                else
                {
                    Wrapper.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible;
                    Wrapper.HighLight = false;
                }
            }
            get
            {
                // Invisibility is checked first, so a figure that is both hidden and highlighted
                // reads back as Off.
                if (Wrapper.visibility == MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible)
                    return VDrawI5.VdConstHighLight.VdHighLightOff;
                if (Wrapper.HighLight)
                    return VDrawI5.VdConstHighLight.VdHighLightOn; 
                return VDrawI5.VdConstHighLight.VdHighLightNone;
            }
        }
        public VDrawI5.vdLayer LayerEntity
        {
            get
            {
                // Each read returns a new layer wrapper, so two reads are not the same object.
                return new cvdLayer(Wrapper.Layer);
            }
        }
        public string LayerName
        {
            get
            {
                return Wrapper.Layer.Name;
            }
            set
            {
                // The comparison ignores case, so a name that differs only in case changes
                // nothing.
                if (string.Compare(value, Wrapper.Layer.Name, true) != 0)
                {
                    MiviTro.Professional.vdPrimaries.vdLayer layer = Wrapper.Document.Layers.FindName(value);
                    // An unknown layer name throws and leaves the current layer unchanged.
                    if (layer == null)
                        throw new MiviTro.Professional.Exceptions.vdGeneralException("Table Name does not exist.");
                    Wrapper.Layer = layer;
                }
            }
        }
        /// <summary>
        /// The base figure has no length; curve subclasses override this.
        /// </summary>
        public virtual double Length 
        {
            get
            {
                return 0;
            }
        }
        public double LineTypeScale
        {
            get
            {
                return Wrapper.LineTypeScale;
            }
            set
            {
                Wrapper.LineTypeScale = value;
            }
        }
        public VDrawI5.VdConstLineWeight LineWeight
        {
            get
            {
                // Converted to and from the library enum by numeric cast, so the two enums must
                // share values.
                return (VDrawI5.VdConstLineWeight)Wrapper.LineWeight;
            }
            set
            {
                Wrapper.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)value;
            }
        }
        public VDrawI5.vdColor PenColor
        {
            get
            {
                // Each read wraps the current pen colour in a new cvdColor.
                return new cvdColor(Wrapper.PenColor);
            }
        }
        public VDrawI5.VdConstPen PenStyle
        {
            get
            {
                // Converts the library line type to a VDF pen index. Negative indexes are shifted
                // by 1000, so -1 is reported as 999 and -2 as 998.
                int ret = OpenVDF.StreamReader.ConvertToVDF(Wrapper.LineType, Wrapper.Document.LineTypes);
                if (ret < 0)
                    ret = 1000 + ret;
                return (VDrawI5.VdConstPen)ret;
            }
            set
            {
                int st = 0;
                // The setter undoes that shift for 999 and 998 only; other values are passed to
                // ConvertFromVDF as they are.
                if ((int)value == 999)
                {
                    st = -1;
                }
                else if ((int)value == 998)
                {
                    st = -2;
                }
                else
                {
                    st = (int)value;
                }
                Wrapper.LineType = OpenVDF.StreamReader.ConvertFromVDF(st, Wrapper.Document.LineTypes);
            }
        }
        public double PenWidth
        {
            get
            {
                return Wrapper.PenWidth;
            }
            set
            {
                Wrapper.PenWidth = value;
            }
        }
        public bool ShowGrips
        {
            get
            {
                return Wrapper.ShowGrips;
            }
            set
            {
                Wrapper.ShowGrips = value;
            }
        }
        /// <summary>
        /// The base figure has no thickness: the getter returns 0 and the setter discards the
        /// value.
        /// </summary>
        public virtual double Thickness
        {
            get
            {
                return 0;
            }
            set
            {

            }
        }
        public string ToolTip
        {
            get
            {
                return Wrapper.ToolTip;
            }
            set
            {
                Wrapper.ToolTip = value;
            }
        }
        public string URL
        {
            get
            {
                return Wrapper.URL;
            }
            set
            {
                Wrapper.URL = value;
            }
        }
        public bool Visible
        {
            get
            {
                return Wrapper.IsVisible();
            }
        }
        /// <summary>
        /// Three checks run in order and stop at the first that fails: the figure must be visible,
        /// its bounding box must pass the active render's boundary clip, and it must be visible in
        /// the 3D section for a fresh matrix.
        /// </summary>
        public bool VisibleOnScreen
        {
            get
            {
                if (!Wrapper.IsVisible())
                    return false;
                if (!Wrapper.Document.ActiveActionRender.IsBoundaryClip(Wrapper.BoundingBox))
                    return false;     
                return Wrapper.Is3dSectionVisible(new MiviTro.Geometry.Matrix());
            }
        }

        /// <summary>
        /// Casts mObj on each access. A null mObj gives null, and an mObj of another type throws
        /// InvalidCastException.
        /// </summary>
        internal MiviTro.Professional.vdPrimaries.vdFigure Wrapper { get { return (MiviTro.Professional.vdPrimaries.vdFigure)mObj; } }
    }
}
