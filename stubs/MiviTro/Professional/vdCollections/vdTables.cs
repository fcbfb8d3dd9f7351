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

        /// <summary>The by-layer line type, added when the table has none (as after ClearAll).</summary>
        public vdLineType ByLayer { get { return FindName(ByLayerName) ?? Add(ByLayerName); } }
        public vdLineType ByBlock { get { return FindName(ByBlockName) ?? Add(ByBlockName); } }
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
        /// <summary>The style "Standard", added when the table has none (as after ClearAll).</summary>
        public vdTextstyle Standard { get { return FindName("Standard") ?? Add("Standard"); } }

        /// <summary>Adds the style "Standard".</summary>
        public override void EnsureDefaults()
        {
            if (FindName("Standard") == null) AddItem(new vdTextstyle { Name = "Standard" });
        }
    }

    public class vdDimstyles : vdNamedCollection<vdDimstyle>
    {
        /// <summary>The style "Standard", added when the table has none (as after ClearAll).</summary>
        public vdDimstyle Standard { get { return FindName("Standard") ?? Add("Standard"); } }

        /// <summary>Adds the style "Standard".</summary>
        public override void EnsureDefaults()
        {
            if (FindName("Standard") == null) AddItem(new vdDimstyle { Name = "Standard" });
            foreach (vdDimstyle d in this)
                if (d.TextStyle == null && Document != null) d.TextStyle = Document.TextStyles.Standard;
        }
    }

    public class vdBlocks : vdNamedCollection<vdBlock>
    {
        /// <summary>
        /// A block named after the drawing file (without folder and extension) holding copies of
        /// its model figures, and the file's blocks that this document lacks; null when the file
        /// cannot be opened. The existing block of that name is returned as it is.
        /// </summary>
        public vdBlock AddFromFile(string fileName, bool checkExists)
        {
            string name = System.IO.Path.GetFileNameWithoutExtension(fileName.Replace('\\', '/'));
            vdBlock block = FindName(name);
            if (block != null || Document == null) return block;
            vdDocument src = Document.OpenCopy(fileName);
            if (src == null) return null;
            foreach (vdBlock b in src.Blocks)
                if (FindName(b.Name) == null) AddItem((vdBlock)b.Clone(Document));
            block = Add(name);
            foreach (vdFigure f in src.Model.Entities) block.Entities.AddItem((vdFigure)f.Clone(Document));
            return block;
        }
        /// <summary>A block named <paramref name="name"/> with the model figures of the drawing in <paramref name="stream"/> (as ToStream writes it); null when it cannot be read.</summary>
        public vdBlock AddFromStream(string name, System.IO.Stream stream)
        {
            if (Document == null || stream == null) return null;
            vdDocument src = new vdDocument();
            System.IO.MemoryStream mem = new System.IO.MemoryStream();
            stream.CopyTo(mem);
            if (!src.LoadFromMemory(mem)) return null;
            vdBlock block = Add(name);
            foreach (vdFigure f in src.Model.Entities) block.Entities.AddItem((vdFigure)f.Clone(Document));
            return block;
        }

        /// <summary>The arrow block of dimensions that draw the default arrow: none.</summary>
        public vdBlock VDDIM_DEFAULT { get { return null; } }
    }

    public class vdGroups : vdNamedCollection<vdGroup>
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
        /// <summary>The image whose file is <paramref name="fileName"/> (compared as full paths), or null.</summary>
        public vdImageDef FindFullPathName(string fileName)
        {
            foreach (vdImageDef d in mItems) if (string.Equals(d.FileName, fileName, StringComparison.OrdinalIgnoreCase)) return d;
            return null;
        }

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
