// Part of the engine stand-in (stubs/MiviTro): members of the document that the automation objects (IxreNia) call.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Xml;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Serialize;

namespace MiviTro.Professional.vdObjects
{
    public partial class vdDocument
    {
        /// <summary>Which figures on locked layers the editing calls leave alone.</summary>
        [Flags]
        public enum LockLayerMethodEnum
        {
            InsertIgnore = 0, SkipInsertFigures = 1, SkipDeletingFigures = 2, SkipTransformingFigures = 4, SkipEnumerateFigures = 8, LockThawedOrIgnore = 16, LockCommands = 32,
        }

        /// <summary>How by-block colours of inserted figures are drawn.</summary>
        public enum BlockColorOperEnum { Default = 0, ByBlockColor = 1 }

        public delegate void GenericErrorEventHandler(object sender, string membername, string errormessage);
        /// <summary>Raised with each error the document reports (RaiseGenericError).</summary>
        public event GenericErrorEventHandler GenericError;
        internal void OnGenericError(string membername, string message) { if (GenericError != null) GenericError(this, membername, message); }

        private vdSelections mSelections;
        public vdSelections Selections { get { return mSelections ?? (mSelections = NewTable(new vdSelections())); } }

        private vdHatchProperties mActiveHatch;
        public vdHatchProperties ActiveHatchProperties
        {
            get
            {
                if (mActiveHatch == null) { mActiveHatch = new vdHatchProperties(); mActiveHatch.SetUnRegisterDocument(this); }
                return mActiveHatch;
            }
        }

        public LockLayerMethodEnum LockLayerMethod { get; set; }
        public Stack<LockLayerMethodEnum> LockLayerMethodStack { get; } = new Stack<LockLayerMethodEnum>();
        public BlockColorOperEnum BlockColorOper { get; set; }
        public VdConstLineWeight ActiveLineWeight { get; set; } = VdConstLineWeight.LW_BYLAYER;
        public VdConstHorJust ActiveTextHorJustify { get; set; }
        public VdConstVerJust ActiveTextVerJustify { get; set; }
        public VdConstGripBlock GripBlock { get; set; }
        public bool GripSnap { get; set; }
        public OsnapMode osnapMode { get; set; }
        /// <summary>Whether osnapMode stays on for every pick (running snaps).</summary>
        public bool OsnapModePreserve { get; set; }
        public bool ShowUCSAxis { get; set; } = true;
        public bool PolarTrack { get; set; }
        public double PolarTrackAngle { get; set; }
        public bool MirrorText { get; set; }
        public bool KeepAttributeHeight { get; set; }
        /// <summary>When set, figures on frozen or deleted layers count as deleted.</summary>
        public bool ExtendedDeletedCheck { get; set; }
        public bool IsModified { get; set; }
        /// <summary>The height in pixels of pictures the document writes.</summary>
        public int ImageSaveSize { get; set; } = 1024;
        public bool DisableRedraw { get; set; }
        public bool DisableShowPrinterPaper { get; set; }
        public bool DisableXrefToolTips { get; set; }
        public bool DisableZoomOnResize { get; set; }
        public bool EnableAutoFocus { get; set; }
        public bool EnableFullCircleArc { get; set; }
        /// <summary>The control that shows the document and runs its actions, if any.</summary>
        public System.Windows.Forms.Control ActionControl { get; set; }
        public vdRender ActiveActionRender { get { return ActiveRender; } }
        public Matrix World2PixelMatrix { get { return ActiveRender.World2Pixelmatrix; } }
        /// <summary>From world coordinates to the view of the active layout (its 3D rotation).</summary>
        public Matrix World2ViewMatrix { get { return ActiveLayOut.World2ViewMatrix; } }
        public Matrix View2WorldMatrix { get { return World2ViewMatrix.GetInvertion(); } }
        /// <summary>The last point an action picked, in world coordinates.</summary>
        public gPoint LastPoint { get { return User2WorldMatrix.Transform(CCS_CursorPos()); } }
        public vdObjectActivator Activator { get; } = new vdObjectActivator();
        public vdProxyClasses ProxyClasses { get; } = new vdProxyClasses();

        /// <summary>The document as a .vdml stream (gzipped when <paramref name="compressed"/>), or null on failure.</summary>
        public MemoryStream ToStream(bool compressed = false)
        {
            try
            {
                MemoryStream mem = new MemoryStream();
                GZipStream zip = compressed ? new GZipStream(mem, CompressionMode.Compress, true) : null;
                using (XmlWriter w = XmlWriter.Create((Stream)zip ?? mem))
                    new Serializer(w, this).SerializeDocument();
                if (zip != null) zip.Dispose();
                mem.Position = 0;
                return mem;
            }
            catch (Exception ex)
            {
                RaiseGenericError("vdDocument.ToStream", ex.Message);
                return null;
            }
        }

