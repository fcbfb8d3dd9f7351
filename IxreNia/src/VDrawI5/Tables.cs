// Stand-in for the missing VDrawI5 COM type library (the document, its tables, collections and table entries), written from the IxreNia classes that implement it.
using System.Collections;

namespace VDrawI5
{
    /// <summary>
    /// The document derives from vdObject, not vdPrimary, so it has no Handle or ID of its own. It
    /// looks up primaries through GetFromHandle and GetFromID and exposes every table below as a
    /// property.
    /// </summary>
    public interface vdDocument : vdObject
    {
        void AddPictureToList(string Name, object ByteArray);
        void ClearUndoMem();
        /// <summary>
        /// Memory transfer pairs by signature. SaveToMemory and SaveToCompressMemory hand an object
        /// out and return an int. CreateFromMemory and CreateFromCompressMemory take an object and
        /// an int size. The buffer and its int therefore travel together from one call to the
        /// other.
        /// </summary>
        void CreateFromCompressMemory(object ByteArray, int size);
        void CreateFromMemory(object ByteArray, int size);
        /// <summary>
        /// The string form has an int flag on both sides: SaveToMemoryString takes one, and
        /// CreateFromMemoryString takes one and reports success as bool.
        /// </summary>
        bool CreateFromMemoryString(string MemoryString, int flag);
        /// <summary>
        /// CreateInstance is keyed by VdConstObjectType and CreateNewVdFigure by a name string.
        /// Both return object, so the caller casts the result to the interface it needs.
        /// </summary>
        object CreateInstance(VdConstObjectType ObjectType);
        object CreateNewVdFigure(string FigureName);
        bool ExplodeEx(VdConstExplodeEx Flag);
        /// <summary>
        /// ExportDistributionFiles and SaveAs take the version as VdConstFileVer, whose only member
        /// is vdFileDefault, while ExportToFile takes a plain int version.
        /// </summary>
        object ExportDistributionFiles(string FolderName, string FileExtension, VdConstFileVer CadVer, int Flag);
        bool ExportToFile(string FileName, int FileVersion, object FileProperties);
        string FindFile(string FileName);
        void GarbageCollector();
        /// <summary>
        /// The three hit tests return a vdFigure for an untyped point. GetEntityFromPointEx also
        /// hands back a vdmatrix through ref. GetMouseOverEntity fills an outer figure, an inner
        /// figure and a vdmatrix through ref and returns bool.
        /// </summary>
        vdFigure Get3dEntityFromPOINT(object point);
        object GetBoundExtends();
        vdFigure GetEntityFromPOINT(object point);
        vdFigure GetEntityFromPointEx(object point, ref vdmatrix mat);
        string GetEnvironmentVariable(string variable);
        vdPrimary GetFromHandle(string Handle);
        vdPrimary GetFromID(int ID);
        /// <summary>
        /// Grid and snap spacing are read through two ref doubles the caller must supply, and
        /// written through SetGridSpace and SetSnapSpace with plain values.
        /// </summary>
        void GetGridSpace(ref double xvalue, ref double yvalue);
        /// <summary>
        /// Both parameters are out, so the call assigns the figure and the short grip index
        /// whatever bool it returns.
        /// </summary>
        bool GetGripFromPOINT(object point, out vdFigure entity, out short Index);
        bool GetMouseOverEntity(object point, ref vdFigure Outer, ref vdFigure Inner, ref vdmatrix mat2world);
        void GetSnapSpace(ref double xvalue, ref double yvalue);
        /// <summary>
        /// Returns the general vdObject rather than a concrete interface, so the result is cast
        /// before use.
        /// </summary>
        vdObject GetWrapperObject(object vdfObj);
        bool IsModified();
        bool New();
        /// <summary>
        /// Open takes the window handle as an int and the check flag as a short. New, Open, Save
        /// and SaveAs report success as bool, and FileError is a read-only string.
        /// </summary>
        bool Open(string FileName, int WindowHandleToPlaceCaption, short FileChecking);
        object Purge(string PurgeFlag);
        object RenderToBitmap(int ImageWidth, int ImageHeight, object LowerLeftPoint, object UperRightPoint);
        /// <summary>
        /// RenderToDC takes the device context as an int and the pixel size as shorts, while
        /// RenderToBitmap takes int sizes and returns an untyped object.
        /// </summary>
        void RenderToDC(int destDC, object LowerLeftPoint, object UperRirghtPoint, short destWidthPix, short destHeightPix);
        bool Save();
        bool SaveAs(string FileName, VdConstFileVer CadVer);
        int SaveToCompressMemory(out object ByteArray);
        int SaveToMemory(out object ByteArray);
        string SaveToMemoryString(int flag);
        void SetGridSpace(double xvalue, double yvalue);
        /// <summary>
        /// Modified state has no property: IsModified reads it and SetModifiedFlag writes it.
        /// </summary>
        void SetModifiedFlag(bool Value);
        void SetSnapSpace(double xvalue, double yvalue);
        /// <summary>
        /// The active colours are get-only vdColor objects, so new defaults are written into the
        /// returned objects. The active layer, dimension style, text style, pen and fill mode, by
        /// contrast, have setters.
        /// </summary>
        vdColor ActiveColor { get; }
        string ActiveDimStyle { get; set; }
        vdColor ActiveFillBkColor { get; }
        vdColor ActiveFillColor { get; }
        VdConstFill ActiveFillMode { get; set; }
        string ActiveLayer { get; set; }
        /// <summary>
        /// ActiveLayOut is settable while ActiveLayOutEntities is read-only. Entities and Model are
        /// separate read-only members.
        /// </summary>
        vdLayout ActiveLayOut { get; set; }
        vdEntities ActiveLayOutEntities { get; }
        VdConstPen ActivePenStyle { get; set; }
        double ActivePenWidth { get; set; }
        double ActiveTextHeight { get; set; }
        VdConstHorJust ActiveTextHorJustify { get; set; }
        string ActiveTextStyle { get; set; }
        VdConstVerJust ActiveTextVerJustify { get; set; }
        /// <summary>
        /// Angle and length units each pair an enum mode with a short precision: Aunits with
        /// Auprec, and Lunits with Luprec.
        /// </summary>
        double Angbase { get; set; }
        VdConstAngDir Angdir { get; set; }
        VdConstAunits Aunits { get; set; }
        short Auprec { get; set; }
        object Axis3DRotations { get; set; }
        object BasePoint { get; set; }
        short BlockColorOper { get; set; }
        /// <summary>
        /// Every table and collection here is a get-only property, so each is edited through its
        /// own members rather than replaced.
        /// </summary>
        vdBlocks Blocks { get; }
        VdConstLineWeight DefaultLineWeight { get; set; }
        vdDimstyles DimStyles { get; }
        vdEntities Entities { get; }
        string FileError { get; }
        string FileName { get; set; }
        object FileProperties { get; set; }
        string FileVersion { get; set; }
        double FocalLength { get; set; }
        bool GridMode { get; set; }
        VdConstGripBlock GripBlock { get; set; }
        VdConstGripSnap GripSnap { get; set; }
        vdHatchPatterns HatchPatterns { get; }
        int IDCount { get; }
        bool IgnoreDeleted { get; set; }
        vdImages Images { get; }
        bool KeepAttributeHeight { get; set; }
        object LastPoint { get; }
        vdLayers Layers { get; }
        vdLayouts LayOuts { get; }
        double LensAngle { get; set; }
        vdLights Lights { get; }
        object Limits { get; set; }
        vdLineTypes LineTypes { get; }
        double LineTypeScale { get; set; }
        VdConstLWDisplay LineWeightDisplay { get; set; }
        VdConstLunits Lunits { get; set; }
        short Luprec { get; set; }
        bool MirrorText { get; set; }
        vdLayout Model { get; }
        double OriginX { get; set; }
        double OriginY { get; set; }
        bool OrthoMode { get; set; }
        int OsnapMode { get; set; }
        vdPalette Palette { get; }
        VdConstPerspectiveMod PerspectiveMod { get; set; }
        /// <summary>
        /// PixelSize and ViewWidth are get-only, while ViewSize is settable.
        /// </summary>
        double PixelSize { get; }
        bool PolarTrack { get; set; }
        double PolarTrackAngle { get; set; }
        vdPrint Printer { get; }
        int PtMode { get; set; }
        double PtSize { get; set; }
        vdSelections Selections { get; }
        VdConstShowEdge showEdge { get; set; }
        double SnapAngle { get; set; }
        object SnapBase { get; set; }
        VdConstSnapIso SnapIso { get; set; }
        bool SnapMode { get; set; }
        VdConstSnapStyle SnapStyle { get; set; }
        string SupportPath { get; set; }
        object TargetPoint { get; set; }
        vdTextstyles TextStyles { get; }
        VdConstDrawMode View3DMode { get; set; }
        double ViewSize { get; set; }
        double ViewWidth { get; }
    }

