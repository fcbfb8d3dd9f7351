// Part of the engine stand-in (stubs/MiviTro): the drawing document.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdUnRedo;
using MiviTro.Render;

namespace MiviTro.Professional.vdObjects
{
    /// <summary>
    /// A drawing: its tables (layers, line types, text and dimension styles, blocks, hatch
    /// patterns, images), the model space layout with its figures, the paper layouts, and the
    /// drawing settings. Every object with a handle is registered in its handle table.
    /// </summary>
    public partial class vdDocument : vdBaseObject
    {
        private readonly Dictionary<ulong, vdObject> mHandles = new Dictionary<ulong, vdObject>();
        private ulong mHandleCurrent;
        private vdLayout mActiveLayout;

        public vdDocument()
        {
            UndoHistory = new vdUndoHistory(this);
            Palette = NewTable(new vdPalette());
            LineTypes = NewTable(new vdLineTypes());
            Layers = NewTable(new vdLayers());
            TextStyles = NewTable(new vdTextstyles());
            DimStyles = NewTable(new vdDimstyles());
            Blocks = NewTable(new vdBlocks());
            HatchPatterns = NewTable(new vdHatchPatterns());
            Images = NewTable(new vdImages());
            LayOuts = NewTable(new vdLayouts());
            Groups = NewTable(new vdGroups());
            Lights = NewTable(new vdLights());
            Model = new vdLayout();
            New();
        }

        private T NewTable<T>(T table) where T : vdBaseObject
        {
            table.SetUnRegisterDocument(this);
            return table;
        }

        public override vdDocument Document { get { return this; } }
        public vdDocument TopMostDocumet { get { return this; } }

        #region Tables and layouts
        public vdPalette Palette { get; private set; }
        public vdLineTypes LineTypes { get; private set; }
        public vdLayers Layers { get; private set; }
        public vdTextstyles TextStyles { get; private set; }
        public vdDimstyles DimStyles { get; private set; }
        public vdBlocks Blocks { get; private set; }
        public vdHatchPatterns HatchPatterns { get; private set; }
        public vdImages Images { get; private set; }
        public vdLights Lights { get; private set; }
        public vdLayouts LayOuts { get; private set; }
        public vdLayout Model { get; private set; }
        public vdGroups Groups { get; private set; }

        /// <summary>The layout being worked in; the model when none is set.</summary>
        public vdLayout ActiveLayOut
        {
            get { return mActiveLayout ?? Model; }
            set { mActiveLayout = value; }
        }
        #endregion

        #region Settings
        public vdFileProperties FileProperties { get; } = new vdFileProperties();
        private vdProgressMeter mMeterProgress;
        /// <summary>Its changes reach the document's OnProgress handlers.</summary>
        public vdProgressMeter MeterProgress { get { return mMeterProgress ?? (mMeterProgress = new vdProgressMeter { Changed = RaiseProgress }); } }
        public vdUndoHistory UndoHistory { get; }
        public bool FreezeActions { get; set; }
        /// <summary>Options of the open in progress; bit 2 renames invalid table names.</summary>
        public int Openflags { get; set; }
        public string Version { get; set; } = "";
        public string SupportPath { get; set; } = "";

        public VdConstLineWeight LineWeight { get; set; }
        public bool LineWeightDisplay { get; set; }
        /// <summary>The section clips of the active layout.</summary>
        public vdSectionClips GetActiveSections() { return ActiveLayOut.Sections; }
        public double AngBase { get; set; }
        public VdConstAngDir Angdir { get; set; }
        public AUnits aunits { get; private set; }
        public LUnits lunits { get; private set; }
        public int PointStyleMode { get; set; }
        public double PointStyleSize { get; set; }
        public gPoint BasePoint { get; set; }
        public Box Limits { get; private set; }
        public bool OrthoMode { get; set; }
        public double LineTypeScale { get; set; }
        public double ActivePenWidth { get; set; }
        /// <summary>The drawing units of inserted blocks (the DXF INSUNITS numbers).</summary>
        public enum InsUnitsEnum { Unitless = 0 }
        public InsUnitsEnum InsUnits { get; set; }
        public GlobalRenderProperties GlobalRenderProperties { get; } = new GlobalRenderProperties();
        /// <summary>How the figures' tool tips are shown.</summary>
        public ToolTipProperties ToolTipDispProps { get; } = new ToolTipProperties();
        /// <summary>The render of the control that shows the document; a plain render until one is set.</summary>
        public vdRender ActiveRender { get { return mActiveRender ?? (mActiveRender = new vdRender()); } set { mActiveRender = value; } }
        private vdRender mActiveRender;
        public vdRender.Mode RenderMode { get { return ActiveLayOut.RenderMode; } set { ActiveLayOut.RenderMode = value; } }
        public gPoint ViewCenter { get { return ActiveLayOut.ViewCenter; } set { ActiveLayOut.ViewCenter = value; } }
        public double ViewSize { get { return ActiveLayOut.ViewSize; } set { ActiveLayOut.ViewSize = value; } }