        /// <summary>Reads the document from a stream written by ToStream (gzipped or not).</summary>
        public bool LoadFromMemory(MemoryStream stream, bool clearAll = true)
        {
            try
            {
                byte[] bytes = stream.ToArray();
                Stream s = new MemoryStream(bytes);
                if (bytes.Length > 1 && bytes[0] == 0x1f && bytes[1] == 0x8b) s = new GZipStream(s, CompressionMode.Decompress);
                XmlDocument xml = new XmlDocument();
                using (s) xml.Load(s);
                new DeSerializer(this).DeSerializeDocument(xml);
                return true;
            }
            catch (Exception ex)
            {
                RaiseGenericError("vdDocument.LoadFromMemory", ex.Message);
                return false;
            }
        }

        /// <summary>Writes the document to <paramref name="fileName"/> in its format (by extension); true on success.</summary>
        public bool ExportToFile(string fileName) { return SaveAs(fileName); }

        /// <summary>Copies the files the drawing refers to (images, fonts, external references) into <paramref name="folder"/>.</summary>
        public bool ExportDistributionFiles(ref StringArray files, string folder, string extension, string version, bool overwrite)
        {
            if (files == null) files = new StringArray();
            foreach (vdImageDef img in Images)
            {
                string src = FindFile(img.FileName);
                if (src == null) continue;
                string dst = Path.Combine(folder, Path.GetFileName(src));
                File.Copy(src, dst, overwrite);
                files.AddItem(dst);
            }
            return true;
        }

        /// <summary>The full path of <paramref name="fileName"/>, as given, next to the drawing or in the support path.</summary>
        public bool FindFile(string fileName, out string found)
        {
            found = FindFile(fileName);
            return found != null;
        }

        private string FindFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return null;
            string name = fileName.Replace('\\', Path.DirectorySeparatorChar);
            if (File.Exists(name)) return name;
            List<string> dirs = new List<string>(SupportPath.Split(';'));
            if (!string.IsNullOrEmpty(FileName)) dirs.Insert(0, Path.GetDirectoryName(FileName));
            foreach (string d in dirs)
                if (d.Length > 0 && File.Exists(Path.Combine(d, Path.GetFileName(name)))) return Path.Combine(d, Path.GetFileName(name));
            return null;
        }

        public string GetEnvironmentVariable(string variable) { return Environment.GetEnvironmentVariable(variable); }

        public Image GetImageFromFile(string fileName)
        {
            string path = FindFile(fileName);
            try { return path == null ? null : Image.FromFile(path); }
            catch (Exception) { return null; }
        }

        /// <summary>The file properties of a drawing file, or null when it cannot be read.</summary>
        public static vdFileProperties GetFileProperties(string fileName)
        {
            vdDocument doc = new vdDocument();
            return doc.Open(fileName) ? doc.FileProperties : null;
        }

        /// <summary>The big-font (.shx) files of the support path; the stand-in tells them from others by name only, so it lists them all.</summary>
        public StringArray GetBigSHXFonts() { return GetSHXFonts(); }

        /// <summary>True when <paramref name="fileName"/> is a drawing the document opens itself or its IsValidOpenFormat handlers read.</summary>
        public bool IsvalidOpenFormat(string fileName) { bool zipped; return IsOwnFormat(fileName, out zipped) || RaiseIsValidOpenFormat(Path.GetExtension(fileName)); }

        /// <summary>No file dialogs in the stand-in: nothing is chosen.</summary>
        public object GetOpenFileNameDlg(short defaultExtension, string fileName, short multiSelect) { return null; }
        public string GetSaveFileNameDlg(string fileName, out string extension) { extension = Path.GetExtension(fileName ?? ""); return null; }

        /// <summary>Updates every figure of the layouts and blocks after a change from outside (a converter's read).</summary>
        public void Update()
        {
            Model.Update();
            foreach (vdLayout l in LayOuts) l.Update();
            foreach (vdBlock b in Blocks) b.Update();
        }

        /// <summary>Drops the deleted objects.</summary>
        public void GarbageCollector() { ClearEraseItems(); }

        /// <summary>Removes the unused layers, styles, blocks and images; returns how many went.</summary>
        public int Purge() { return Layers.Purge() + TextStyles.Purge() + DimStyles.Purge() + Blocks.Purge() + Images.Purge(); }

