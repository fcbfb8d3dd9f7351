// Stand-in for the missing VDrawI5 COM type library (the drawing objects: vdObject, vdPrimary, vdFigure and the figure interfaces), written from the IxreNia classes that implement it.
using System.Collections;

namespace VDrawI5
{
    /// <summary>
    /// Root of the engine interfaces. vdPrimary, vdDocument and the table, collection and entry
    /// interfaces all derive from it, apart from vdRender, which has no base. objectptr is a C#
    /// int, so it holds a 32-bit value. WrapperObject is typed object, so it must be cast before
    /// use.
    /// </summary>
    public interface vdObject
    {
        int objectptr { get; }
        string ObjectType { get; }
        object WrapperObject { get; }
    }

    /// <summary>
    /// Handle is a settable string and ID a read-only int, and vdDocument.GetFromHandle and
    /// GetFromID return this type. Copy returns the base vdPrimary, so callers cast the copy back
    /// to the concrete interface they need.
    /// </summary>
    public interface vdPrimary : vdObject
    {
        vdPrimary Copy();
        void Erase();
        object GetDefaultInterface();
        void Update();
        /// <summary>
        /// Deleted has a setter as well as there being an Erase method, so the flag can be written
        /// directly in either direction.
        /// </summary>
        bool Deleted { get; set; }
        string Handle { get; set; }
        int ID { get; }
        string Label { get; set; }
        string Type { get; }
        /// <summary>
        /// XProperties is read-only, so extended data is changed through the returned vdXProperties
        /// collection rather than by replacing it.
        /// </summary>
        vdXProperties XProperties { get; }
    }

    /// <summary>
    /// Every drawable interface below derives from this one. Points, vectors and boxes are passed
    /// as object, so the compiler does not check their form.
    /// </summary>
    public interface vdFigure : vdPrimary
    {
        /// <summary>
        /// Break returns bool and hands two figures back through ref parameters, so callers must
        /// pass assignable vdFigure variables, not values.
        /// </summary>
        bool Break(object p1, object p2, ref vdFigure thisEntity, ref vdFigure newEntity);
        void DrawGrips();
        object Explode(bool KeepEntity);
        object GetBoundingBox();
        vdPolyface GetPolyFace(int numCurveSegmnets);
        object GetSamplePoints(int CurveResolution, double PixelSize);
        object IntersectWith(vdFigure pEntity, VdConstInters intersectOption);
        void Invalidate();
        void Move(object FromPoint, object ToPoint);
        /// <summary>
        /// Grip indexes go in here as an untyped object, while vdDocument.GetGripFromPOINT hands
        /// back one index as a short, so the two use different types for an index.
        /// </summary>
        void MoveGripPointsAt(object Indexes, double dx, double dy, double dz);
        void Rotate(object BasePoint, double RotAngle);
        /// <summary>
        /// Scale and ScaleEntity have identical signatures; nothing in the interface tells them
        /// apart.
        /// </summary>
        void Scale(object BasePoint, double ScaleFactor);
        void ScaleEntity(object BasePoint, double ScaleFactor);
        void Transformby(vdmatrix mat);
        double Area { get; }
        object ExtrusionVector { get; set; }
        object Grips { get; }
        VdConstHighLight HighLight { get; set; }
        /// <summary>
        /// LayerEntity is read-only and LayerName is settable, so moving a figure to another layer
        /// goes through the name.
        /// </summary>
        vdLayer LayerEntity { get; }
        string LayerName { get; set; }
        double Length { get; }
        double LineTypeScale { get; set; }
        VdConstLineWeight LineWeight { get; set; }
        /// <summary>
        /// PenColor has no setter, so a colour change goes through the returned vdColor's own
        /// setters or its CopyFrom.
        /// </summary>
        vdColor PenColor { get; }
        VdConstPen PenStyle { get; set; }
        double PenWidth { get; set; }
        bool ShowGrips { get; set; }
        double Thickness { get; set; }
        string ToolTip { get; set; }
        string URL { get; set; }
        /// <summary>
        /// Visible and VisibleOnScreen are get-only; no member of this interface sets them.
        /// </summary>
        bool Visible { get; }
        bool VisibleOnScreen { get; }
    }

    public interface vdLine : vdFigure
    {
        object EndPoint { get; set; }
        object StartPoint { get; set; }
    }

    /// <summary>
    /// vdArc, vdCircle, vdEllipse, vdRect, vdPolyline and vdPolyhatch each repeat the same fill
    /// group, and vdImage inherits it through vdRect. A change to that group must be made in all
    /// six declarations.
    /// </summary>
    public interface vdArc : vdFigure
    {
        object CenterPoint { get; set; }
        double EndAngle { get; set; }
        double Radius { get; set; }
        double StartAngle { get; set; }
        // from cvdFillFigure
        vdHatchPattern GetHatchPattern();
        void SetHatchPattern(vdHatchPattern pattern);
        bool DrawPatternMethod2 { get; set; }
        /// <summary>
        /// FillBkColor and FillColor are read-only like PenColor, so fill colours are edited
        /// through the returned vdColor objects.
        /// </summary>
        vdColor FillBkColor { get; }
        vdColor FillColor { get; }
        VdConstFill FillMode { get; set; }
        double hatchAngle { get; set; }
        string hatchBlock { get; set; }
        double hatchScale { get; set; }
        bool ShowBoundary { get; set; }
        int SolidFillTransparency { get; set; }
    }

