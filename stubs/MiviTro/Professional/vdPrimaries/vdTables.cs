// Part of the engine stand-in (stubs/MiviTro): the named objects of the document tables.
using System;
using System.Drawing;
using System.IO;
using MiviTro.DrawElements;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Render;

namespace MiviTro.Professional.vdPrimaries
{
    public class vdLayer : vdPrimary, IvdNamed
    {
        private readonly vdColor mPenColor = new vdColor();

        public vdLayer() { mPenColor.ColorIndex = 6; }

        /// <summary>Gives the layer the default colour, line type and line weight.</summary>
        public void InitializeProperties()
        {
            mPenColor.ColorIndex = 6;
            LineType = Document != null ? Document.LineTypes.Solid : null;
            LineWeight = VdConstLineWeight.LW_DEFAULT;
            Frozen = false;
            Lock = false;
        }

        public string Name { get; set; } = "";
        public vdColor PenColor { get { return mPenColor; } set { mPenColor.CopyFrom(value); } }
        public vdLineType LineType { get; set; }
        public VdConstLineWeight LineWeight { get; set; } = VdConstLineWeight.LW_DEFAULT;
        /// <summary>A frozen layer is not drawn.</summary>
        public bool Frozen { get; set; }
        public bool Lock { get; set; }

        public override void SetUnRegisterDocument(vdDocument document)
        {
            base.SetUnRegisterDocument(document);
            mPenColor.SetUnRegisterDocument(document);
        }
    }

    public class vdLineType : vdPrimary, IvdNamed
    {
        public string Name { get; set; } = "";
        public string Comment { get; set; } = "";
        public LineTypeSegments Segments { get; set; } = new LineTypeSegments();

        public bool IsByLayer() { return string.Equals(Name, vdLineTypes.ByLayerName, StringComparison.OrdinalIgnoreCase); }
        internal bool IsByBlock { get { return string.Equals(Name, vdLineTypes.ByBlockName, StringComparison.OrdinalIgnoreCase); } }

        /// <summary>The dash pattern as a render draws it.</summary>
        public grLineType GetgrLineType() { return new grLineType(Segments); }
    }

    public class vdTextstyle : vdPrimary, IvdNamed
    {
        /// <summary>Lines drawn with the text.</summary>
        [Flags]
        public enum TextLine { UNDERLINE = 1, STRIKEOUT = 4 }

        private grTextStyle mGrTextStyle;

        public string Name { get; set; } = "";
        /// <summary>The font: a TrueType family or file name.</summary>
        public string FontFile { get; set; } = "Arial";
        public double WidthFactor { get; set; } = 1.0;
        public string BigFontFile { get; set; } = "";
        /// <summary>The fixed text height, or 0 when each text sets its own.</summary>
        public double Height { get; set; }
        public grTextStyleExtra Extra { get; set; } = new grTextStyleExtra();
        public VdConstTextstyleFlag Flag { get; set; }

        /// <summary>The font as a render draws it.</summary>
        public grTextStyle GrTextStyle
        {
            get
            {
                if (mGrTextStyle == null || mGrTextStyle.FontFile != FontFile || mGrTextStyle.Extra.Bold != Extra.Bold)
                    mGrTextStyle = new grTextStyle(FontFile, Extra);
                return mGrTextStyle;
            }
        }
    }

    public class vdDimstyle : vdPrimary, IvdNamed
    {
        public vdDimstyle()
        {
            TextColor = new vdColor();
            ExtLineColor = new vdColor();
            DimLineColor = new vdColor();
        }

