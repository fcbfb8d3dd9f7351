// Stand-in for the missing VDrawI5 COM type library (utility, command, actions, clipboard data, filter and the matrix and point helpers), written from the IxreNia classes that implement it.
using System.Collections;

namespace VDrawI5
{
    /// <summary>
    /// Points are passed and returned as plain object values rather than vdxyz; CoordMode and
    /// geomPI are the only properties.
    /// </summary>
    public interface vdUtility
    {
        /// <summary>
        /// The A pair of conversions takes the same unit, precision, base and Direction arguments
        /// in both directions; the L pair below does the same with VdConstLunits and has no base or
        /// Direction.
        /// </summary>
        string AReal2StringUnits(double Value, VdConstAunits unit, int precision, double @base, int Direction);
        double AStringUnits2Real(string StringValue, VdConstAunits unit, int precision, double @base, int Direction);
        /// <summary>
        /// CCSToWorld and WorldToCCS take their argument by ref, so the converted point or object
        /// is written back into the caller's variable rather than returned.
        /// </summary>
        void CCSToWorld(ref object PointOrObject);
        string ConvertString(string str);
        bool ExportPictureToFile(object Picture, string FileName);
        /// <summary>
        /// The bool reports the outcome, and the created arc comes back through newArcObject; each
        /// entity is paired with its own pick point.
        /// </summary>
        bool Fillet2ObjectsRadius(double Radius, vdFigure Entity1, object Entity1_Point, vdFigure Entity2, object Entity2_Point, ref vdArc newArcObject);
        string FindFile(string FileName);
        vdPolyface Generate3dPathSection(vdFigure path, vdFigure section, object SectionBasePoint, int CurveResolution, double sectionscale);
        /// <summary>
        /// As with the fillet, the centre is written to the ref parameter while the bool carries
        /// the outcome.
        /// </summary>
        bool geom3PointCenter(object Point1, object Point2, object Point3, ref object PCenter);
        double geomAngle(object p1, object p2);
        double geomAreaFromPoints(object PointArray);
        double geomDegreesToRad(double inval);
        double geomDistance(object p1, object p2);
        object geomDivide(vdFigure entity, int NumSegments);
        double geomFixAngle(double inval);
        object geomInters(short Option, object p1, object p2, object p3, object p4);
        object geomMeasure(vdFigure entity, double Length);
        object geomMidPoint(object Point1, object Point2);
        object geomPolar(object p1, double angle, double distance);
        double geomRadToDegrees(double inval);
        object GetAngle(object referencePoint);
        object GetArcEndAngle(object Center, object Radius, object StartAngle);
        object GetArcEndAngle2(object Center, object Radius, object StartAngle);
        object GetCircleRad(object referencePoint);
        short GetColorDlg(short EnableExtraButtons, short colorNo, string ButtonCaption);
        vdColor GetColorDlgEx(short Flag, short EnableExtraButtons, vdColor incolor, string ButtonCaption);
        object GetCorner(object referencePoint);
        object GetCornerScreen(object referencePoint);
        object GetDist(object referencePoint);
        /// <summary>
        /// Returns the picked figure and also writes the pick point back through PickPoint.
        /// </summary>
        vdFigure GetEntity(ref object PickPoint);
        object GetExtrusionVector(object p1, object p2, object p3);
        object GetFilePicture(string FileName);
        object GetFileProperties(string FileName);
        /// <summary>
        /// All three font lists come back through ref parameters, and the method returns nothing.
        /// </summary>
        void GetFonts(ref object TTFList, ref object SHXList, ref object BigFontList);
        string GetHatchPatternDlg(string defaultValue);
        /// <summary>
        /// GetInt, GetReal and GetString share one shape: a bool result, with the value written
        /// through the ref parameter.
        /// </summary>
        bool GetInt(ref int IntValue);
        object GetLine(object referencePoint);
        int GetLineTypeDlg(int defaultValue, bool addLayerLType);
        /// <summary>
        /// Reads three line type properties into ref parameters; ModifyLineType takes the same
        /// values by value to write them.
        /// </summary>
        bool GetLineTypeProperties(int LineTypeId, ref string Description, ref int NumOfDashElements, ref object DashedElements);
        VdConstLineWeight GetLineWeightDlg(VdConstLineWeight defaultValue);
        object GetOpenFileName(short DefExt, string FileName, short MultiSelect);
        void GetOsnapDialog();
        bool getOsnapPoint(object checkPoint, object referencePoint, short osnap, ref object retPoint);
        object GetPoint();
        object GetPointScreen();
        bool GetReal(ref double RealValue);
        bool GetString(ref string String);
        /// <summary>
        /// The intersection mode is a VdConstInters here, whereas geomInters takes its Option as a
        /// short.
        /// </summary>
        object IntersectWith(vdFigure SourceEntity, vdFigure WithEntity, VdConstInters intersectOption, int FlagEx);
        vdPolyline JoinSelection(vdSelection SelectionSet, double equality);
        string LReal2StringUnits(double Value, VdConstLunits unit, int precision);
        double LStringUnits2Real(string StringValue, VdConstLunits unit, int precision);
        bool ModifyLineType(int LineTypeId, string Description, int NumOfDashElements, object DashedElements);
        object NormalizeVector(object vector);
        /// <summary>
        /// Takes and returns a vdxyzlist, so its result can be passed straight to another call that
        /// takes a list.
        /// </summary>
        vdxyzlist OffsetPoints(vdxyzlist PointsArray, object SideToOffset, double OffsetDistance);
        bool PointOnLine(object point, object LineP1, object LineP2);
        void WorldToCCS(ref object PointOrObject);
        VdConstCoordMode CoordMode { get; set; }
        double geomPI { get; }
    }