    /// <summary>
    /// Layouts are vdPrimary, so unlike the document they have handles and IDs. They repeat the
    /// document's Axis3DRotations, FocalLength, LensAngle, Limits, PerspectiveMod, showEdge,
    /// TargetPoint, View3DMode and ViewSize, with the same types.
    /// </summary>
    public interface vdLayout : vdPrimary
    {
        object GetBoundingBox();
        /// <summary>
        /// The point and boundary transforms rewrite an untyped value in place through ref, using
        /// int codes for the source and target spaces. TransEntity returns nothing, so its effect
        /// can only show in the figure passed in.
        /// </summary>
        void Rp2World(ref object point);
        void TransBoundary(ref object Boundary, int from, int to);
        void TransEntity(vdFigure entity, int from, int to);
        void TransPoint(ref object point, int from, int to);
        vdViewport ActiveViewPort { get; set; }
        object Axis3DRotations { get; set; }
        vdColor BkColorEx { get; }
        double Elevation { get; set; }
        vdEntities Entities { get; }
        double FocalLength { get; set; }
        double LensAngle { get; set; }
        object Limits { get; set; }
        vdmatrix Matrix { get; }
        string Name { get; set; }
        VdConstPerspectiveMod PerspectiveMod { get; set; }
        vdPrint Printer { get; }
        vdRender Render { get; }
        vdSectionClips Sections { get; }
        VdConstShowEdge showEdge { get; set; }
        VdConstSpaceMode SpaceMode { get; set; }
        object TargetPoint { get; set; }
        VdConstDrawMode View3DMode { get; set; }
        object ViewCenter { get; set; }
        double ViewSize { get; set; }
    }

