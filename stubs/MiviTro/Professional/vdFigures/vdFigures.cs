// Part of the engine stand-in (stubs/MiviTro): block inserts, points, faces, hatches and viewports.
using System;
using System.Drawing;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.vdFigures
{
    /// <summary>A block drawn at InsertionPoint, scaled, turned by Rotation (radians) and repeated in Rows by Columns.</summary>
    public class vdInsert : vdFigure
    {
        private readonly vdAttribs mAttributes = new vdAttribs();

        public vdBlock Block { get; set; }
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public double Rotation { get; set; }
        public double Xscale { get; set; } = 1.0;
        public double Yscale { get; set; } = 1.0;
        public double Zscale { get; set; } = 1.0;
        public int Rows { get; set; } = 1;
        public int Columns { get; set; } = 1;
        public double RowDist { get; set; }
        public double ColumnDist { get; set; }
        public vdAttribs Attributes { get { return mAttributes; } }

        /// <summary>Adds an attribute for each attribute definition of the block, with its default value.</summary>
        public void CreateDefaultAttributes()
        {
            mAttributes.RemoveAll();
            if (Block == null) return;
            foreach (vdFigure f in Block.Entities)
            {
                vdAttribDef d = f as vdAttribDef;
                if (d == null) continue;
                vdAttrib a = new vdAttrib();
                mAttributes.AddItem(a);
                a.SetUnRegisterDocument(Document);
                a.MatchProperties(d, Document);
                a.TagString = d.TagString;
                a.ValueString = d.ValueString;
                a.TextString = d.ValueString;
                a.Height = d.Height;
                a.Rotation = d.Rotation + Rotation;
                a.InsertionPoint = new gPoint(InsertionPoint.x + d.InsertionPoint.x * Xscale, InsertionPoint.y + d.InsertionPoint.y * Yscale, InsertionPoint.z);
                a.InVisibleMode = d.InVisibleMode;
            }
        }

        /// <summary>Sets the value of the attribute tagged <paramref name="tag"/>; false when there is none.</summary>
        public bool SetAttribValue(string tag, string value)
        {
            vdAttrib a = mAttributes.FindTagName(tag);
            if (a == null) return false;
            a.ValueString = value;
            return true;
        }

        public override void SetUnRegisterDocument(vdDocument document)
        {
            base.SetUnRegisterDocument(document);
            mAttributes.SetUnRegisterDocument(document);
        }

        /// <summary>From block coordinates to world coordinates for the copy at <paramref name="row"/>, <paramref name="column"/>.</summary>
        private Matrix BlockMatrix(int row, int column)
        {
            Matrix m = new Matrix();
            if (Block != null) m.TranslateMatrix(-Block.Origin.x, -Block.Origin.y, -Block.Origin.z);
            m.ScaleMatrix(Xscale, Yscale, Zscale);
            m.TranslateMatrix(column * ColumnDist, row * RowDist, 0.0);
            m.RotateZMatrix(Rotation);
            m.TranslateMatrix(InsertionPoint);
            return m;
        }

        /// <summary>From block coordinates to world coordinates.</summary>
        public override Matrix ECSMatrix { get { return BlockMatrix(0, 0); } }

        /// <summary>The figures shown: those of the block, or of the drawing an external reference shows.</summary>
        private vdEntities Shown
        {
            get
            {
                if (Block == null) return new vdEntities();
                vdDocument xref = Block.IsXref ? Block.ExternalReference : null;
                return xref != null ? xref.Model.Entities : Block.Entities;
            }
        }

        /// <summary>Copies of the shown figures placed as the insert shows them, and of the attributes.</summary>
        public override vdEntities Explode()
        {
            vdEntities ents = new vdEntities();
            for (int r = 0; r < Math.Max(1, Rows); r++)
                for (int c = 0; c < Math.Max(1, Columns); c++)
                    foreach (vdFigure f in Shown)
                    {
                        if (f.Deleted) continue;
                        vdFigure copy = (vdFigure)f.Clone(Document);
                        copy.Transformby(BlockMatrix(r, c));
                        ents.AddItem(copy);
                    }
            foreach (vdAttrib a in mAttributes) ents.AddItem((vdFigure)a.Clone(Document));
            return ents;
        }

        public override Box BoundingBox
        {
            get
            {
                Box box = new Box();
                if (Block != null)
                    for (int r = 0; r < Math.Max(1, Rows); r++)
                        for (int c = 0; c < Math.Max(1, Columns); c++)
                        {
                            Matrix m = BlockMatrix(r, c);
                            foreach (vdFigure f in Shown)
                            {
                                if (f is vdAttribDef || f.Deleted) continue;
                                Box fb = f.BoundingBox;
                                Box placed = new Box(fb);
                                placed.TransformBy(m);
                                box.AddBox(placed);
                            }
                        }
                foreach (vdAttrib a in mAttributes) box.AddBox(a.BoundingBox);
                return box;
            }
        }

        public override void Transformby(Matrix mat)
        {
            double scale;
            Rotation = FigureTransform.Angle(mat, InsertionPoint, Rotation, out scale);
            InsertionPoint = mat.Transform(InsertionPoint);
            Xscale *= scale;
            Yscale *= scale;
            Zscale *= scale;
            foreach (vdAttrib a in mAttributes) a.Transformby(mat);
            base.Transformby(mat);
        }

        /// <summary>Draws the block's figures (by-block properties take the insert's pen), then the attributes.</summary>
        protected override void DrawShape(vdRender render)
        {
            if (Block != null)
                for (int r = 0; r < Math.Max(1, Rows); r++)
                    for (int c = 0; c < Math.Max(1, Columns); c++)
                    {
                        render.PushMatrix(BlockMatrix(r, c));
                        foreach (vdFigure f in Shown)
                            if (!(f is vdAttribDef) && !f.Deleted) f.Draw(render);
                        render.PopMatrix();
                    }
            foreach (vdAttrib a in mAttributes) a.Draw(render);
        }
    }

    public class vdPoint : vdFigure
    {
        public gPoint InsertionPoint { get; set; } = new gPoint();

        public override Box BoundingBox { get { return new Box(InsertionPoint, InsertionPoint); } }

        protected override void DrawShape(vdRender render) { render.DrawLine(this, InsertionPoint, InsertionPoint); }

        public override void Transformby(Matrix mat)
        {
            InsertionPoint = mat.Transform(InsertionPoint);
            base.Transformby(mat);
        }
    }

    /// <summary>A face of four vertices; bit i of EdgeVisibility hides the edge that starts at vertex i.</summary>
    public class vd3DFace : vdFigure
    {
        public vd3DFace()
        {
            for (int i = 0; i < 4; i++) VertexList.Add(new gPoint());
        }

        public gPoints VertexList { get; set; } = new gPoints();
        public int EdgeVisibility { get; set; }

        public override Box BoundingBox { get { return VertexList.GetBox(); } }

        protected override void DrawShape(vdRender render)
        {
            for (int i = 0; i < VertexList.Count; i++)
                if ((EdgeVisibility & (1 << i)) == 0)
                    render.DrawLine(this, VertexList[i], VertexList[(i + 1) % VertexList.Count]);
        }
    }

    /// <summary>
    /// A mesh: VertexList and, in FaceList, five numbers per face: four 1-based vertex numbers
    /// (0 for none, negative to hide the edge that starts there) and the face's palette index
    /// (-1 for the figure's colour).
    /// </summary>
    public class vdPolyface : vdFigure
    {
        public gPoints VertexList { get; set; } = new gPoints();
        public Int32Array FaceList { get; set; } = new Int32Array();

        /// <summary>The area of the faces (each split into triangles from its first vertex).</summary>
        public double Area()
        {
            double area = 0.0;
            for (int f = 0; f + 4 < FaceList.Count; f += 5)
                for (int i = 1; i + 1 < 4; i++)
                {
                    int a = Math.Abs(FaceList[f]), b = Math.Abs(FaceList[f + i]), c = Math.Abs(FaceList[f + i + 1]);
                    if (a == 0 || b == 0 || c == 0 || a > VertexList.Count || b > VertexList.Count || c > VertexList.Count) continue;
                    gPoint p = VertexList[a - 1], q = VertexList[b - 1], r = VertexList[c - 1];
                    double cx = (q.y - p.y) * (r.z - p.z) - (q.z - p.z) * (r.y - p.y), cy = (q.z - p.z) * (r.x - p.x) - (q.x - p.x) * (r.z - p.z), cz = (q.x - p.x) * (r.y - p.y) - (q.y - p.y) * (r.x - p.x);
                    area += Math.Sqrt(cx * cx + cy * cy + cz * cz) / 2;
                }
            return area;
        }

        /// <summary>Sweeping a section along a path is not in the stand-in: the mesh stays as it is.</summary>
        public bool Generate3dPathSection(vdCurve path, vdCurve section, gPoint basePoint, int resolution, double scale) { return false; }

        public override Box BoundingBox { get { return VertexList.GetBox(); } }

        public override void Transformby(Matrix mat)
        {
            mat.Transform(VertexList);
            base.Transformby(mat);
        }

        /// <summary>Drops the vertices no face uses, renumbering the faces.</summary>
        public void ClearVerticies()
        {
            int[] map = new int[VertexList.Count + 1];
            gPoints used = new gPoints();
            for (int f = 0; f + 4 < FaceList.Count; f += 5)
                for (int i = 0; i < 4; i++)
                {
                    int v = Math.Abs(FaceList[f + i]);
                    if (v == 0 || v > VertexList.Count) continue;
                    if (map[v] == 0) { used.Add(VertexList[v - 1]); map[v] = used.Count; }
                    FaceList[f + i] = Math.Sign(FaceList[f + i]) * map[v];
                }
            VertexList = used;
        }

        protected override void DrawShape(vdRender render)
        {
            for (int f = 0; f + 4 < FaceList.Count; f += 5)
            {
                int count = 0;
                while (count < 4 && FaceList[f + count] != 0 && Math.Abs(FaceList[f + count]) <= VertexList.Count) count++;
                for (int i = 0; i < count; i++)
                {
                    int a = FaceList[f + i], b = FaceList[f + (i + 1) % count];
                    if (a > 0) render.DrawLine(this, VertexList[a - 1], VertexList[Math.Abs(b) - 1]);
                }
            }
        }
    }

    /// <summary>An area bounded by loops of curves, filled as its hatch properties say.</summary>
    public class vdPolyhatch : vdFigure, IvdHatchFigure
    {
        public vdCurvesCollection PolyCurves { get; } = new vdCurvesCollection();
        public vdHatchProperties HatchProperties { get; set; }
        /// <summary>Meshing is not in the stand-in: no mesh is made.</summary>
        public vdPolyface ToMesh(int segments) { return null; }

        private gPoints Loop(vdCurves curves, int resolution, double deviation)
        {
            gPoints pts = new gPoints();
            foreach (vdCurve c in curves) pts.AddRange(c.GetSamplePoints(resolution, deviation));
            pts.makeClosed();
            return pts;
        }

        public override Box BoundingBox
        {
            get
            {
                Box box = new Box();
                foreach (vdCurves curves in PolyCurves) box.AddBox(Loop(curves, 64, 0.0).GetBox());
                return box;
            }
        }

        protected override void DrawShape(vdRender render)
        {
            foreach (vdCurves curves in PolyCurves)
                DrawOutline(render, Loop(curves, render.CurveResolution, PixelDeviation(render)), HatchProperties);
        }
    }

    /// <summary>A window of a paper layout that shows the model.</summary>
    public class vdViewport : vdFigure
    {
        /// <summary>The render that shows the viewport: the document's.</summary>
        public vdRender Render { get { return Document == null ? null : Document.ActiveRender; } }
        private vdHandle mClipHandle = new vdHandle();
        private readonly vdSectionClips mSections = new vdSectionClips();

        public gPoint Center { get; set; } = new gPoint();
        public double Width { get; set; }
        public double Height { get; set; }
        public vdRender.Mode RenderMode { get; set; }
        public bool ShowHidenEdges { get; set; }
        public gPoint ViewCenter { get; set; } = new gPoint();
        public double ViewSize { get; set; } = 100.0;
        public Matrix World2ViewMatrix { get; set; } = new Matrix();
        public StringArray FrozenLayerList { get; set; } = new StringArray();
        public vdSectionClips Sections { get { return mSections; } }
        public Color BkColorEx { get; set; } = Color.Empty;

        /// <summary>The figure that clips the viewport, found by the handle given to SetClipHandle.</summary>
        public vdFigure ClipObj { get { return Document == null ? null : Document.FindObject(mClipHandle) as vdFigure; } set { SetClipHandle(value == null ? null : value.Handle); } }

        public void SetClipHandle(vdHandle handle) { mClipHandle = handle ?? new vdHandle(); }

        public override Box BoundingBox
        {
            get { return new Box(new gPoint(Center.x - Width / 2, Center.y - Height / 2), new gPoint(Center.x + Width / 2, Center.y + Height / 2)); }
        }

        /// <summary>Draws the viewport's frame.</summary>
        protected override void DrawShape(vdRender render)
        {
            Box b = BoundingBox;
            gPoints pts = new gPoints();
            pts.Add(b.Min);
            pts.Add(new gPoint(b.Max.x, b.Min.y));
            pts.Add(b.Max);
            pts.Add(new gPoint(b.Min.x, b.Max.y));
            pts.makeClosed();
            render.DrawPLine(this, pts);
        }
    }
}
