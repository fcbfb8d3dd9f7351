// Part of the engine stand-in (stubs/MiviTro): texts and block attributes.
using System;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.vdFigures
{
    /// <summary>A line of text of Height at InsertionPoint, turned by Rotation (radians); the justification anchors the text at InsertionPoint.</summary>
    public class vdText : vdFigure
    {
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public gPoint AlignmentPoint { get; set; } = new gPoint();
        public double Height { get; set; } = 1.0;
        public double Rotation { get; set; }
        public double WidthFactor { get; set; } = 1.0;
        public string TextString { get; set; } = "";
        public vdTextstyle Style { get; set; }
        public VdConstHorJust HorJustify { get; set; }
        public VdConstVerJust VerJustify { get; set; }
        public VdConstTextstyleFlag Flag { get; set; }

        public override void setDocumentDefaults()
        {
            base.setDocumentDefaults();
            if (Document != null) Style = Document.ActiveTextStyle;
        }

        private grTextStyle GrStyle { get { return Style != null ? Style.GrTextStyle : new grTextStyle("", null); } }

        /// <summary>From the text space of the style (box from the origin, y up) to world coordinates; the font ascent becomes Height.</summary>
        private Matrix TextMatrix(grTextStyle gs, Box box)
        {
            double dx = 0.0, dy = gs.Ascent + gs.TopLeftOffsetY;
            if (HorJustify == VdConstHorJust.VdTextHorCenter) dx = -box.Width / 2;
            else if (HorJustify == VdConstHorJust.VdTextHorRight) dx = -box.Width;
            if (VerJustify == VdConstVerJust.VdTextVerBottom) dy += gs.Descent;
            else if (VerJustify == VdConstVerJust.VdTextVerCen) dy -= gs.Ascent / 2;
            else if (VerJustify == VdConstVerJust.VdTextVerTop) dy -= gs.Ascent;
            double h = Height > 0.0 ? Height : (Style != null && Style.Height > 0.0 ? Style.Height : 1.0);
            Matrix m = new Matrix();
            m.TranslateMatrix(dx - box.Left, dy, 0.0);
            double scale = h / gs.Ascent;
            m.ScaleMatrix(scale * WidthFactor, scale, scale);
            m.RotateZMatrix(Rotation);
            m.TranslateMatrix(InsertionPoint);
            return m;
        }

        /// <summary>The string drawn; attribute values and definitions override it.</summary>
        protected virtual string DisplayString { get { return TextString; } }

        public override Box BoundingBox
        {
            get
            {
                Box box = new Box();
                box.AddPoints(TextBox);
                return box;
            }
        }

        /// <summary>The corners of the text: lower left, lower right, upper right, upper left.</summary>
        public gPoints TextBox
        {
            get
            {
                grTextStyle gs = GrStyle;
                Box tb = gs.GetBaseTextBox(DisplayString ?? "", gs.Extra);
                Matrix m = TextMatrix(gs, tb);
                gPoints pts = new gPoints();
                pts.Add(m.Transform(new gPoint(tb.Left, tb.Bottom)));
                pts.Add(m.Transform(new gPoint(tb.Right, tb.Bottom)));
                pts.Add(m.Transform(new gPoint(tb.Right, tb.Top)));
                pts.Add(m.Transform(new gPoint(tb.Left, tb.Top)));
                return pts;
            }
        }

        public override void Transformby(Matrix mat)
        {
            double scale;
            Rotation = FigureTransform.Angle(mat, InsertionPoint, Rotation, out scale);
            InsertionPoint = mat.Transform(InsertionPoint);
            Height *= scale;
            base.Transformby(mat);
        }

        protected override void DrawShape(vdRender render)
        {
            string str = DisplayString;
            if (string.IsNullOrEmpty(str)) return;
            grTextStyle gs = GrStyle;
            render.PushMatrix(TextMatrix(gs, gs.GetBaseTextBox(str, gs.Extra)));
            render.DrawString(this, gs, gs.Extra, str, null);
            render.PopMatrix();
        }
    }

    /// <summary>The value of an attribute of an insert.</summary>
    public class vdAttrib : vdText
    {
        public bool InVisibleMode { get; set; }
        public string TagString { get; set; } = "";
        public string ValueString { get; set; } = "";

        protected override string DisplayString { get { return ValueString; } }

        public override vdRender.DrawStatus Draw(vdRender render)
        {
            return InVisibleMode ? vdRender.DrawStatus.Failed : base.Draw(render);
        }
        public bool IsConstant { get; set; }
    }

    /// <summary>The definition of an attribute in a block; shown by its tag outside inserts.</summary>
    public class vdAttribDef : vdText
    {
        public bool InVisibleMode { get; set; }
        public string TagString { get; set; } = "";
        public string PromptString { get; set; } = "";
        public string ValueString { get; set; } = "";

        protected override string DisplayString { get { return TagString; } }
        public bool IsConstant { get; set; }
    }
}