        public vdColor ActivePenColor { get; private set; }
        public vdLineType ActiveLineType { get; set; }
        public vdLayer ActiveLayer { get; set; }
        public vdTextstyle ActiveTextStyle { get; set; }
        public vdDimstyle ActiveDimStyle { get; set; }

        public bool GridMode { get { return ActiveLayOut.GridMode; } set { ActiveLayOut.GridMode = value; } }
        public double GridSpaceX { get { return ActiveLayOut.GridSpaceX; } set { ActiveLayOut.GridSpaceX = value; } }
        public double GridSpaceY { get { return ActiveLayOut.GridSpaceY; } set { ActiveLayOut.GridSpaceY = value; } }
        public bool SnapMode { get { return ActiveLayOut.SnapMode; } set { ActiveLayOut.SnapMode = value; } }
        public double SnapSpaceX { get { return ActiveLayOut.SnapSpaceX; } set { ActiveLayOut.SnapSpaceX = value; } }
        public double SnapSpaceY { get { return ActiveLayOut.SnapSpaceY; } set { ActiveLayOut.SnapSpaceY = value; } }
        public double SnapAngle { get { return ActiveLayOut.SnapAngle; } set { ActiveLayOut.SnapAngle = value; } }
        public vdRender.VdConstSnapStyle SnapStyle { get { return ActiveLayOut.SnapStyle; } set { ActiveLayOut.SnapStyle = value; } }
        public vdRender.VdConstSnapIso SnapIso { get { return ActiveLayOut.SnapIso; } set { ActiveLayOut.SnapIso = value; } }
        public gPoint SnapBase { get { return ActiveLayOut.SnapBase; } set { ActiveLayOut.SnapBase = value; } }
        #endregion

        #region Handles
        public ulong HandleCurrent { get { return mHandleCurrent; } }

        /// <summary>Handles below this value are not given to new objects.</summary>
        public void SetCurrentHandle(ulong value) { mHandleCurrent = value; }

        public vdHandle CreateNewHandle() { return new vdHandle(++mHandleCurrent); }

        public void AddObjectHandleToTable(vdObject obj)
        {
            if (obj.Handle.Value == 0) obj.ModifyHandle(CreateNewHandle(), this);
            mHandles[obj.Handle.Value] = obj;
            if (obj.Handle.Value > mHandleCurrent) mHandleCurrent = obj.Handle.Value;
        }

        /// <summary>
        /// Gives <paramref name="obj"/> the handle <paramref name="handle"/> (read from a file) and
        /// registers it under it; an object that had that handle gets a new one.
        /// </summary>
        public void RegisterObjectHandle(vdObject obj, vdHandle handle)
        {
            vdObject old, other;
            if (mHandles.TryGetValue(obj.Handle.Value, out old) && old == obj) mHandles.Remove(obj.Handle.Value);
            mHandles.TryGetValue(handle.Value, out other);
            obj.ModifyHandle(new vdHandle(handle), this);
            if (other != null && other != obj) other.ModifyHandle(CreateNewHandle(), this);
        }

        /// <summary>The object registered under <paramref name="handle"/> when it is a <paramref name="type"/>, else null.</summary>
        public vdObject FindFromHandle(vdHandle handle, Type type)
        {
            vdObject obj = FindObject(handle);
            return obj != null && (type == null || type.IsInstanceOfType(obj)) ? obj : null;
        }

        internal vdObject FindObject(vdHandle handle)
        {
            vdObject obj;
            return handle != null && mHandles.TryGetValue(handle.Value, out obj) ? obj : null;
        }

        /// <summary>The number of objects with a handle.</summary>
        public int PrimaryCount { get { return mHandles.Count; } }
        #endregion

        /// <summary>Removes the deleted figures from the layouts and blocks and the deleted entries from the tables.</summary>
        public void ClearEraseItems()
        {
            Model.Entities.RemoveDeleted();
            foreach (vdLayout l in LayOuts) l.Entities.RemoveDeleted();
            foreach (vdBlock b in Blocks) b.Entities.RemoveDeleted();
            Layers.RemoveDeleted(); LineTypes.RemoveDeleted(); TextStyles.RemoveDeleted(); DimStyles.RemoveDeleted();
            Blocks.RemoveDeleted(); LayOuts.RemoveDeleted(); Groups.RemoveDeleted();
        }

        /// <summary>The names of the extended properties of all objects of the document, each once.</summary>
        public StringArray GetAllXpropertiesNames()
        {
            StringArray names = new StringArray();
            foreach (vdObject obj in mHandles.Values)
            {
                vdPrimary p = obj as vdPrimary;
                if (p == null || obj.Deleted) continue;
                foreach (vdXProperty x in p.XProperties)
                    if (!x.Deleted && !names.Contains(x.Name, true)) names.AddItem(x.Name);
            }
            return names;
        }