    public interface vdCircle : vdFigure
    {
        object CenterPoint { get; set; }
        double Radius { get; set; }
        // from cvdFillFigure
        vdHatchPattern GetHatchPattern();
        void SetHatchPattern(vdHatchPattern pattern);
        bool DrawPatternMethod2 { get; set; }
        vdColor FillBkColor { get; }
        vdColor FillColor { get; }
        VdConstFill FillMode { get; set; }
        double hatchAngle { get; set; }
        string hatchBlock { get; set; }
        double hatchScale { get; set; }
        bool ShowBoundary { get; set; }
        int SolidFillTransparency { get; set; }
    }

    public interface vdEllipse : vdFigure
    {
        object CenterPoint { get; set; }
        double EndAngle { get; set; }
        double MajorAngle { get; set; }
        double MajorLength { get; set; }
        double MinorLength { get; set; }
        double StartAngle { get; set; }
        // from cvdFillFigure
        vdHatchPattern GetHatchPattern();
        void SetHatchPattern(vdHatchPattern pattern);
        bool DrawPatternMethod2 { get; set; }
        vdColor FillBkColor { get; }
        vdColor FillColor { get; }
        VdConstFill FillMode { get; set; }
        double hatchAngle { get; set; }
        string hatchBlock { get; set; }
        double hatchScale { get; set; }
        bool ShowBoundary { get; set; }
        int SolidFillTransparency { get; set; }
    }

    public interface vdRect : vdFigure
    {
        double Height { get; set; }
        object InsertionPoint { get; set; }
        double Rotation { get; set; }
        double Width { get; set; }
        // from cvdFillFigure
        vdHatchPattern GetHatchPattern();
        void SetHatchPattern(vdHatchPattern pattern);
        bool DrawPatternMethod2 { get; set; }
        vdColor FillBkColor { get; }
        vdColor FillColor { get; }
        VdConstFill FillMode { get; set; }
        double hatchAngle { get; set; }
        string hatchBlock { get; set; }
        double hatchScale { get; set; }
        bool ShowBoundary { get; set; }
        int SolidFillTransparency { get; set; }
    }

    /// <summary>
    /// Inherits vdRect, so an image has a rectangle's insertion point, width, height, rotation and
    /// fill group, plus its own file name, scale, display mode and clip boundary.
    /// </summary>
    public interface vdImage : vdRect
    {
        object ClipBoundary { get; set; }
        VdConstImg Display { get; set; }
        string ImageFileName { get; set; }
        double ImageScale { get; set; }
    }

    public interface vdPolyline : vdFigure
    {
        /// <summary>
        /// AppendVertex and SetVertexAt report success as bool, while InsertVertex and RemoveVertex
        /// return nothing.
        /// </summary>
        bool AppendVertex(object point);
        void FilletRadius(double Radius);
        void FilletRadiusAtIndex(double Radius, int Index);
        bool GetBoundaryPolyFromPoint(object origin, double equality);
        /// <summary>
        /// Bulges can be read and written one index at a time here, or all at once through the
        /// untyped BulgeList.
        /// </summary>
        double GetBulge(int Index);
        object GetNearestPoint(object FromPoint);
        int GetNumVerticies();
        object GetVertexAt(int VertexNumber);
        void InsertVertex(int IndexAfter, object vertex);
        void RemoveVertex(int Index);
        void Reverse();
        int SegmentIndexFromPoint(object point, double equality);
        void SetBulge(int Index, double Value);
        bool SetVertexAt(int VertexNumber, object CoordPoint);
        bool Union(vdFigure withFigure);
        object BulgeList { get; set; }
        bool CLOCKWISE { get; }
        VdConstPlineFlag flag { get; set; }
        VdConstSplineFlag SPlineFlag { get; set; }
        object VertexList { get; set; }
        // from cvdFillFigure
        vdHatchPattern GetHatchPattern();
        void SetHatchPattern(vdHatchPattern pattern);
        bool DrawPatternMethod2 { get; set; }
        vdColor FillBkColor { get; }
        vdColor FillColor { get; }
        VdConstFill FillMode { get; set; }
        double hatchAngle { get; set; }
        string hatchBlock { get; set; }
        double hatchScale { get; set; }
        bool ShowBoundary { get; set; }
        int SolidFillTransparency { get; set; }
    }

