/*
 * Builds one sample drawing in memory and checks that it survives a VDF write and read, and that
 * the SVG, HP-GL and PDF renderers place its figures where expected. Drawing builds the document
 * through Add. Describe turns each model figure and each figure of the Valve block into one line
 * of text, so two documents compare as a single string. Render draws the model in two passes and
 * writes the second pass's stream to a temporary file. It returns that file as Latin-1 text for
 * regex and XML checks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MiviTro.Geometry;
using MiviTro.Professional.Serialize;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using RenderFormats;
using Xunit;

namespace GCL.Tests
{
    /// <summary>VDF files through OpenVDF, and PDF/SVG/HP-GL output through RenderFormats, on the engine stand-in.</summary>
    public class EngineFormatsTests
    {
        private static T Add<T>(vdDocument doc, MiviTro.Professional.vdCollections.vdEntities to, T f, short color) where T : vdFigure
        {
            // The figure is attached to the document and given its defaults first; a negative
            // color leaves the colour those defaults set.
            f.SetUnRegisterDocument(doc);
            f.setDocumentDefaults();
            if (color >= 0) f.PenColor.ColorIndex = color;
            to.AddItem(f);
            return f;
        }

        /// <summary>A line, a polyline with an arc segment, a circle, an arc, a text on its own layer, a block insert and a dimension.</summary>
        private static vdDocument Drawing()
        {
            vdDocument doc = new vdDocument();
            var model = doc.Model.Entities;
            Add(doc, model, new vdLine { StartPoint = new gPoint(0, 0), EndPoint = new gPoint(100, 0) }, 0);
            vdPolyline pl = Add(doc, model, new vdPolyline(), 4);
            pl.VertexList.Add(new Vertex(0, 10, 0, 0));
            pl.VertexList.Add(new Vertex(40, 10, 0, 1));
            pl.VertexList.Add(new Vertex(60, 10, 0, 0));
            pl.LineType = doc.LineTypes.DPIDash;
            Add(doc, model, new vdCircle { Center = new gPoint(80, 30), Radius = 10 }, 2);
            // A custom line type with a dash of 4 and a gap of 1, since negative lengths are gaps;
            // it is added to the document's line types so it is written with the drawing.
            vdLineType center = new vdLineType { Name = "Center" };
            center.Segments.AddItem(new LineTypeSegment { DashLen = 4 });
            center.Segments.AddItem(new LineTypeSegment { DashLen = -1 });
            doc.LineTypes.AddItem(center);
            // The line type is assigned again after Add, so the arc keeps Center whatever Add's
            // defaults set.
            Add(doc, model, new vdArc { Center = new gPoint(20, 40), Radius = 10, EndAngle = Math.PI, LineType = center }, 5).LineType = center;
            vdLayer layer = doc.Layers.Add("Text");
            layer.PenColor.ColorIndex = 1;
            // Passing -1 keeps the default pen colour; the text goes onto the Text layer, whose
            // colour is 1.
            Add(doc, model, new vdText { InsertionPoint = new gPoint(0, -15), Height = 5, TextString = "GCL 123" }, -1).Layer = layer;
            vdBlock block = doc.Blocks.Add("Valve");
            Add(doc, block.Entities, new vdLine { StartPoint = new gPoint(-5, -5), EndPoint = new gPoint(5, 5) }, -1);
            Add(doc, block.Entities, new vdCircle { Radius = 5 }, -1);
            Add(doc, model, new vdInsert { Block = block, InsertionPoint = new gPoint(100, -10), Xscale = 2, Yscale = 2, Rotation = 0.5 }, 3);
            Add(doc, model, new vdDimension { DefPoint2 = new gPoint(100, 0), Style = doc.DimStyles.FindName("Standard") }, 1).TextHeight = 2.5;
            return doc;
        }

        private static string P(gPoint p) { return "(" + p.x + "," + p.y + "," + p.z + ")"; }

        private static string Describe(vdFigure f)
        {
            // Handle, layer, layer colour, pen colour and line type are included, so a round trip
            // must keep identities and styles, not only geometry.
            string s = f.GetType().Name + " " + f.Handle.ToStringValue() + " " + f.Layer.Name + " " + f.Layer.PenColor.ToInt32()
                + " " + f.PenColor.ToInt32() + " " + f.LineType.Name + " ";
            switch (f)
            {
                case vdLine l: return s + P(l.StartPoint) + P(l.EndPoint);
                case vdPolyline p: return s + string.Join("", p.VertexList.Select(v => P(v) + v.Bulge));
                case vdArc a: return s + P(a.Center) + a.Radius + " " + a.StartAngle + " " + a.EndAngle;
                case vdCircle c: return s + P(c.Center) + c.Radius;
                case vdText t: return s + P(t.InsertionPoint) + t.Height + " " + t.TextString + " " + t.Style.Name;
                case vdInsert i: return s + i.Block.Name + P(i.InsertionPoint) + i.Xscale + " " + i.Yscale + " " + i.Rotation;
                case vdDimension d: return s + P(d.DefPoint2) + d.TextHeight + " " + d.TextColor.ToInt32();
            }
            return s;
        }

        private static string Describe(vdDocument doc)
        {
            // The Valve block's figures are appended after the model's, so the block contents are
            // compared as well.
            return string.Join("\n", doc.Model.Entities.Concat(doc.Blocks.FindName("Valve").Entities).Select(Describe));
        }

        [Fact]
        public void VdfWrittenAndReadBackHasTheSameFigures()
        {
            vdDocument doc = Drawing();
            MemoryStream file = new MemoryStream();
            OpenVDF.StreamWriter.Write(new vdfWriter(file), doc, false);

            vdDocument read = new vdDocument();
            vdfReader reader = new vdfReader(new MemoryStream(file.ToArray()));
            Assert.True(OpenVDF.StreamReader.IsVdfValid(reader, false));
            Assert.True(OpenVDF.StreamReader.ReadDocument(reader, read, false));
            // The reader must end exactly at the end of the stream, with no bytes left unread.
            Assert.Equal(reader.BaseStream.Length, reader.BaseStream.Position);
            // Seven model figures: a line, a polyline, a circle, an arc, a text, an insert and a
            // dimension.
            Assert.Equal(7, read.Model.Entities.Count);
            Assert.Equal(Describe(doc), Describe(read));

            // Forty zero bytes must be rejected as a VDF.
            Assert.False(OpenVDF.StreamReader.IsVdfValid(new vdfReader(new MemoryStream(new byte[40])), false));
        }

        /// <summary>Renders the model in two passes (scan, then write) on a 200 x 100 pixel page showing (0,0)-(200,100) one unit a pixel.</summary>
        private static string Render(RenderFormat render, vdDocument doc, Action<RenderFormat> draw = null)
        {
            render.Width = 200;
            render.Height = 100;
            render.ViewCenter = new gPoint(100, 50);
            render.ViewSize = 100;
            render.Palette.Background = Color.White;
            MemoryStream stream = new MemoryStream();
            // Only the second pass writes into the kept stream; the first pass runs with a null
            // stream.
            foreach (MemoryStream pass in new[] { null, stream })
            {
                render.InitializeStream(pass);
                render.IntializePaper(new gPoint(), 200, 100);
                render.StartDraw(true);
                render.StartPage();
                foreach (vdFigure f in doc.Model.Entities) f.Draw(render);
                draw?.Invoke(render);
                render.EndPage();
                render.EndDraw();
            }
            string file = Path.GetTempFileName();
            Assert.True(render.StreamToFile(stream, file));
            // Code page 28591 maps each byte to one character, so binary PDF content survives and
            // character indexes equal byte offsets, which the xref check relies on.
            string text = File.ReadAllText(file, Encoding.GetEncoding(28591));
            File.Delete(file);
            return text;
        }

        /// <summary>True when a polyline of <paramref name="svg"/> runs round the circle (cx, cy, r), in pixels.</summary>
        private static bool HasCircle(string svg, double cx, double cy, double r)
        {
            return Regex.Matches(svg, "points=\"([^\"]*)\"").Cast<Match>().Any(m =>
            {
                // Each points attribute is parsed as space-separated x,y pairs using the invariant
                // culture.
                double[][] pts = m.Groups[1].Value.Trim().Split(' ')
                    .Select(p => p.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();
                // A match needs more than 20 points, all within 1e-4 pixel of radius r from
                // (cx,cy).
                return pts.Length > 20 && pts.All(p => Math.Abs(Math.Sqrt((p[0] - cx) * (p[0] - cx) + (p[1] - cy) * (p[1] - cy)) - r) < 1e-4);
            });
        }

        [Fact]
        public void SvgAndHpglHoldTheFiguresAtTheirCoordinates()
        {
            vdDocument doc = Drawing();
            // SVG pixels are (x, 100 - y).
            string svg = Render(new SvgRender(), doc);
            // The line from (0,0) to (100,0) flips to y = 100 - 0, giving the pixels 0,100 and
            // 100,100.
            Assert.Contains("points=\"0.000000,100.000000 100.000000,100.000000 \"", svg);
            // The circle at (80,30) lands at pixel (80,70).
            Assert.True(HasCircle(svg, 80, 70, 10));
            // The block's radius-5 circle is scaled 2 to radius 10, at the insertion point
            // (100,-10), which is pixel (100,110).
            Assert.True(HasCircle(svg, 100, 110, 10), "the block's circle, scaled 2 at the insertion point");
            // The text at y -15 appears at the translation y 115.
            Assert.Matches("<text transform=\"matrix\\([-0-9. ]* 0.00000000 115.00000000\\)\"[^>]*>GCL 123</text>", svg);

            // HP-GL: 100 mm of paper for the 100 units of the view, 40 plotter units a millimetre.
            string hpgl = Render(new HPGLRender(), doc);
            Assert.StartsWith("IN;", hpgl);
            // The 100-unit line becomes 100 mm, which is 4000 plotter units.
            Assert.Contains("PU,0,0;PD;PA,4000,0;PU;", hpgl);
            // The polyline at y 10 is at 400 units, and its first segment runs to x 40, which is
            // 1600 units.
            Assert.Contains("PU,0,400;PD;PA,1600,400;", hpgl);
        }

        [Fact]
        public void SvgClipGroupHoldsWhatIsDrawnWhileTheClipIsOn()
        {
            // A red pen is pushed inside a clip, and stays on after the clip is popped.
            string svg = Render(new SvgRender(), new vdDocument(), r =>
            {
                // The clip is the square from (10,10) to (50,50).
                r.PushClipPerigram(r.CurrentMatrix, new gPoints { new gPoint(10, 10), new gPoint(50, 10), new gPoint(50, 50), new gPoint(10, 50) });
                r.PushPenstyle(new vdGdiPenStyle { color = Color.Red });
                r.DrawLine(r, new gPoint(0, 20), new gPoint(60, 20));
                r.PopClipPerigram();
                r.DrawLine(r, new gPoint(0, 70), new gPoint(60, 70));
                r.PopPenstyle();
                r.DrawLine(r, new gPoint(0, 90), new gPoint(60, 90));
            });
            System.Xml.Linq.XDocument xml = System.Xml.Linq.XDocument.Parse(svg.Substring(svg.IndexOf('<')));
            // For each polyline starting at x 0 and at the SVG y of 100 - y, it reports whether
            // any ancestor has a clip-path and gives the stroke of the nearest ancestor that has
            // one.
            Func<double, string> lineAt = y => string.Join(" ", xml.Descendants().Where(e => e.Name.LocalName == "polyline"
                    && e.Attribute("points").Value.StartsWith("0.000000," + (100 - y).ToString("0.000000", CultureInfo.InvariantCulture)))
                .Select(e => (e.Ancestors().Any(a => a.Attribute("clip-path") != null) ? "clipped " : "")
                    + e.Ancestors().First(a => a.Attribute("stroke") != null).Attribute("stroke").Value));
            // The line drawn while the clip was on lies inside the clip group, in red.
            Assert.Equal("clipped rgb(255,0,0)", lineAt(20));
            // After the clip is popped the line is no longer clipped but still red, because the
            // pen was popped later.
            Assert.Equal("rgb(255,0,0)", lineAt(70));
            // After the pen is popped the stroke falls back to black.
            Assert.Equal("rgb(0,0,0)", lineAt(90));
        }

        [Fact]
        public void PdfIsWellFormedWithOnePage()
        {
            string pdf = Render(new PdfRender(), Drawing());
            Assert.StartsWith("%PDF-1.4\n", pdf);
            Assert.EndsWith("%%EOF\n", pdf);
            // The pattern includes the newline, so only page objects match and the /Type /Pages
            // tree object does not.
            Assert.Single(Regex.Matches(pdf, "/Type /Page\\n"));
            Assert.Contains("/Count 1\n", pdf);
            // The startxref value is a byte offset; with Latin-1 it can be used directly as a
            // string index.
            int xref = int.Parse(Regex.Match(pdf, "startxref\\n(\\d+)").Groups[1].Value);
            Assert.StartsWith("xref", pdf.Substring(xref));
            // Each in-use entry is a ten-digit offset, generation 00000 and n.
            MatchCollection entries = Regex.Matches(pdf.Substring(xref), "(\\d{10}) 00000 n");
            Assert.NotEmpty(entries);
            // Every offset must point exactly at an object header such as "3 0 obj".
            foreach (Match e in entries)
                Assert.Matches("^\\d+ 0 obj", pdf.Substring(int.Parse(e.Groups[1].Value)));
        }
    }
}