    /// <summary>
    /// A layer has PenColor, PenStyle and LineWeight with the same types as the vdFigure members of
    /// those names. Frozen and Lock are plain settable flags.
    /// </summary>
    public interface vdLayer : vdPrimary
    {
        bool Frozen { get; set; }
        string LayerName { get; set; }
        VdConstLineWeight LineWeight { get; set; }
        bool Lock { get; set; }
        vdColor PenColor { get; }
        VdConstPen PenStyle { get; set; }
    }

    /// <summary>
    /// FontFullName is the only get-only member of a text style; every other member is settable.
    /// </summary>
    public interface vdTextstyle : vdPrimary
    {
        string BigFontFile { get; set; }
        short Extra { get; set; }
        VdConstTextstyleFlag flag { get; set; }
        string FontFile { get; set; }
        string FontFullName { get; }
        double Height { get; set; }
        string StyleName { get; set; }
        double WidthFactor { get; set; }
    }

    /// <summary>
    /// DimLineColor, ExtLineColor and TextColor are get-only vdColor objects, edited through their
    /// setters. Every other dimension style member is settable.
    /// </summary>
    public interface vdDimstyle : vdPrimary
    {
        string ArrowName { get; set; }
        double ArrowSize { get; set; }
        short DecimalPrecision { get; set; }
        short DimAdec { get; set; }
        VdConstAunits DimAunit { get; set; }
        VdConstDimAZin DimaZin { get; set; }
        vdColor DimLineColor { get; }
        VdConstLunits DimLunit { get; set; }
        double DimTm { get; set; }
        bool DimTol { get; set; }
        double DimTp { get; set; }
        VdConstDimZin DimZin { get; set; }
        vdColor ExtLineColor { get; }
        double ExtLineDist1 { get; set; }
        double ExtLineDist2 { get; set; }
        bool ExtLineVisible { get; set; }
        double LinearScaleFactor { get; set; }
        bool LineIsInvisible { get; set; }
        string PostString { get; set; }
        double ScaleFactor { get; set; }
        string StyleName { get; set; }
        vdColor TextColor { get; }
        double TextDist { get; set; }
        double TextHeight { get; set; }
        /// <summary>
        /// TextHorJust is a plain short, while TextHorRotation and TextVerJust are enums.
        /// </summary>
        short TextHorJust { get; set; }
        VdConstDimTextHorRot TextHorRotation { get; set; }
        string TextStyle { get; set; }
        VdConstDimTextVerJust TextVerJust { get; set; }
    }