    /// <summary>
    /// Every Cmd method returns bool; apart from CmdDim, CmdImage and CmdXref, each takes only
    /// object arguments.
    /// </summary>
    public interface vdCommand
    {
        void AddAttribute();
        void bHatch();
        void Cancel();
        void Cancel1();
        bool Cmd3dFace(object VeretxArray);
        bool Cmd3DMesh(object Msize, object Nsize, object VertexList);
        bool CmdArc(object CenterPoint, object Radius, object StartAngle, object EndAngle);
        bool CmdArrayPolar(object SelSet, object CenterPoint, object NumOfItems, object FillAngle, object RotateObjects);
        bool CmdArrayRectangular(object SelSet, object NumberofRows, object NumberofColumns, object RowsDist, object ColumnsDist);
        bool CmdBox3d(object InsertionPoint, object Length, object Width, object Height, object RotationAngle);
        bool CmdBreak(object entity, object FirstPoint, object SecondPoint);
        bool CmdCircle(object CenterPoint, object Radius);
        bool CmdClipCopy(object SelectionSet);
        bool CmdClipCut(object SelectionSet);
        bool CmdClipPaste(object InsertionPoint);
        bool CmdCone(object CenterPoint, object BaseRadius, object TopRadius, object Height, object NumSegments);
        bool CmdCopy(object SelSet, object FromPoint, object ToPoint);
        bool CmdDim(VdConstDimType Type, object DefPoints, object Position, double Rotation);
        bool CmdDimStyleDialog();
        bool CmdEllipse(object CenterPoint, object Axis1Pos, object Axis2Len);
        bool CmdErase(object SelSet);
        bool CmdExplode(object SelSet);
        bool CmdExtend(object BoundEntities, object ObjectToExtend);
        bool CmdFillet(object EntityObject1, object EntityObject2);
        bool CmdImage(string FileName, object InsertionPoint);
        bool CmdInsert(object BlockName, object InsertionPoint, object ScaleX, object ScaleY, object angle);
        bool CmdInsertBlockDialog();
        bool CmdLine(object ParamList);
        bool CmdMakeBlock(object BlockName, object InsertionPoint, object SelectionSet);
        bool CmdMirror(object SelSet, object MirrorLinePoint1, object MirrorLinePoint2, object keepSourceObjects);
        bool CmdMove(object SelSet, object FromPoint, object ToPoint);
        bool CmdOffset(object entity, object dist, object side);
        bool CmdPlineToMesh(object PlineEntity, object Thickness, object EdgeVisibility);
        bool CmdPoint(object point);
        bool CmdPointStyleDlg();
        bool CmdPolyLine(object ParamList);
        bool CmdPrintDialog(object WindowPoints, object Scale);
        bool CmdRect(object Point1, object Point2);
        bool CmdRotate(object SelSet, object BasePoint, object Rotation);
        bool CmdRotate3d(object RotAxis, object SelSet, object AxisPoints, object RotationAngle);
        bool CmdScale(object SelSet, object BasePoint, object ScaleFactor);
        bool CmdSelect(object SelectMode);
        bool CmdSphere(object Center, object Radius, object longitudinalsegs, object latitudinalsegs);
        bool CmdStretch(object SelSet, object WindowPoint1, object WindowPoint2, object FromPoint, object ToPoint);
        bool CmdText(object TextString, object InsertionPoint, object RotationAngle);
        bool CmdTextStyle(object StyleName, object FontFileName, object Height, object Width);
        bool CmdTrim(object BoundEntities, object ObjectToTrim);
        bool CmdWriteBlock(object SelSetOrBlockName, object OriginPoint, object FileName);
        bool CmdXref(string CommandOption, string XrefName, double InsertionX, double InsertionY, double InsertionZ, double Xscale, double Yscale, double Zscale, double RotationAngle, short ToBack);
        /// <summary>
        /// Returns an int rather than bool, and takes the drop effect as a VdDropEffect.
        /// </summary>
        int DoDragDrop(object SelSet, VdDropEffect DropEffect, object BasePoint, int ImageWidth, int ImageHeight, int Flag);
        void EditAttrib(object EntityObject);
        void InitUserGetString(VdConstCodePage codepage, string localeString, string acceptedString);
        void LayerControl();
        bool LookAt(object cameraPosition, object targetPosition);
        void Pan();
        void Redo();
        void RegenAll();
        bool UCS(object org, object px, object py);
        bool UCSWorld();
        /// <summary>
        /// Undo takes an option string and returns bool, while Redo takes nothing and returns
        /// nothing.
        /// </summary>
        bool Undo(string Option);
        bool View3D(object Arguments);
        void Zoom(object Type, object FirstCorner, object OtherCorner);
        /// <summary>
        /// All three properties are read-only.
        /// </summary>
        int objectptr { get; }
        int OpenLoops { get; }
        object WrapperObject { get; }
    }

