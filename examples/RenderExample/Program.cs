using System;
using System.Drawing;
using System.IO;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using RenderFormats;

namespace RenderExample
{
    /// <summary>
    /// Does the host's part for RenderFormats: makes a small drawing and renders its model
    /// space to drawing.pdf, drawing.svg and drawing.hpg (one A4 landscape page).
    /// Usage: RenderExample [output folder]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : ".";
            Directory.CreateDirectory(folder);
            vdDocument doc = MakeDrawing();
            Render(new PdfRender(), doc, Path.Combine(folder, "drawing.pdf"));
            Render(new SvgRender { PathFileName = folder + Path.DirectorySeparatorChar }, doc, Path.Combine(folder, "drawing.svg"));
            Render(new HPGLRender(), doc, Path.Combine(folder, "drawing.hpg"));
            Console.WriteLine("Wrote drawing.pdf, drawing.svg and drawing.hpg to " + Path.GetFullPath(folder));
            return 0;
        }

        /// <summary>A line, a polyline with an arc segment, a circle, an arc, a text on its own layer and an insert of a block.</summary>
        public static vdDocument MakeDrawing()
        {
            vdDocument doc = new vdDocument();
            doc.Palette.Background = Color.White;

            doc.Model.Entities.AddItem(Figure(doc, new vdLine { StartPoint = new gPoint(0, 0), EndPoint = new gPoint(100, 0) }, 0));
            vdPolyline pl = Figure(doc, new vdPolyline(), 4);
            pl.VertexList.Add(new Vertex(0, 10, 0, 0));
            pl.VertexList.Add(new Vertex(40, 10, 0, 1));
            pl.VertexList.Add(new Vertex(60, 10, 0, 0));
            pl.VertexList.Add(new Vertex(60, 40, 0, 0));
            pl.LineType = doc.LineTypes.DPIDash;
            doc.Model.Entities.AddItem(pl);
            doc.Model.Entities.AddItem(Figure(doc, new vdCircle { Center = new gPoint(80, 30), Radius = 10 }, 2));
            doc.Model.Entities.AddItem(Figure(doc, new vdArc { Center = new gPoint(20, 40), Radius = 10, StartAngle = 0, EndAngle = Math.PI }, 5));

            vdLayer textLayer = doc.Layers.Add("Text");
            textLayer.PenColor.ColorIndex = 0;
            vdText text = Figure(doc, new vdText { InsertionPoint = new gPoint(0, -15), Height = 5, TextString = "GCL 123" }, -1);
            text.Layer = textLayer;
            doc.Model.Entities.AddItem(text);

            vdBlock block = doc.Blocks.Add("Valve");
            block.Entities.AddItem(Figure(doc, new vdLine { StartPoint = new gPoint(-5, -5), EndPoint = new gPoint(5, 5) }, -1));
            block.Entities.AddItem(Figure(doc, new vdLine { StartPoint = new gPoint(-5, 5), EndPoint = new gPoint(5, -5) }, -1));
            block.Entities.AddItem(Figure(doc, new vdCircle { Radius = 5 }, -1));
            vdInsert insert = Figure(doc, new vdInsert { Block = block, InsertionPoint = new gPoint(100, -10), Xscale = 2, Yscale = 2 }, 3);
            doc.Model.Entities.AddItem(insert);
            return doc;
        }

        /// <summary>Gives a new figure the document's defaults and, for <paramref name="colorIndex"/> 0 and above, a palette colour.</summary>
        private static T Figure<T>(vdDocument doc, T figure, short colorIndex) where T : vdFigure
        {
            figure.SetUnRegisterDocument(doc);
            figure.setDocumentDefaults();
            if (colorIndex >= 0) figure.PenColor.ColorIndex = colorIndex;
            return figure;
        }

        /// <summary>
        /// Fits the model's extents on an A4 landscape page and draws it twice, as the renders
        /// expect: a scan pass without a stream, then the pass that writes; then saves the file.
        /// </summary>
        public static void Render(RenderFormat render, vdDocument doc, string fileName)
        {
            Box ext = new Box();
            foreach (vdFigure f in doc.Model.Entities) ext.AddBox(f.BoundingBox);
            render.UpperLeft = new Point(0, 0);
            render.Width = 842;
            render.Height = 595;
            render.ViewCenter = ext.MidPoint;
            render.ViewSize = Math.Max(ext.Height, ext.Width * render.Height / render.Width) * 1.1;
            render.Palette = doc.Palette;
            render.Title = Path.GetFileName(fileName);

            MemoryStream stream = new MemoryStream();
            render.InitializeStream(null);
            DrawPage(render, doc);
            render.InitializeStream(stream);
            DrawPage(render, doc);
            render.StreamToFile(stream, fileName);
        }

        private static void DrawPage(RenderFormat render, vdDocument doc)
        {
            // HP-GL paper: the view's width in drawing units and the paper height in millimetres (A4: 210).
            render.IntializePaper(new gPoint(), render.ViewSize * render.Width / render.Height, 210.0);
            render.StartDraw(true);
            render.StartPage();
            render.Clear(render.Palette.Background, false);
            foreach (vdFigure f in doc.Model.Entities) f.Draw(render);
            render.EndPage();
            render.EndDraw();
        }
    }
}