    /// <summary>
    /// A block has the same Add builders, InsertBlock, ordering methods and traversal members as
    /// vdEntities, with identical signatures. It lacks the name-based Add, EraseAll and FindName
    /// that only vdEntities has. It adds members for its name, origin, bitmap rendering and
    /// external reference state.
    /// </summary>
    public interface vdBlock : vdPrimary
    {
        vdLine AddLine(object StartPoint, object EndPoint);
        vdArc AddArc(object CenterPoint, double Radius, double StartAngle, double EndAngle);
        vdAttrib AddAttrib(bool InVisibleMode, string TagString, string PromptString, string ValueString, object InsPoint, double Height);
        vdCircle AddCircle(object CenterPoint, double Radius);
        vdDimension AddDimAligned(object ExtLine1Point, object ExtLine2Point, object LinePosition);
        vdDimension AddDimAngular(object AngleVertex, object FirstEndPoint, object SecondEndPoint, object LinePosition);
        vdDimension AddDimDiameter(object DefPoint1, object DefPoint2);
        vdDimension AddDimRadial(object CenterPoint, object DefPoint2);
        vdDimension AddDimRotated(object ExtLine1Point, object ExtLine2Point, object LinePosition, double RotationAngle);
        vdEllipse AddEllipse(object CenterPoint, double MajorLength, double MinorLength);
        vdImage AddImage(string FileName, object InsertionPoint, double Scale);
        vdPoint AddPoint(object point);
        vdPolyface AddPolyFace(object VertexList, object FaceList);
        vdPolyhatch AddPolyHatch();
        vdPolyline AddPolyLine(object VertexArray);
        vd3DFace Add3DFace(object VertexList);
        vdRect AddRect(object InsertionPoint, double Width, double Height);
        vdText AddText(string TextString, object InsertionPoint, double Height);
        vdViewport AddViewPort(object CenterPoint, double Width, double Height);
        vdInsert InsertBlock(object InsertionPoint, string Name, double Xscale, double Yscale, double Rotation);
        object GetBoundingBox();
        void XrefLayerControl();
        void ChangeOrder(vdFigure Object, short ToBack);
        bool AddItem(vdFigure Object);
        bool RemoveItem(vdFigure Object);
        object RenderToBitmap(int ImageWidth, int ImageHeight);
        bool SetPosition(vdFigure entity);
        void XrefReLoad();
        vdFigure this[int Index] { get; }
        int Count { get; }
        vdFigure Last { get; }
        string Name { get; set; }
        vdFigure Next { get; }
        object origin { get; set; }
        vdFigure Previous { get; }
        vdFigure Start { get; }
        /// <summary>
        /// XrefDocument is a read-only vdDocument, so the referenced drawing is reached as a whole
        /// document. XrefFlag uses VdConstXrefFlag, whose members are veXrefNone and
        /// veXrefExternal. XrefLayers is a separate vdLayers.
        /// </summary>
        vdDocument XrefDocument { get; }
        VdConstXrefFlag XrefFlag { get; set; }
        vdLayers XrefLayers { get; }
        string XrefPath { get; set; }
        IEnumerator GetEnumerator();
        /// <summary>
        /// MoveAfter and MoveBefore each take a source and a destination figure and report success
        /// as bool. ChangeOrder takes a short ToBack rather than a bool and returns nothing.
        /// </summary>
        bool MoveAfter(vdFigure sourceObj, vdFigure destObj);
        bool MoveBefore(vdFigure sourceObj, vdFigure destObj);
    }

