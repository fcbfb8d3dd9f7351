// Part of the engine stand-in (stubs/MiviTro): the document tables and their standard entries.
using System;
using MiviTro.DrawElements;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Utilities;
using MiviTro.Render;

namespace MiviTro.Professional.vdCollections
{
    public class vdLayers : vdNamedCollection<vdLayer>
    {
        /// <summary>Adds layer "0".</summary>
        public override void EnsureDefaults()
        {
            if (FindName("0") == null) AddItem(new vdLayer { Name = "0" });
            foreach (vdLayer l in this)
                if (l.LineType == null && Document != null) l.LineType = Document.LineTypes.Solid;
        }

        /// <summary>A figure on a layer that is not in the table gets a new layer of that name.</summary>
        protected override vdLayer Unresolved(string name) { return Add(name); }
    }

    /// <summary>
    /// The line types. The standard ones (by layer, by block, continuous, invisible and four
    /// dash patterns) are found by name.
    /// </summary>
    public class vdLineTypes : vdNamedCollection<vdLineType>
    {
        internal const string ByLayerName = "ByLayer";
        internal const string ByBlockName = "ByBlock";

        public vdLineType ByLayer { get { return FindName(ByLayerName); } }
        public vdLineType ByBlock { get { return FindName(ByBlockName); } }
        public vdLineType Solid { get { return FindName("Continuous"); } }
        public vdLineType Invisible { get { return FindName("Invisible"); } }
        public vdLineType DPIDash { get { return FindName("DPIDash"); } }
        public vdLineType DPIDot { get { return FindName("DPIDot"); } }
        public vdLineType DPIDashDot { get { return FindName("DPIDashDot"); } }
        public vdLineType DPIDashDotDot { get { return FindName("DPIDashDotDot"); } }

        public override void EnsureDefaults()
        {
            Standard(ByLayerName, "");
            Standard(ByBlockName, "");
            Standard("Continuous", "Solid line");
            Standard("Invisible", "Not drawn", 0.0, -1.0);
            Standard("DPIDash", "__ __ __", 3.0, -1.5);
            Standard("DPIDot", ". . . .", 0.0, -1.0);
            Standard("DPIDashDot", "__ . __ .", 3.0, -1.0, 0.0, -1.0);
            Standard("DPIDashDotDot", "__ . . __", 3.0, -1.0, 0.0, -1.0, 0.0, -1.0);
        }

        private void Standard(string name, string comment, params double[] dashes)
        {
            if (FindName(name) != null) return;
            vdLineType lt = new vdLineType { Name = name, Comment = comment };
            foreach (double d in dashes) lt.Segments.AddItem(new LineTypeSegment { DashLen = d });
            AddItem(lt);
        }
    }

    public class vdTextstyles : vdNamedCollection<vdTextstyle>
    {
        /// <summary>Adds the style "Standard".</summary>
        public override void EnsureDefaults()
        {
            if (FindName("Standard") == null) AddItem(new vdTextstyle { Name = "Standard" });
        }
    }

    public class vdDimstyles : vdNamedCollection<vdDimstyle>
    {
        /// <summary>Adds the style "Standard".</summary>
        public override void EnsureDefaults()
        {
            if (FindName("Standard") == null) AddItem(new vdDimstyle { Name = "Standard" });
        }
    }

    public class vdBlocks : vdNamedCollection<vdBlock>
    {
    }

    public class vdLayouts : vdNamedCollection<vdLayout>
    {
    }

    public class vdHatchPatterns : vdNamedCollection<vdHatchPattern>
    {
        /// <summary>Adds the standard patterns that are missing: ANSI31 (45° lines) and NET (a square grid).</summary>
        public void AddStandards()
        {
            if (FindName("ANSI31") == null)
            {
                vdHatchPattern p = new vdHatchPattern { Name = "ANSI31" };
                p.PatternLines.AddItem(new grPatternLine(45.0, 0, 0, -2.2450640303, 2.2450640303, null, true));
                AddItem(p);
            }
            if (FindName("NET") == null)
            {
                vdHatchPattern p = new vdHatchPattern { Name = "NET" };
                p.PatternLines.AddItem(new grPatternLine(0.0, 0, 0, 0, 3.175, null, true));
                p.PatternLines.AddItem(new grPatternLine(90.0, 0, 0, -3.175, 0, null, true));
                AddItem(p);
            }
        }
    }

    /// <summary>The image files of a document, named by file name.</summary>
    public class vdImages : vdNamedCollection<vdImageDef>
    {
        /// <summary>The image of <paramref name="fileName"/>, read from that file when it is new.</summary>
        public new vdImageDef Add(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return null;
            vdImageDef def = FindName(vdGlobals.GetFileName(fileName));
            if (def != null) return def;
            def = new vdImageDef { FileName = fileName, Name = vdGlobals.GetFileName(fileName) };
            string path = fileName.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            if (System.IO.File.Exists(path))
                def.InternalSetBytes(new MiviTro.Geometry.ByteArray(System.IO.File.ReadAllBytes(path)));
            AddItem(def);
            return def;
        }
    }
}
