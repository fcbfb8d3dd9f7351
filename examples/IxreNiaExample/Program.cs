using System;
using System.IO;
using IxreNia;
using VDrawI5;

namespace IxreNiaExample
{
    /// <summary>
    /// Does a COM client's part for IxreNia: wraps a new engine document in a cvdDocument and,
    /// through the VDrawI5 interfaces only, adds a line, a circle and a text, puts the line on a
    /// new coloured layer, colours the circle, reads the figures back and saves the drawing as
    /// .vdml (the engine's own format, which vdDocument.SaveAs writes without the control).
    /// Usage: IxreNiaExample [output folder]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : ".";
            Directory.CreateDirectory(folder);
            vdDocument doc = new cvdDocument(new MiviTro.Professional.vdObjects.vdDocument());

            vdEntities entities = doc.ActiveLayOut.Entities;
            vdLine line = entities.AddLine(new double[] { 0, 0, 0 }, new double[] { 100, 50, 0 });
            vdCircle circle = entities.AddCircle(new double[] { 50, 25, 0 }, 20);
            entities.AddText("IxreNia", new double[] { 0, -10, 0 }, 5);

            vdLayer pipes = doc.Layers.Add("Pipes");
            pipes.PenColor.ColorIndex = 5;
            line.LayerName = "Pipes";
            circle.PenColor.ColorIndex = 1;
            line.EndPoint = new double[] { 120, 60, 0 };

            double[] end = (double[])line.EndPoint;
            Console.WriteLine("figures: " + entities.Count + ", layers: " + doc.Layers.Count);
            Console.WriteLine("line: layer " + line.LayerName + " (colour " + doc.Layers.FindName("Pipes").PenColor.ColorIndex + "), end (" + end[0] + ", " + end[1] + "), length " + line.Length);
            Console.WriteLine("circle: radius " + circle.Radius + ", colour " + circle.PenColor.ColorIndex + ", area " + circle.Area.ToString("F2"));

            string file = Path.GetFullPath(Path.Combine(folder, "automation.vdml"));
            bool saved = doc.SaveAs(file, VdConstFileVer.vdFileDefault);
            Console.WriteLine(saved ? "saved " + file : "save failed: " + doc.FileError);
            return saved ? 0 : 1;
        }
    }
}