        public string Name { get; set; } = "";
        public double ScaleFactor { get; set; } = 1.0;
        public vdBlock ArrowBlock { get; set; }
        public double ArrowSize { get; set; } = 0.18;
        public vdTextstyle TextStyle { get; set; }
        public double TextHeight { get; set; } = 0.18;
        public double TextDist { get; set; } = 0.09;
        public VdConstDimTextVerJust TextVerJust { get; set; }
        public VdConstDimTextHorRot TextHorRotation { get; set; }
        public vdColor TextColor { get; private set; }
        public vdColor ExtLineColor { get; private set; }
        public vdColor DimLineColor { get; set; }
        public double ExtLineDist1 { get; set; } = 0.0625;
        public double ExtLineDist2 { get; set; } = 0.18;
        public bool ExtLineVisible { get; set; } = true;
        public short DecimalPrecision { get; set; } = 4;
        public double LinearScaleFactor { get; set; } = 1.0;
        public bool LineIsInvisible { get; set; }
        public LUnits.LUnitType DimLunit { get; set; } = LUnits.LUnitType.Decimal;
        public AUnits.AUnitType DimAunit { get; set; }
        public short DimAdec { get; set; }
        public bool DimTol { get; set; }
        public double DimTp { get; set; }
        public double DimTm { get; set; }
        public LUnits.LZeroSuppression DimZin { get; set; }
        public AUnits.AZeroSuppression DimaZin { get; set; }
        public string PostString { get; set; } = "";
    }

    public class vdBlock : vdPrimary, IvdNamed
    {
        private readonly vdEntities mEntities = new vdEntities();

        public vdBlock() { mEntities.Owner = this; }

        public string Name { get; set; } = "";
        /// <summary>The block point that lands on the insertion point of an insert.</summary>
        public gPoint Origin { get; set; } = new gPoint();
        public vdEntities Entities { get { return mEntities; } }
        /// <summary>The drawing file an external reference shows; empty for ordinary blocks.</summary>
        public string ExternalReferencePath { get; set; } = "";
        public bool IsXref { get { return !string.IsNullOrEmpty(ExternalReferencePath); } }

        /// <summary>True when a figure of type <paramref name="figureType"/> is in the block.</summary>
        public bool Contains(Type figureType)
        {
            foreach (vdFigure f in mEntities) if (figureType.IsInstanceOfType(f)) return true;
            return false;
        }

        public override void Update() { foreach (vdFigure f in mEntities) f.Update(); }

        private vdDocument mXref;
        /// <summary>The drawing an external reference shows, read from ExternalReferencePath when first asked; null for ordinary blocks or a file that cannot be read.</summary>
        public vdDocument ExternalReference { get { if (mXref == null && IsXref && Document != null) mXref = Document.OpenCopy(ExternalReferencePath); return mXref; } }
        /// <summary>Reads the external reference's drawing again.</summary>
        public void XrefReLoad() { mXref = null; }

        public override void Serialize(MiviTro.Serialize.Serializer serializer)
        {
            base.Serialize(serializer);
            serializer.Serialize(mEntities, "Entities");
        }

        public override bool DeSerialize(MiviTro.Serialize.DeSerializer deserializer, string fieldname, object value)
        {
            if (fieldname != "Entities") return base.DeSerialize(deserializer, fieldname, value);
            foreach (vdFigure f in (vdEntities)value) mEntities.AddItem(f);
            return true;
        }

        public override void SetUnRegisterDocument(vdDocument document)
        {
            base.SetUnRegisterDocument(document);
            mEntities.SetUnRegisterDocument(document);
        }
    }

    /// <summary>A space with figures: the model, or a paper layout.</summary>
    public partial class vdLayout : vdPrimary, IvdNamed
    {
        private readonly vdEntities mEntities = new vdEntities();
        private readonly vdSectionClips mSections = new vdSectionClips();

        public vdLayout()
        {
            Printer = new vdPrint(this);
            mEntities.Owner = this;
        }