    /// <summary>
    /// A hatch holds polyline paths. AddPolyPath takes an int combine mode and an untyped vertex
    /// array and returns a vdPolyline. The indexer, Count and GetEnumerator read the paths back.
    /// </summary>
    public interface vdPolyhatch : vdFigure
    {
        vdPolyline AddPolyPath(int CombineMode, object VertexArray);
        void EraseAll();
        IEnumerator GetEnumerator();
        object CombineList { get; set; }
        int Count { get; }
        vdPolyline this[int Index] { get; }
        // from cvdFillFigure
        vdHatchPattern GetHatchPattern();
        void SetHatchPattern(vdHatchPattern pattern);
        bool DrawPatternMethod2 { get; set; }
        vdColor FillBkColor { get; }
        vdColor FillColor { get; }
        VdConstFill FillMode { get; set; }
        double hatchAngle { get; set; }
        string hatchBlock { get; set; }
        double hatchScale { get; set; }
        bool ShowBoundary { get; set; }
        int SolidFillTransparency { get; set; }
    }

    /// <summary>
    /// FaceList and VertexList are both untyped, matching the two arguments of AddPolyFace on
    /// vdEntities and vdBlock.
    /// </summary>
    public interface vdPolyface : vdFigure
    {
        object FaceList { get; set; }
        object VertexList { get; set; }
    }

    public interface vdPoint : vdFigure
    {
        object InsertionPoint { get; set; }
    }

    public interface vdText : vdFigure
    {
        object GetTextBox();
        object AlignmentPoint { get; set; }
        VdConstTextstyleFlag flag { get; set; }
        double Height { get; set; }
        VdConstHorJust HorJustify { get; set; }
        object InsertionPoint { get; set; }
        double Rotation { get; set; }
        string StyleName { get; set; }
        string TextString { get; set; }
        VdConstVerJust VerJustify { get; set; }
        double WidthFactor { get; set; }
    }

    /// <summary>
    /// Extends vdText, so an attribute also has text, height, style and justification. Its own four
    /// members match the visibility flag, tag, prompt and value that AddAttrib takes.
    /// </summary>
    public interface vdAttrib : vdText
    {
        bool InVisibleMode { get; set; }
        string PromptString { get; set; }
        string TagString { get; set; }
        string ValueString { get; set; }
    }

    public interface vdDimension : vdFigure
    {
        /// <summary>
        /// HasOverWriteValue, GetDimOverWriteValue and SetDimOverWriteValue share one key type,
        /// VdConstDimOverWrite, and the values travel as untyped objects.
        /// </summary>
        object GetDimOverWriteValue(VdConstDimOverWrite idtype);
        string GetFormattedText();
        bool HasOverWriteValue(VdConstDimOverWrite idtype);
        void SetDimOverWriteValue(VdConstDimOverWrite idtype, object nvalue);
        object DefPoint1 { get; set; }
        object DefPoint2 { get; set; }
        object DefPoint3 { get; set; }
        object DefPoint4 { get; set; }
        double DimLength { get; }
        string dimText { get; set; }
        VdConstDimType dimType { get; set; }
        object LinePosition { get; set; }
        double Rotation { get; set; }
        string StyleName { get; set; }
        object TextPosition { get; set; }
    }

    /// <summary>
    /// Attributes are reached two ways. By int index, they come through the indexer and Count. By
    /// short index or tag string, they come through GetAttribTagItem, GetAttribValue and
    /// SetAttribValue, with GetNumOfAttributes alongside.
    /// </summary>
    public interface vdInsert : vdFigure
    {
        string GetAttribTagItem(short Index);
        string GetAttribValue(string TagString);
        IEnumerator GetEnumerator();
        int GetNumOfAttributes();
        bool SetAttribValue(string TagString, string ValueString);
        string BlockName { get; set; }
        int Count { get; }
        object InsertionPoint { get; set; }
        vdAttrib this[int Index] { get; }
        double Rotation { get; set; }
        vdmatrix TransformMatrix { get; }
        double Xscale { get; set; }
        double Yscale { get; set; }
        double Zscale { get; set; }
    }

    /// <summary>
    /// A viewport has its own Axis3DRotations, showEdge, TargetPoint, View3DMode, ViewCenter,
    /// ViewSize, Render and Sections, with the same types as the vdLayout members of those names.
    /// </summary>
    public interface vdViewport : vdFigure
    {
        object Axis3DRotations { get; set; }
        vdColor BkColorEx { get; }
        object Center { get; set; }
        string ClipObjHandle { get; set; }
        object FrozenLayerList { get; set; }
        double Height { get; set; }
        vdRender Render { get; }
        vdSectionClips Sections { get; }
        VdConstShowEdge showEdge { get; set; }
        object TargetPoint { get; set; }
        VdConstDrawMode View3DMode { get; set; }
        object ViewCenter { get; set; }
        double ViewSize { get; set; }
        double Width { get; set; }
    }

    /// <summary>
    /// Adds nothing to vdFigure; only the base members apply.
    /// </summary>
    public interface vdProxyFigure : vdFigure { }

    /// <summary>
    /// Adds nothing to vdFigure. It is the type returned by Add3DFace on vdEntities and vdBlock.
    /// </summary>
    public interface vd3DFace : vdFigure { }
}