    /// <summary>
    /// A line type derives from vdObject rather than vdPrimary, so it has no handle, and it has its
    /// own Update. Each dash value, flag, shape number, offset, rotation, scale, style and text is
    /// read and written by int index in getter and setter pairs. NumDashes is settable, while
    /// SegmentLength and Index are read-only.
    /// </summary>
    public interface vdLineType : vdObject
    {
        string Comments { get; set; }
        int Index { get; }
        string Name { get; set; }
        int NumDashes { get; set; }
        double SegmentLength { get; }
        bool CopyFrom(vdLineType from);
        double GetDashAt(int Index);
        short GetFlagAt(int Index);
        short GetShapeNumberAt(int Index);
        /// <summary>
        /// This is the one getter here that returns through ref doubles instead of a return value,
        /// so callers must supply x and y variables.
        /// </summary>
        void GetShapeOffsetAt(int Index, ref double x, ref double y);
        double GetShapeRotationAt(int Index);
        double GetShapeScaleAt(int Index);
        string GetShapeStyleAt(int Index);
        string GetTextAt(int Index);
        void SetDashAt(int Index, double nvalue);
        void SetFlagAt(int Index, short nvalue);
        void SetShapeNumberAt(int Index, short nvalue);
        void SetShapeOffsetAt(int Index, double x, double y);
        void SetShapeRotationAt(int Index, double nvalue);
        void SetShapeScaleAt(int Index, double nvalue);
        void SetShapeStyleAt(int Index, string nvalue);
        void SetTextAt(int Index, string nvalue);
        void Update();
    }

    /// <summary>
    /// AddLineDefinition and GetLineDefinitionAt carry the same six values: angle, base x and y,
    /// offset x and y, and an untyped dashes object. The second returns them through ref parameters
    /// and reports a bool. NumLines is read-only, while PatternLines is settable as a whole.
    /// </summary>
    public interface vdHatchPattern : vdObject
    {
        void AddLineDefinition(double angle, double basex, double basey, double offsetx, double offsety, object dashes);
        bool GetLineDefinitionAt(int LineIndex, ref double angle, ref double basex, ref double basey, ref double offsetx, ref double offsety, ref object dashes);
        void RemoveAllLines();
        void Transformby(double RotationAngle, double ScaleFactor);
        string Name { get; set; }
        int NumLines { get; }
        object PatternLines { get; set; }
    }

    /// <summary>
    /// Width, Height, NumColors and Name are read-only; only Transparency can be set.
    /// </summary>
    public interface vdImageDef : vdObject
    {
        bool ExportToFile(string FileName);
        int Height { get; }
        string Name { get; }
        int NumColors { get; }
        int Transparency { get; set; }
        int Width { get; }
    }

    /// <summary>
    /// One colour is exposed in several settable forms: index, separate red, green and blue shorts,
    /// the int RGB and ColorValue, a string, and the by-layer and by-block flags. CopyFrom takes
    /// everything from another vdColor.
    /// </summary>
    public interface vdColor : vdObject
    {
        void CopyFrom(vdColor from);
        short Blue { get; set; }
        bool ByBlock { get; set; }
        bool ByLayer { get; set; }
        short ColorIndex { get; set; }
        int ColorValue { get; set; }
        short Green { get; set; }
        vdPalette Palette { get; set; }
        short Red { get; set; }
        int RGB { get; set; }
        string StringValue { get; set; }
    }

    /// <summary>
    /// The palette indexer takes an int and yields settable strings, while the conversion methods
    /// take short indexes and int RGB values.
    /// </summary>
    public interface vdPalette : vdObject
    {
        short GetColorDlg(short EnableExtraButtons, short colorNo, string ButtonCaption);
        vdColor GetColorDlgEx(short Flag, short EnableExtraButtons, vdColor incolor, string ButtonCaption);
        IEnumerator GetEnumerator();
        int GetNearestColorId(int RGBcolor);
        bool RGBToVdColorIndex(short RedValue, short GreenValue, short BlueValue, short Index);
        void SetDefault();
        int VdColorIndexToRGB(short Index);
        int Count { get; }
        string this[int Index] { get; set; }
    }

    /// <summary>
    /// Ambient, Diffuse, Specular, Position and Spotdirection are untyped objects; only Spotcutoff
    /// and Spotexponent are doubles.
    /// </summary>
    public interface vdLight : vdObject
    {
        object Ambient { get; set; }
        object Diffuse { get; set; }
        bool EnableLight { get; set; }
        string Name { get; set; }
        object Position { get; set; }
        object Specular { get; set; }
        double Spotcutoff { get; set; }
        object Spotdirection { get; set; }
        double Spotexponent { get; set; }
    }

    /// <summary>
    /// Type and Value are settable separately, so a property's declared type and its stored object
    /// can be changed independently.
    /// </summary>
    public interface vdXProperty : vdObject
    {
        string Name { get; set; }
        VdConstXPropType Type { get; set; }
        object Value { get; set; }
    }