        /// <summary>Takes the view, limits and settings of <paramref name="from"/>, not its figures.</summary>
        public void MatchPropertiesWithoutEntities(vdLayout from, vdDocument document)
        {
            MatchProperties(from, document);
            ViewCenter = new gPoint(from.ViewCenter);
            ViewSize = from.ViewSize;
            World2ViewMatrix = new Matrix(from.World2ViewMatrix);
            RenderMode = from.RenderMode;
            Limits.Empty();
            Limits.AddBox(from.Limits);
            GridMode = from.GridMode; GridSpaceX = from.GridSpaceX; GridSpaceY = from.GridSpaceY;
            SnapMode = from.SnapMode; SnapSpaceX = from.SnapSpaceX; SnapSpaceY = from.SnapSpaceY;
            SnapAngle = from.SnapAngle; SnapBase = new gPoint(from.SnapBase);
        }

        public string Name { get; set; } = "";
        public vdEntities Entities { get { return mEntities; } }
        public gPoint ViewCenter { get; set; } = new gPoint();
        public double ViewSize { get; set; } = 100.0;
        public Matrix World2ViewMatrix { get; set; } = new Matrix();
        public vdRender.Mode RenderMode { get; set; }
        public bool ShowHidenEdges { get; set; }
        public vdRender.VdConstPerspectiveMod PerspectiveMod { get; set; }
        public double FocalLength { get; set; } = 50.0;
        public double LensAngle { get; set; } = 45.0;
        public Box Limits { get; set; } = new Box();
        public vdPrint Printer { get; private set; }
        public vdSectionClips Sections { get { return mSections; } }
        /// <summary>The background colour, or Color.Empty for the document's.</summary>
        public Color BkColorEx { get; set; } = Color.Empty;
        public VdConstSpaceMode SpaceMode { get; set; }
        public vdViewport ActiveViewPort { get; set; }
        /// <summary>The render that shows the layout: the document's.</summary>
        public vdRender Render { get { return Document == null ? null : Document.ActiveRender; } }
        public override void Update() { foreach (vdFigure f in mEntities) f.Update(); }
        public Matrix User2WorldMatrix { get { return Document == null ? new Matrix() : Document.User2WorldMatrix; } }
        public Matrix World2UserMatrix { get { return User2WorldMatrix.GetInvertion(); } }

        /// <summary>Draws the lines of figures (in their pen colours) into a Graphics.</summary>
        private class LineRender : vdRender
        {
            private readonly Graphics mGraphics;
            public LineRender(Graphics g) { mGraphics = g; }

            public override void DrawPLine(object sender, gPoints points)
            {
                if (points.Count < 2) return;
                Matrix m = World2Pixelmatrix;
                PointF[] pts = points.ConvertAll(p => { gPoint q = m.Transform(p); return new PointF((float)q.x, (float)q.y); }).ToArray();
                using (Pen pen = new Pen(PenStyle.color.IsEmpty ? Color.Black : PenStyle.color)) mGraphics.DrawLines(pen, pts);
            }
        }

        public void ActionAdd(MiviTro.Actions.BaseAction action) { if (Document != null) Document.ActionAdd(action); }
        /// <summary>The figures that picks work on: the model's when a viewport of this layout is active, else the layout's.</summary>
        public vdEntities LayoutOrViewPortEntities() { return ActiveViewPort != null && Document != null && Document.Model != this ? Document.Model.Entities : mEntities; }

        /// <summary>The topmost figure of the layout that draws within <paramref name="pickSize"/> pixels of <paramref name="pixel"/> (not one whose extents merely hold it).</summary>
        public vdFigure GetEntityFromPoint(Point pixel, int pickSize, bool checkLocked, vdDocument.LockLayerMethodEnum lockMethod = vdDocument.LockLayerMethodEnum.InsertIgnore)
        {
            Matrix toWorld;
            vdFigure outer;
            GetInnerEntityFromPoint(out toWorld, out outer, pixel, pickSize, checkLocked);
            return outer;
        }

