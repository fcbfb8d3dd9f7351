// Part of the engine stand-in (stubs/MiviTro): paragraph texts, leaders and infinite lines.
using System;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.vdFigures
{
    /// <summary>A text of several lines ("\P" or a line break between them) within BoxWidth, its top line anchored at InsertionPoint.</summary>
    public class vdMText : vdFigure
    {
        public enum LineSpaceFlag { AtLeast = 1, Exactly = 2 }

        public gPoint InsertionPoint { get; set; } = new gPoint();
        public string TextString { get; set; } = "";
        public double Height { get; set; } = 1.0;
        public double BoxWidth { get; set; }
        public double Rotation { get; set; }
        public vdTextstyle Style { get; set; }
        public VdConstHorJust HorJustify { get; set; }
        public VdConstVerJust VerJustify { get; set; } = VdConstVerJust.VdTextVerTop;
        public LineSpaceFlag LineSpaceStyle { get; set; } = LineSpaceFlag.AtLeast;
        public double LineSpacingFactor { get; set; } = 1.0;

        public override void setDocumentDefaults()
        {
            base.setDocumentDefaults();
            if (Document != null) Style = Document.ActiveTextStyle;
        }

        /// <summary>One text per line, with this figure's properties; the lines are 5/3 of the height apart.</summary>
        public override vdEntities Explode()
        {
            vdEntities ents = new vdEntities();
            string[] lines = (TextString ?? "").Replace("\\P", "\n").Replace("\r\n", "\n").Split('\n');
            double step = Height * LineSpacingFactor * 5.0 / 3.0;
            double total = step * (lines.Length - 1);
            double shift = VerJustify == VdConstVerJust.VdTextVerCen ? total / 2 : VerJustify == VdConstVerJust.VdTextVerBottom || VerJustify == VdConstVerJust.VdTextVerBaseLine ? total : 0.0;
            for (int i = 0; i < lines.Length; i++)
            {
                vdText t = new vdText();
                t.SetUnRegisterDocument(Document);
                t.MatchProperties(this, Document);
                t.Style = Style ?? (Document != null ? Document.TextStyles.Standard : null);
                t.Height = Height;
                t.Rotation = Rotation;
                t.TextString = lines[i];
                t.HorJustify = HorJustify;
                t.VerJustify = VerJustify;
                t.InsertionPoint = gPoint.Polar(InsertionPoint, Rotation - Math.PI / 2, i * step - shift);
                ents.AddItem(t);
            }
            return ents;
        }

        public override Box BoundingBox
        {
            get
            {
                Box box = new Box();
                foreach (vdFigure f in Explode()) box.AddBox(f.BoundingBox);
                return box;
            }
        }

        protected override void DrawShape(vdRender render)
        {
            foreach (vdFigure f in Explode()) f.Draw(render);
        }
    }

    /// <summary>A leader: lines (or a spline) through VertexList, with an arrow at the first vertex when its type has one.</summary>
    public class vdLeader : vdFigure
    {
        public enum DimLeaderType
        {
            Straight = 0, vdLeaderNoneArrow = Straight, Spline = 1, vdLeaderWithArrow = Spline,
            NoArrow = 2, vdLeaderNoNone = NoArrow, SplineNoArrow = 3, vdLeaderWithexceedArrow = SplineNoArrow,
        }

        public vdLeader() { LineColor = new vdColor(); }

        public Vertexes VertexList { get; set; } = new Vertexes();
        public DimLeaderType LeaderType { get; set; }
        public vdDimstyle Style { get; set; }
        public vdMText LeaderMText { get; set; }
        public vdBlock ArrowBlock { get; set; }
        public vdColor LineColor { get; private set; }
        public double ArrowSize { get; set; } = 0.18;
        public double ScaleOverall { get; set; } = 1.0;
        public double TextOffset { get; set; } = 0.09;
        public VdConstDimTextVerJust TextIsAbove { get; set; }
        public Vector HorizontalDirection { get; set; } = new Vector(1, 0, 0);

        public override Box BoundingBox { get { Box b = new Box(); b.AddPoints(VertexList); return b; } }

        protected override void DrawShape(vdRender render)
        {
            gPoints pts = new gPoints();
            foreach (Vertex v in VertexList) pts.Add(v);
            render.DrawPLine(this, pts);
        }
    }

    /// <summary>A line through BasePoint along Direction, endless both ways, or one way for a ray.</summary>
    public class vdInfinityLine : vdFigure
    {
        public enum InfinityTypes { XLine = 0, Ray = 1, vdRay = Ray }

        public gPoint BasePoint { get; set; } = new gPoint();
        public Vector Direction { get; set; } = new Vector(1, 0, 0);
        public InfinityTypes InfinityType { get; set; }

        public override Box BoundingBox { get { return new Box(BasePoint, BasePoint); } }

        /// <summary>Draws the line as far as the render's view reaches.</summary>
        protected override void DrawShape(vdRender render)
        {
            double far = Math.Max(render.ViewSize, 1.0) * 1000.0;
            gPoint start = InfinityType == InfinityTypes.XLine ? new gPoint(BasePoint.x - Direction.x * far, BasePoint.y - Direction.y * far, BasePoint.z - Direction.z * far) : BasePoint;
            render.DrawLine(this, start, new gPoint(BasePoint.x + Direction.x * far, BasePoint.y + Direction.y * far, BasePoint.z + Direction.z * far));
        }
    }
}