    /// <summary>
    /// Adds nothing to vdObject. It is the item type of vdSectionClips.
    /// </summary>
    public interface vdSectionClip : vdObject { }

    /// <summary>
    /// Both methods take the window handle as an int, and only AttachPreview reports success.
    /// </summary>
    public interface vdPrint : vdObject
    {
        bool AttachPreview(int WindowHandle);
        void DetachPreview(int WindowHandle);
    }

    /// <summary>
    /// vdRender is the only interface in these files with no base, so it cannot be passed where a
    /// vdObject is expected.
    /// </summary>
    public interface vdRender { }

    /// <summary>
    /// Besides the typed Add builders, this collection offers an indexer, Count, GetEnumerator and
    /// the Start, Next, Previous and Last properties. It reorders through ChangeOrder, MoveAfter,
    /// MoveBefore and SetPosition. vdBlocks, vdLayers, vdLayouts, vdDimstyles, vdTextstyles,
    /// vdSelection and vdXProperties share that Start, Next, Previous and Last form.
    /// </summary>
    public interface vdEntities : vdObject
    {
        /// <summary>
        /// The name-based Add returns the base vdFigure, unlike the typed builders below it, so its
        /// result needs a cast.
        /// </summary>
        vdFigure Add(string Name);
        vd3DFace Add3DFace(object VertexList);
        vdArc AddArc(object CenterPoint, double Radius, double StartAngle, double EndAngle);
        vdAttrib AddAttrib(bool InVisibleMode, string TagString, string PromptString, string ValueString, object InsPoint, double Height);
        vdCircle AddCircle(object CenterPoint, double Radius);
        vdDimension AddDimAligned(object ExtLine1Point, object ExtLine2Point, object LinePosition);
        vdDimension AddDimAngular(object AngleVertex, object FirstEndPoint, object SecondEndPoint, object LinePosition);
        vdDimension AddDimDiameter(object DefPoint1, object DefPoint2);
        vdDimension AddDimRadial(object CenterPoint, object DefPoint2);
        vdDimension AddDimRotated(object ExtLine1Point, object ExtLine2Point, object LinePosition, double RotationAngle);
        vdEllipse AddEllipse(object CenterPoint, double MajorLength, double MinorLength);
        vdImage AddImage(string FileName, object InsertionPoint, double Scale);
        bool AddItem(vdFigure Object);
        vdLine AddLine(object StartPoint, object EndPoint);
        vdPoint AddPoint(object point);
        vdPolyface AddPolyFace(object VertexList, object FaceList);
        vdPolyhatch AddPolyHatch();
        vdPolyline AddPolyLine(object VertexArray);
        vdRect AddRect(object InsertionPoint, double Width, double Height);
        vdText AddText(string TextString, object InsertionPoint, double Height);
        vdViewport AddViewPort(object CenterPoint, double Width, double Height);
        void ChangeOrder(vdFigure Object, short ToBack);
        /// <summary>
        /// EraseAll and RemoveItem are the two ways to take figures out; only RemoveItem reports
        /// success.
        /// </summary>
        void EraseAll();
        vdFigure FindName(string Name);
        IEnumerator GetEnumerator();
        vdInsert InsertBlock(object InsertionPoint, string Name, double Xscale, double Yscale, double Rotation);
        bool MoveAfter(vdFigure sourceObj, vdFigure destObj);
        bool MoveBefore(vdFigure sourceObj, vdFigure destObj);
        bool RemoveItem(vdFigure Object);
        bool SetPosition(vdFigure entity);
        int Count { get; }
        vdFigure this[int Index] { get; }
        vdFigure Last { get; }
        vdFigure Next { get; }
        vdFigure Previous { get; }
        vdFigure Start { get; }
    }

    /// <summary>
    /// Blocks are added by name and untyped base point, from a file with a redefine flag, or from a
    /// block name and an untyped byte array. Each way returns a vdBlock.
    /// </summary>
    public interface vdBlocks : vdObject
    {
        vdBlock Add(string Name, object BasePoint);
        vdBlock AddFromFile(string FileName, bool redefine);
        vdBlock AddFromMemory(string BlockName, object ByteArray);
        bool AddItem(vdBlock Object);
        bool RemoveItem(vdBlock Object);
        vdBlock FindName(string Name);
        bool SetPosition(vdBlock entity);
        vdBlock this[int Index] { get; }
        int Count { get; }
        vdBlock Last { get; }
        vdBlock Next { get; }
        vdBlock Previous { get; }
        vdBlock Start { get; }
        IEnumerator GetEnumerator();
    }