        /// <summary>
        /// The topmost figure drawn within <paramref name="pickSize"/> pixels of <paramref name="pixel"/> (of
        /// <paramref name="render"/>, null for the action render) and the figures that hold it, innermost first,
        /// with the matrix of each from its own space to world.
        /// </summary>
        public void GetInnerEntitiesListFromPoint(vdRender render, Point pixel, int pickSize, out vdArray<vdFigure> figures, out vdArray<Matrix> matrices, bool checkLocked)
        {
            figures = new vdArray<vdFigure>();
            matrices = new vdArray<Matrix>();
            if (Document == null) return;
            vdRender basis = render ?? Document.ActiveActionRender;
            RenderSelect sel = new RenderSelect(basis);
            sel.Width = sel.Height = Math.Max(1, 2 * pickSize);
            sel.ViewCenter = basis.Pixel2ViewMatrix.Transform(new gPoint(pixel.X, pixel.Y, 0));
            sel.ViewSize = sel.Height * basis.PixelSize;
            Matrix toWorld = basis.World2ViewMatrix.GetInvertion();
            vdEntities ents = LayoutOrViewPortEntities();
            vdFigure hit = null;
            for (int i = ents.Count - 1; i >= 0 && hit == null; i--)
                if (ents[i].IsVisible() && !(checkLocked && ents[i].Layer != null && ents[i].Layer.Lock))
                {
                    ents[i].Draw(sel);
                    if (sel.IsClipping) hit = ents[i];
                }
            if (hit == null) return;
            if (sel.SelectedObjects.Count > 0)
            {
                RenterSelectObject o = (RenterSelectObject)sel.SelectedObjects[0];
                figures.AddItem(o.obj as vdFigure);
                matrices.AddItem(o.mat * toWorld);
                foreach (FigureStackItem h in o.mFigStackItem) { figures.AddItem(h.mFigure as vdFigure); matrices.AddItem(h.mMatrix * toWorld); }
            }
            // A figure that draws its lines after its base Draw has ended (the program's pipes and ducts) still holds them.
            if (figures.Count == 0 || figures[figures.Count - 1] != hit) { figures.AddItem(hit); matrices.AddItem(new Matrix()); }
        }

        /// <summary>The innermost figure at the pixel (inside inserts), its matrix to world, and the layout's figure that holds it in <paramref name="outer"/>.</summary>
        public vdFigure GetInnerEntityFromPoint(out Matrix toWorld, out vdFigure outer, Point pixel, int pickSize, bool checkLocked)
        {
            vdArray<vdFigure> figures;
            vdArray<Matrix> matrices;
            GetInnerEntitiesListFromPoint(null, pixel, pickSize, out figures, out matrices, checkLocked);
            toWorld = figures.Count > 0 ? matrices[0] : new Matrix();
            outer = figures.Count > 0 ? figures[figures.Count - 1] : null;
            return figures.Count > 0 ? figures[0] : null;
        }

        /// <summary>The snap points of the figures near <paramref name="pick"/>; the stand-in's figures give none.</summary>
        public OsnapPoints GetOsnapPoints(Point pick, int pickSize, gPoint point, gPoint reference, OsnapMode mode)
        {
            OsnapPoints pts = new OsnapPoints();
            foreach (vdFigure f in mEntities) if (!f.Deleted) f.getOsnapPoints(World2ViewMatrix, mode, point, reference, 64, pts);
            return pts;
        }

        /// <summary>Draws the figures inside <paramref name="window"/> (world) into <paramref name="g"/>, <paramref name="width"/> by <paramref name="height"/> pixels.</summary>
        public void RenderToGraphics(Graphics g, Box window, int width, int height)
        {
            LineRender r = new LineRender(g) { Width = width, Height = height, ViewCenter = window.MidPoint, ViewSize = window.Height };
            r.Palette = Document != null ? Document.Palette : new vdPalette();
            r.StartDraw(true);
            foreach (vdFigure f in mEntities) if (!f.Deleted) f.Draw(r);
            r.EndDraw();
        }
        /// <summary>Drawing units per pixel of the render that shows the layout.</summary>
        public double PixelSize { get { return Render == null ? 1.0 : Render.PixelSize; } }
        /// <summary>Segments per full circle that the render draws arcs with.</summary>
        public int CurveResolution { get { return Render == null ? 500 : Render.CurveResolution; } }