    /// <summary>
    /// Each property is a bool flag that can be read and written; Clear is the only method.
    /// </summary>
    public interface vdActions
    {
        void Clear();
        bool DisableOsnapDialog { get; set; }
        bool DisableRedraw { get; set; }
        bool DisableSavePreview { get; set; }
        bool DisableShowPrinterPaper { get; set; }
        bool DisableUndoWrite { get; set; }
        bool DisableVdrawDxf { get; set; }
        bool DisableXrefToolTips { get; set; }
        bool DisableZoomOnResize { get; set; }
        bool EnableAutoFocus { get; set; }
        bool EnableFullCircleArc { get; set; }
        bool IgnoreLockLayers { get; set; }
    }

    /// <summary>
    /// Items can be located by type through FindItemType or read by index through GetItem; GetItem
    /// writes the item's type into ItemType.
    /// </summary>
    public interface vdDataObject
    {
        int FindItemType(int ItemType);
        object GetItem(int Index, ref int ItemType);
        int Count { get; }
        /// <summary>
        /// Both counts are read-only.
        /// </summary>
        int VdrawClipboardFormat { get; }
    }

    /// <summary>
    /// Every criterion except NestedObjects and Visible is typed object, so the interface does not
    /// fix whether a criterion is a single value or a list.
    /// </summary>
    public interface vdFilterObject
    {
        object Blocks { get; set; }
        object DimStyles { get; set; }
        object Labels { get; set; }
        object Layers { get; set; }
        object LayOuts { get; set; }
        bool NestedObjects { get; set; }
        object PenColors { get; set; }
        object PenStyles { get; set; }
        object TextStyles { get; set; }
        object Types { get; set; }
        /// <summary>
        /// Visible is a short, not a bool like NestedObjects.
        /// </summary>
        short Visible { get; set; }
        object XProperties { get; set; }
    }

    /// <summary>
    /// Because a public GetEnumerator is declared, C# foreach works on a vdmatrix variable even
    /// though the interface does not extend IEnumerable; the same holds for vdxyzlist.
    /// </summary>
    public interface vdmatrix
    {
        void ExtrudeMatrix(double extrutionX, double extrutionY, double extrutionZ);
        IEnumerator GetEnumerator();
        void Init();
        void Inverse();
        /// <summary>
        /// Mult, Inverse, the rotations, ScaleMatrix and Translate return nothing, so a caller
        /// reads the outcome back from the matrix itself.
        /// </summary>
        void Mult(vdmatrix mat);
        void RotateX(double rotvalue);
        void RotateY(double rotvalue);
        void RotateZ(double rotvalue);
        void ScaleMatrix(double xvalue, double yvalue, double zvalue);
        /// <summary>
        /// Returns its result as object, whereas vdxyz.Transformby and vdxyzlist.Transformby return
        /// void.
        /// </summary>
        object TransformPt(object point);
        void Translate(double dx, double dy, double dz);
        /// <summary>
        /// Elements are addressed by two short indices.
        /// </summary>
        double this[short Index0, short Index1] { get; set; }
        object MatrixProperties { get; }
        /// <summary>
        /// Read-only; it exposes the rotations as a vdxyz.
        /// </summary>
        vdxyz Rotations { get; }
    }

    /// <summary>
    /// Holds three double coordinates plus an object-typed Value; SetValueEx sets x, y and z in one
    /// call.
    /// </summary>
    public interface vdxyz
    {
        void SetValueEx(double x, double y, double z);
        void Transformby(vdmatrix mat);
        object Value { get; set; }
        double x { get; set; }
        double y { get; set; }
        double z { get; set; }
    }

    public interface vdxyzlist
    {
        /// <summary>
        /// Add builds an item from coordinates and returns it, whereas AddItem takes an existing
        /// vdxyz and returns bool.
        /// </summary>
        vdxyz Add(double x, double y, double z);
        bool AddItem(vdxyz Object);
        IEnumerator GetEnumerator();
        void RemoveAll();
        void Transformby(vdmatrix mat);
        /// <summary>
        /// Count can be set as well as read.
        /// </summary>
        int Count { get; set; }
        /// <summary>
        /// Items are addressed by an int index, and each one is a vdxyz.
        /// </summary>
        vdxyz this[int Index] { get; set; }
        object Value { get; set; }
    }
}