    public interface vdLayers : vdObject
    {
        IEnumerator GetEnumerator();
        vdLayer Add(string Name);
        bool AddItem(vdLayer Object);
        void ChangeOrder(vdLayer Object, short ToBack);
        vdLayer FindName(string Name);
        int Count { get; }
        bool MoveAfter(vdLayer sourceObj, vdLayer destObj);
        bool MoveBefore(vdLayer sourceObj, vdLayer destObj);
        bool RemoveItem(vdLayer Object);
        bool SetPosition(vdLayer entity);
        vdLayer this[int Index] { get; }
        vdLayer Last { get; }
        vdLayer Next { get; }
        vdLayer Previous { get; }
        vdLayer Start { get; }
    }

    public interface vdLayouts : vdObject
    {
        IEnumerator GetEnumerator();
        vdLayout Add(string Name);
        bool AddItem(vdLayout Object);
        void ChangeOrder(vdLayout Object, short ToBack);
        vdLayout FindName(string Name);
        int Count { get; }
        bool MoveAfter(vdLayout sourceObj, vdLayout destObj);
        bool MoveBefore(vdLayout sourceObj, vdLayout destObj);
        bool RemoveItem(vdLayout Object);
        bool SetPosition(vdLayout entity);
        vdLayout this[int Index] { get; }
        vdLayout Last { get; }
        vdLayout Next { get; }
        vdLayout Previous { get; }
        vdLayout Start { get; }
    }

    public interface vdDimstyles : vdObject
    {
        vdDimstyle Add(string Name);
        bool AddItem(vdDimstyle Object);
        vdDimstyle FindName(string Name);
        IEnumerator GetEnumerator();
        bool RemoveItem(vdDimstyle Object);
        bool SetPosition(vdDimstyle entity);
        int Count { get; }
        vdDimstyle this[int Index] { get; }
        vdDimstyle Last { get; }
        vdDimstyle Next { get; }
        vdDimstyle Previous { get; }
        vdDimstyle Start { get; }
    }

    public interface vdTextstyles : vdObject
    {
        int Count { get; }
        vdTextstyle this[int Index] { get; }
        vdTextstyle Add(string Name);
        bool AddItem(vdTextstyle Object);
        vdTextstyle FindName(string Name);
        IEnumerator GetEnumerator();
        bool RemoveItem(vdTextstyle Object);
        vdTextstyle Last { get; }
        vdTextstyle Next { get; }
        vdTextstyle Previous { get; }
        vdTextstyle Start { get; }
        bool SetPosition(vdTextstyle entity);
    }

    /// <summary>
    /// Line types, hatch patterns and images offer only Add, FindName, an indexer and Count, with
    /// Purge also on images. None of them has an enumerator, AddItem or RemoveItem.
    /// </summary>
    public interface vdLineTypes : vdObject
    {
        vdLineType Add(string LineTypeName);
        vdLineType FindName(string LineTypeName);
        vdLineType this[int Index] { get; }
        int Count { get; }
    }

    public interface vdHatchPatterns : vdObject
    {
        int Count { get; }
        vdHatchPattern Add(string PatternName);
        vdHatchPattern FindName(string PatternName);
        vdHatchPattern this[int Index] { get; }
    }

    public interface vdImages : vdObject
    {
        vdImageDef Add(string ImageFileName);
        vdImageDef FindName(string ImageFileName);
        /// <summary>
        /// This Purge takes nothing and returns an int, while vdDocument.Purge takes a string flag
        /// and returns an untyped object.
        /// </summary>
        int Purge();
        vdImageDef this[int Index] { get; }
        int Count { get; }
    }

    /// <summary>
    /// RemoveItem takes an untyped object rather than a vdLight, unlike AddItem. Default is a
    /// read-only vdLight.
    /// </summary>
    public interface vdLights : vdObject
    {
        vdLight Add(string Name);
        bool AddItem(vdLight Object);
        void ChangeOrder(vdLight Object, short ToBack);
        vdLight FindName(string Name);
        IEnumerator GetEnumerator();
        bool RemoveItem(object Item);
        int Count { get; }
        vdLight Default { get; }
        vdLight this[int Index] { get; }
    }