        public override void Serialize(MiviTro.Serialize.Serializer serializer)
        {
            base.Serialize(serializer);
            serializer.Serialize(mEntities, "Entities");
        }

        public override bool DeSerialize(MiviTro.Serialize.DeSerializer deserializer, string fieldname, object value)
        {
            if (fieldname != "Entities") return base.DeSerialize(deserializer, fieldname, value);
            foreach (vdFigure f in (vdEntities)value) mEntities.AddItem(f);
            return true;
        }

        public bool GridMode { get; set; }
        public double GridSpaceX { get; set; } = 10.0;
        public double GridSpaceY { get; set; } = 10.0;
        public bool SnapMode { get; set; }
        public double SnapSpaceX { get; set; } = 10.0;
        public double SnapSpaceY { get; set; } = 10.0;
        public double SnapAngle { get; set; }
        public vdRender.VdConstSnapStyle SnapStyle { get; set; }
        public vdRender.VdConstSnapIso SnapIso { get; set; }
        public gPoint SnapBase { get; set; } = new gPoint();

        public override void SetUnRegisterDocument(vdDocument document)
        {
            base.SetUnRegisterDocument(document);
            mEntities.SetUnRegisterDocument(document);
            mSections.SetUnRegisterDocument(document);
            Printer.SetUnRegisterDocument(document);
        }
    }

    public class vdHatchPattern : vdPrimary, IvdNamed
    {
        public string Name { get; set; } = "";
        public grPatternLines PatternLines { get; } = new grPatternLines();

        /// <summary>Takes the lines of <paramref name="other"/>; a null pattern leaves none.</summary>
        public void CopyFrom(vdHatchPattern other)
        {
            PatternLines.Clear();
            if (other == null) return;
            Name = other.Name;
            PatternLines.AddRange(other.PatternLines);
        }
    }

    /// <summary>An image file used by image figures and fills; its bytes are kept in the drawing.</summary>
    public class vdImageDef : vdPrimary, IvdNamed, IDisposable
    {
        private ByteArray mBytes = new ByteArray();
        private ImageBind mImage = new ImageBind(null);

        /// <summary>The colours of the image's palette, 0 for images without one.</summary>
        public int NumColors { get { System.Drawing.Image img = mImage.Image; return img == null ? 0 : img.Palette.Entries.Length; } }

        public string Name { get; set; } = "";
        public string FileName { get; set; } = "";
        /// <summary>True when the image's bytes are kept in the drawing rather than read from FileName.</summary>
        public bool IsEmbeded { get { return mBytes.Count > 0 && !File.Exists(FileName.Replace('\\', Path.DirectorySeparatorChar)); } }
        /// <summary>The colour drawn transparent, or Color.Empty.</summary>
        public Color Transparency { get; set; } = Color.Empty;
        public ByteArray Bytes { get { return mBytes; } }
        public ImageBind Image { get { return mImage; } }
        public int Width { get { return mImage.Width; } }
        public int Height { get { return mImage.Height; } }

        /// <summary>Takes the bytes of the image file.</summary>
        public void InternalSetBytes(ByteArray bytes)
        {
            mBytes = bytes ?? new ByteArray();
            System.Drawing.Image img = null;
            try
            {
                if (mBytes.Count > 0) img = System.Drawing.Image.FromStream(new MemoryStream(mBytes.ToArray()));
            }
            catch (ArgumentException)
            {
            }
            mImage = new ImageBind(img);
        }

        public void Dispose() { mImage = new ImageBind(null); }
    }
}
