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

        public string Name { get; set; } = "";
        public vdColor PenColor { get { return mPenColor; } }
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
        public LineTypeSegments Segments { get; } = new LineTypeSegments();

        internal bool IsByLayer { get { return string.Equals(Name, vdLineTypes.ByLayerName, StringComparison.OrdinalIgnoreCase); } }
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
        public string BigFontFile { get; set; } = "";
        /// <summary>The fixed text height, or 0 when each text sets its own.</summary>
        public double Height { get; set; }
        public grTextStyleExtra Extra { get; } = new grTextStyleExtra();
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
        public vdColor DimLineColor { get; private set; }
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

        public override void SetUnRegisterDocument(vdDocument document)
        {
            base.SetUnRegisterDocument(document);
            mEntities.SetUnRegisterDocument(document);
        }
    }

    /// <summary>A space with figures: the model, or a paper layout.</summary>
    public class vdLayout : vdPrimary, IvdNamed
    {
        private readonly vdEntities mEntities = new vdEntities();
        private readonly vdSectionClips mSections = new vdSectionClips();

        public vdLayout() { Printer = new vdPrint(this); }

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
        public Box Limits { get; } = new Box();
        public vdPrint Printer { get; private set; }
        public vdSectionClips Sections { get { return mSections; } }
        /// <summary>The background colour, or Color.Empty for the document's.</summary>
        public Color BkColorEx { get; set; } = Color.Empty;
        public VdConstSpaceMode SpaceMode { get; set; }
        public vdViewport ActiveViewPort { get; set; }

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
        public vdArray<grPatternLine> PatternLines { get; } = new vdArray<grPatternLine>();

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

        public string Name { get; set; } = "";
        public string FileName { get; set; } = "";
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