        /// <summary>The table entries figures or other entries refer to.</summary>
        internal HashSet<object> UsedTableEntries()
        {
            HashSet<object> used = new HashSet<object> { ActiveLayer, ActiveTextStyle, ActiveDimStyle, ActiveLineType };
            List<vdFigure> figures = new List<vdFigure>(Model.Entities);
            foreach (vdLayout l in LayOuts) figures.AddRange(l.Entities);
            foreach (vdBlock b in Blocks) figures.AddRange(b.Entities);
            foreach (vdFigure f in figures)
            {
                if (f.Deleted) continue;
                used.Add(f.Layer);
                used.Add(f.LineType);
                if (f is vdText) used.Add(((vdText)f).Style);
                if (f is vdInsert) used.Add(((vdInsert)f).Block);
                if (f is vdDimension) used.Add(((vdDimension)f).Style);
                if (f is vdImage) used.Add(((vdImage)f).ImageDefinition);
                IvdHatchFigure h = f as IvdHatchFigure;
                if (h != null && h.HatchProperties != null) { used.Add(h.HatchProperties.HatchBlock); used.Add(h.HatchProperties.HatchImage); }
            }
            foreach (vdLayer l in Layers) used.Add(l.LineType);
            foreach (vdDimstyle d in DimStyles) used.Add(d.TextStyle);
            return used;
        }

        /// <summary>Adds to each given table the entries of the document's table that nothing uses.</summary>
        public void GetUnUsedTables(vdLayers layers, vdBlocks blocks, vdDimstyles dimstyles, vdLineTypes linetypes, vdTextstyles textstyles, vdImages images, vdHatchPatterns patterns)
        {
            HashSet<object> used = UsedTableEntries();
            if (layers != null) foreach (vdLayer l in Layers) if (!used.Contains(l) && l.Name != "0") layers.AddItem(l);
            if (blocks != null) foreach (vdBlock b in Blocks) if (!used.Contains(b)) blocks.AddItem(b);
            if (dimstyles != null) foreach (vdDimstyle d in DimStyles) if (!used.Contains(d)) dimstyles.AddItem(d);
            if (textstyles != null) foreach (vdTextstyle t in TextStyles) if (!used.Contains(t)) textstyles.AddItem(t);
            if (images != null) foreach (vdImageDef i in Images) if (!used.Contains(i)) images.AddItem(i);
        }

        /// <summary>The figures of the action layout whose extents hold the pixel <paramref name="pixel"/> (within pickSize pixels).</summary>
        public vdEntities Select3d(Point pixel, int pickSize)
        {
            vdEntities found = new vdEntities();
            Matrix toWorld = World2PixelMatrix.GetInvertion();
            gPoint a = toWorld.Transform(new gPoint(pixel.X - pickSize, pixel.Y - pickSize)), b = toWorld.Transform(new gPoint(pixel.X + pickSize, pixel.Y + pickSize));
            Box pick = new Box(a, b);
            foreach (vdFigure f in ActionLayout.Entities)
            {
                Box fb = f.IsVisible() ? f.BoundingBox : null;
                if (fb != null && !fb.IsEmpty && fb.Left <= pick.Right && fb.Right >= pick.Left && fb.Bottom <= pick.Top && fb.Top >= pick.Bottom) found.AddItem(f);
            }
            return found;
        }

        /// <summary>The figure with a grip at pixel position <paramref name="pixel"/>, and the grip's index.</summary>
        public vdFigure GetGripFromPoint(gPoint pixel, ref int index)
        {
            foreach (vdFigure f in ActionLayout.Entities)
            {
                if (f.Deleted || !f.ShowGrips) continue;
                gPoints grips = f.GetGripPoints();
                for (int i = 0; i < grips.Count; i++)
                {
                    gPoint p = World2PixelMatrix.Transform(grips[i]);
                    if (Math.Abs(p.x - pixel.x) <= 4 && Math.Abs(p.y - pixel.y) <= 4) { index = i; return f; }
                }
            }
            return null;
        }
    }

    /// <summary>Creates the objects of the types a document knows by name (the stand-in's figures and registered types).</summary>
    public class vdObjectActivator
    {
        private readonly Dictionary<string, Type> mTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public void AddType(Type type) { if (type != null) mTypes[type.Name] = type; }
        public object CreateInstanceFromType(Type type) { return type == null ? null : System.Activator.CreateInstance(type); }

        public object CreateInstance(string name)
        {
            Type t;
            if (!mTypes.TryGetValue(name ?? "", out t)) t = typeof(vdFigure).Assembly.GetType("MiviTro.Professional.vdFigures." + name, false, true);
            return t == null ? null : CreateInstanceFromType(t);
        }
    }

    /// <summary>The classes of custom objects a drawing uses, kept so that they are known when it is read again.</summary>
    public class vdProxyClasses
    {
        private readonly List<string[]> mClasses = new List<string[]>();

        public void Add(Type type) { if (type != null) mClasses.Add(new[] { type.Name, type.AssemblyQualifiedName }); }
        public void Add(int flag, string name, string assembly, string progId, string description) { mClasses.Add(new[] { name, assembly, progId, description }); }
    }
}