        /// <summary>The TrueType font families installed.</summary>
        public StringArray GetTTFFonts()
        {
            StringArray names = new StringArray();
            using (InstalledFontCollection fonts = new InstalledFontCollection())
                foreach (FontFamily f in fonts.Families) names.AddItem(f.Name);
            return names;
        }

        /// <summary>The shape font files (*.shx) in the support path.</summary>
        public StringArray GetSHXFonts()
        {
            StringArray names = new StringArray();
            foreach (string dir in SupportPath.Split(';'))
                if (dir.Length > 0 && Directory.Exists(dir))
                    foreach (string file in Directory.GetFiles(dir, "*.shx")) names.AddItem(Path.GetFileNameWithoutExtension(file));
            return names;
        }

        /// <summary>The font files of the system fonts folder, by upper-case file name, with their family names.</summary>
        public static Dictionary<string, string> GetTTFFileNames()
        {
            Dictionary<string, string> files = new Dictionary<string, string>();
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir)) return files;
            foreach (string file in Directory.GetFiles(dir, "*.ttf"))
                try
                {
                    using (PrivateFontCollection pfc = new PrivateFontCollection())
                    {
                        pfc.AddFontFile(file);
                        if (pfc.Families.Length > 0) files[Path.GetFileName(file).ToUpperInvariant()] = pfc.Families[0].Name;
                    }
                }
                catch (Exception) { }
            return files;
        }

        /// <summary>The family name of the font file <paramref name="fileName"/>, or null.</summary>
        public static string GetTTFFontName(string fileName, Dictionary<string, string> ttfFiles)
        {
            string name;
            return ttfFiles != null && ttfFiles.TryGetValue(Path.GetFileName(fileName).ToUpperInvariant(), out name) ? name : null;
        }

        /// <summary>Empties the document: no tables entries, figures, layouts or handles.</summary>
        public void ClearAll()
        {
            mHandles.Clear();
            mHandleCurrent = 0;
            UndoHistory.Forget();
            Palette.Reset();
            LineTypes.RemoveAll();
            Layers.RemoveAll();
            TextStyles.RemoveAll();
            DimStyles.RemoveAll();
            Blocks.RemoveAll();
            HatchPatterns.RemoveAll();
            Images.RemoveAll();
            Lights.RemoveAll();
            LayOuts.RemoveAll();
            Groups.RemoveAll();
            Model = new vdLayout();
            Model.Name = "Model";
            Model.SetUnRegisterDocument(this);
            mActiveLayout = null;
            ActivePenColor = new vdColor();
            ActivePenColor.SetUnRegisterDocument(this);
            ActiveLineType = null;
            ActiveLayer = null;
            ActiveTextStyle = null;
            ActiveDimStyle = null;
        }

        /// <summary>Makes the document a new, empty drawing with the default tables and settings.</summary>
        public void New()
        {
            ClearAll();
            FileProperties.Reset();
            LineWeight = VdConstLineWeight.LW_DEFAULT;
            LineWeightDisplay = false;
            AngBase = 0.0;
            Angdir = 0;
            aunits = new AUnits();
            lunits = new LUnits();
            PointStyleMode = 0;
            PointStyleSize = 1.0;
            BasePoint = new gPoint();
            Limits = new Box(new gPoint(0, 0), new gPoint(420, 297));
            OrthoMode = false;
            LineTypeScale = 1.0;
            EnsureDefaults();
        }

        /// <summary>
        /// Adds the standard table entries that are missing, resolves the names read before their
        /// objects existed, and sets the current layer, line type and styles when none is set.
        /// </summary>
        public void EnsureDefaults()
        {
            LineTypes.EnsureDefaults();
            Layers.EnsureDefaults();
            TextStyles.EnsureDefaults();
            DimStyles.EnsureDefaults();
            Blocks.EnsureDefaults();
            HatchPatterns.AddStandards();
            Layers.ResolvePending();
            LineTypes.ResolvePending();
            TextStyles.ResolvePending();
            DimStyles.ResolvePending();
            Blocks.ResolvePending();
            Images.ResolvePending();
            if (ActiveLayer == null) ActiveLayer = Layers.FindName("0");
            if (ActiveLineType == null) ActiveLineType = LineTypes.ByLayer;
            if (ActiveTextStyle == null) ActiveTextStyle = TextStyles.FindName("Standard");
            if (ActiveDimStyle == null) ActiveDimStyle = DimStyles.FindName("Standard");
        }

        /// <summary>Reports an error of <paramref name="membername"/>.</summary>
        public void RaiseGenericError(string membername, string message)
        {
            Trace.TraceError(membername + ": " + message);
            OnGenericError(membername, message);
        }
    }
}