    /// <summary>
    /// A selection has its own settable Name. Select takes an untyped mode and two corners, and
    /// SelectAtPoint returns a single figure. ApplyFilter takes a vdFilterObject, the type that
    /// vdSelections.CreateFilter returns.
    /// </summary>
    public interface vdSelection : vdObject
    {
        vdFigure Add(string Name);
        bool AddItem(vdFigure Object);
        bool ApplyFilter(vdFilterObject filter);
        /// <summary>
        /// ClearAll, Free and RemoveAll all take no arguments and return nothing; the interface
        /// alone does not tell them apart.
        /// </summary>
        void ClearAll();
        vdFigure FindName(string Name);
        void Free();
        object GetBoundExtends();
        IEnumerator GetEnumerator();
        void Invalidate();
        void RemoveAll();
        bool RemoveItem(vdFigure Object);
        object RenderToBitmap(int ImageWidth, int ImageHeight);
        void Select(object Mode, object FirstCorner, object OtherCorner);
        vdFigure SelectAtPoint(object point);
        bool SetPosition(vdFigure entity);
        /// <summary>
        /// ShowGrips here is a method taking a bool, while on vdFigure it is a settable property.
        /// </summary>
        void ShowGrips(bool nvalue);
        bool StartSelectAtWindow(object RefPoint, bool RemoveMode);
        void Transformby(vdmatrix mat);
        void Update();
        int Count { get; }
        VdConstHighLight HighLight { get; set; }
        vdFigure this[int Index] { get; }
        vdFigure Last { get; }
        string Name { get; set; }
        vdFigure Next { get; }
        vdFigure Previous { get; }
        vdFigure Start { get; }
    }

    /// <summary>
    /// CreateFilter builds a vdFilterObject from untyped type and layer lists. FilterSelect takes a
    /// name and such a filter and returns a vdSelection. vdSelection.ApplyFilter applies a filter
    /// to an existing selection.
    /// </summary>
    public interface vdSelections : vdObject
    {
        vdSelection Add(string Name);
        bool AddItem(vdSelection Object);
        vdFilterObject CreateFilter(object Types, object Layers);
        vdSelection FilterSelect(string Name, vdFilterObject filter);
        vdSelection FindName(string Name);
        void FreeAll();
        IEnumerator GetEnumerator();
        bool RemoveItem(vdSelection Object);
        int Count { get; }
        vdSelection this[int Index] { get; }
    }

    public interface vdSectionClips : vdObject
    {
        /// <summary>
        /// Add takes the origin and direction as vdxyz rather than untyped objects, unlike the
        /// other points in these interfaces, plus a short flag.
        /// </summary>
        vdSectionClip Add(string Name, vdxyz OriginPoint, vdxyz Direction, short CaluculateNormal);
        bool AddItem(vdSectionClip Object);
        vdSectionClip FindName(string Name);
        IEnumerator GetEnumerator();
        void RemoveAll();
        bool RemoveItem(vdSectionClip Object);
        int Count { get; }
        vdSectionClip this[int Index] { get; }
    }

    /// <summary>
    /// AddXProperty creates an entry from a name, a VdConstXPropType and an untyped value and
    /// returns it as a vdXProperty. AddItem, by contrast, takes an entry that already exists.
    /// </summary>
    public interface vdXProperties : vdObject
    {
        bool AddItem(vdXProperty Object);
        vdXProperty AddXProperty(string Name, VdConstXPropType Type, object Value);
        void EraseAll();
        vdXProperty FindName(string Name);
        IEnumerator GetEnumerator();
        /// <summary>
        /// GetFilterData returns another vdXProperties for a name, so a filtered result supports
        /// the same members as the full collection.
        /// </summary>
        vdXProperties GetFilterData(string Name);
        bool RemoveItem(vdXProperty Object);
        bool SetPosition(vdXProperty entity);
        int Count { get; }
        vdXProperty this[int Index] { get; }
        vdXProperty Last { get; }
        vdXProperty Next { get; }
        vdXProperty Previous { get; }
        vdXProperty Start { get; }
    }
}
