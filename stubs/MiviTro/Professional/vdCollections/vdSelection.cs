// Part of the engine stand-in (stubs/MiviTro): selection sets, object filters and the object walker.
using System;
using System.Collections.Generic;
using System.Drawing;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.vdCollections
{
    /// <summary>A named set of figures of a document; adding a figure does not move it out of its layout.</summary>
    public class vdSelection : vdCollection<vdFigure>, IvdNamed
    {
        public enum AddItemCheck { Nochecking = 0, False = 0, True = 1, RemoveInVisibleEntities = 2, dxfHasNoOwnerCheck = 3 }

        private static int sNextId;
        /// <summary>A number unique to each selection made.</summary>
        public int Id { get; } = ++sNextId;

        public override bool AddItem(vdFigure item) { return AddItem(item, true, AddItemCheck.Nochecking); }

        /// <summary>Adds the figures of the active layout that pass <paramref name="filter"/>.</summary>
        public void FilterSelect(vdFilterObject filter)
        {
            if (Document == null) return;
            foreach (vdFigure f in Document.ActiveLayOut.Entities) if (!f.Deleted && (filter == null || filter.Pass(f))) AddItem(f, true, AddItemCheck.True);
        }

        public vdSelection() { }
        public vdSelection(string name) { Name = name; }

        public string Name { get; set; } = "";
        public bool HighLight { get; set; }
        /// <summary>Set while the set is filled in bulk; the stand-in's sets raise no events.</summary>
        public bool FreezeEvents { get; set; }

        /// <summary>Adds a figure; with a check, figures already in the set (and invisible ones when asked) are left out.</summary>
        public bool AddItem(vdFigure item, bool addIfExist, AddItemCheck check)
        {
            if (item == null) return false;
            if (check != AddItemCheck.Nochecking && mItems.Contains(item)) return false;
            if (check == AddItemCheck.dxfHasNoOwnerCheck && item.Deleted) return false;
            if (check == AddItemCheck.RemoveInVisibleEntities && !item.IsVisible()) return false;
            mItems.Add(item);
            return true;
        }

        /// <summary>Adds a figure, leaving it out when <paramref name="checkIfExist"/> is set and it is in the set already.</summary>
        public bool AddItem(vdFigure item, bool checkIfExist) { return AddItem(item, true, checkIfExist ? AddItemCheck.True : AddItemCheck.Nochecking); }

        public void AddRange(IEnumerable<vdFigure> items, AddItemCheck check)
        {
            if (items == null) return;
            foreach (vdFigure f in new List<vdFigure>(items)) AddItem(f, true, check);
        }

        public void ShowGrips(bool show) { foreach (vdFigure f in mItems) f.ShowGrips = show; }

        public Box GetBoundingBox()
        {
            Box box = new Box();
            foreach (vdFigure f in mItems) box.AddBox(f.BoundingBox);
            return box;
        }

        public void Transformby(Matrix matrix) { foreach (vdFigure f in mItems) f.Transformby(matrix); }
        public void Invalidate() { foreach (vdFigure f in mItems) f.Invalidate(); }

        /// <summary>Keeps only the figures that pass <paramref name="filter"/>; true when any are left.</summary>
        public bool ApplyFilter(vdFilterObject filter)
        {
            mItems.RemoveAll(f => filter != null && !filter.Pass(f));
            return mItems.Count > 0;
        }

        /// <summary>
        /// Selects the figures of the active layout: everything, the last one, or those whose drawn
        /// lines lie inside or cross a polygon of view coordinates (two points give the window they
        /// span; a fence is not closed and picks what crosses it).
        /// </summary>
        public void Select(RenderSelect.SelectingMode mode, gPoints points)
        {
            if (Document == null) return;
            vdEntities ents = Document.ActiveLayOut.Entities;
            if (mode == RenderSelect.SelectingMode.LastEntity)
            {
                for (int i = ents.Count - 1; i >= 0; i--)
                    if (!ents[i].Deleted) { AddItem(ents[i], true, AddItemCheck.True); break; }
                return;
            }
            gPoints poly = null;
            if (points != null && points.Count > 0)
            {
                Matrix toWorld = Document.World2ViewMatrix.GetInvertion();
                poly = new gPoints();
                foreach (gPoint p in points) poly.Add(toWorld.Transform(p));
                if (poly.Count == 2) { gPoint a = poly[0], c = poly[1]; poly = new gPoints { a, new gPoint(c.x, a.y), c, new gPoint(a.x, c.y) }; }
            }
            bool fence = mode == RenderSelect.SelectingMode.FencePoly;
            bool byCrossing = fence || mode == RenderSelect.SelectingMode.Crossing || mode == RenderSelect.SelectingMode.CrossingPoly
                || mode == RenderSelect.SelectingMode.CloseBox || mode == RenderSelect.SelectingMode.WindowContent || mode == RenderSelect.SelectingMode.CrossingWindowPolygon
                || mode == RenderSelect.SelectingMode.WindowScan || mode == RenderSelect.SelectingMode.winSelect || mode == RenderSelect.SelectingMode.Poligonal;
            foreach (vdFigure f in ents)
            {
                if (f.Deleted) continue;
                if (poly != null)
                {
                    OutlineRender r = new OutlineRender();
                    f.Draw(r);
                    if (r.Lines.Count == 0) continue;
                    bool inside = !fence && r.Lines.TrueForAll(l => Inside(poly, l[0]) && Inside(poly, l[1]));
                    bool crossing = inside || (!fence && r.Lines.Exists(l => Inside(poly, l[0]))) || r.Lines.Exists(l => Crosses(poly, !fence, l[0], l[1]));
                    if (!(byCrossing ? crossing : inside)) continue;
                }
                AddItem(f, true, AddItemCheck.True);
            }
        }

        private static bool Inside(IList<gPoint> poly, gPoint p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
                if ((poly[i].y > p.y) != (poly[j].y > p.y) && p.x < poly[i].x + (p.y - poly[i].y) * (poly[j].x - poly[i].x) / (poly[j].y - poly[i].y)) inside = !inside;
            return inside;
        }

        private static bool Crosses(gPoints poly, bool closed, gPoint a, gPoint b)
        {
            for (int i = 0; i + 1 < poly.Count || (closed && i < poly.Count); i++)
            {
                gPoint c = poly[i], d = poly[(i + 1) % poly.Count];
                double d1 = (d.x - c.x) * (a.y - c.y) - (d.y - c.y) * (a.x - c.x), d2 = (d.x - c.x) * (b.y - c.y) - (d.y - c.y) * (b.x - c.x);
                double d3 = (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x), d4 = (b.x - a.x) * (d.y - a.y) - (b.y - a.y) * (d.x - a.x);
                if (d1 * d2 <= 0 && d3 * d4 <= 0 && (d1 != 0 || d2 != 0 || d3 != 0 || d4 != 0)) return true;
            }
            return false;
        }

        /// <summary>Collects the lines a figure draws, in world coordinates (view coordinates when given a World2ViewMatrix), dashed line types drawn solid.</summary>
        internal class OutlineRender : vdRender
        {
            public readonly List<gPoint[]> Lines = new List<gPoint[]>();
            public OutlineRender() { mDrawingLineTypeSegments = true; }
            public override void DrawPLine(object sender, gPoints points)
            {
                Matrix m = CurrentMatrix;
                for (int i = 0; i < points.Count; i++)
                    if (i + 1 < points.Count || points.Count == 1) Lines.Add(new[] { m.Transform(points[i]), m.Transform(points[System.Math.Min(i + 1, points.Count - 1)]) });
            }
            public override void DrawSolidPolygon(object sender, gPoints points, PolygonType ptype)
            {
                gPoints closed = new gPoints();
                closed.AddRange(points);
                if (points.Count > 0) closed.Add(points[0]);
                DrawPLine(sender, closed);
            }
            public override void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, Box textBox) { DrawBox(textBox ?? (style == null ? null : style.GetBaseTextBox(str, extra))); }
            public override void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight) { DrawBox(new Box(new gPoint(), new gPoint(cWidth, cHeight))); }
            private void DrawBox(Box b)
            {
                if (b != null && !b.IsEmpty) DrawPLine(null, new gPoints { new gPoint(b.Left, b.Bottom), new gPoint(b.Right, b.Bottom), new gPoint(b.Right, b.Top), new gPoint(b.Left, b.Top), new gPoint(b.Left, b.Bottom) });
            }
        }

        /// <summary>Draws the figures of the set into <paramref name="graphics"/>, the world box <paramref name="bound"/> (in the view of <paramref name="render"/>) filling <paramref name="size"/> pixels.</summary>
        public void RenderToGraphics(Graphics graphics, Region clip, Color background, vdRender render, Size size, Box bound)
        {
            vdGdiRender r = new vdGdiRender { Graphics = graphics, Width = size.Width, Height = size.Height, Palette = Document != null ? Document.Palette : new vdPalette() };
            if (render != null) r.World2ViewMatrix = new Matrix(render.World2ViewMatrix);
            if (bound != null && !bound.IsEmpty) { r.ViewCenter = bound.MidPoint; r.ViewSize = System.Math.Max(bound.Height, bound.Width * size.Height / System.Math.Max(1.0, size.Width)); }
            if (clip != null) graphics.Clip = clip;
            r.StartDraw(true);
            r.Clear(background, false);
            foreach (vdFigure f in mItems) f.Draw(r);
            r.EndDraw();
        }

        /// <summary>A picture of the figures of the set drawn to fit <paramref name="size"/>.</summary>
        public Bitmap ToImage(Color background, vdRender render, Size size, Box box)
        {
            Bitmap bmp = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            using (Graphics g = Graphics.FromImage(bmp)) RenderToGraphics(g, null, background.IsEmpty ? Color.White : background, render, bmp.Size, box);
            return bmp;
        }
    }

    /// <summary>The named selection sets of a document.</summary>
    public class vdSelections : vdNamedCollection<vdSelection>
    {
        /// <summary>A selection is about to be added; a handler may cancel it.</summary>
        public event AddItemEventHandler OnAddItem;
        public event RemoveItemEventHandler OnRemoveItem;
        public event RemoveAllItemsEventHandler OnRemoveAllItems;

        public override bool AddItem(vdSelection item)
        {
            bool cancel = false;
            if (item != null && OnAddItem != null) OnAddItem(this, item, ref cancel);
            return !cancel && base.AddItem(item);
        }

        public new bool RemoveItem(vdSelection item)
        {
            if (!base.RemoveItem(item)) return false;
            if (OnRemoveItem != null) OnRemoveItem(this, item);
            return true;
        }

        public override void RemoveAll()
        {
            base.RemoveAll();
            if (OnRemoveAllItems != null) OnRemoveAllItems(this);
        }
    }
}

namespace MiviTro.Professional.vdObjects
{
    using MiviTro.Professional.vdCollections;

    /// <summary>Conditions on figures: each non-empty list names the values (types, layers, styles...) a figure may have.</summary>
    public class vdFilterObject : vdBaseObject
    {
        public StringArray Blocks { get; } = new StringArray();
        public StringArray DimStyles { get; } = new StringArray();
        public StringArray Labels { get; } = new StringArray();
        public StringArray Layers { get; } = new StringArray();
        public StringArray LayOuts { get; } = new StringArray();
        public StringArray PenColors { get; } = new StringArray();
        public StringArray PenStyles { get; } = new StringArray();
        public StringArray TextStyles { get; } = new StringArray();
        public StringArray Types { get; } = new StringArray();
        public StringArray XProperties { get; } = new StringArray();
        public bool NestedObjects { get; set; }
        /// <summary>0 any figure, 1 visible figures only.</summary>
        public short Visible { get; set; }

        private static bool Has(StringArray list, string value)
        {
            if (list.Count == 0) return true;
            foreach (string s in list) if (string.Equals(s, value, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        /// <summary>True when <paramref name="f"/> meets the type, layer, label and visibility conditions.</summary>
        public bool Pass(vdFigure f)
        {
            if (Visible == 1 && !f.IsVisible()) return false;
            return Has(Types, f.GetType().Name) && Has(Layers, f.Layer != null ? f.Layer.Name : "") && Has(Labels, f.Label);
        }
    }

    public delegate void FilterObjectEventHandler(object sender, object obj, ref bool AddTo);

    /// <summary>Lists the objects of a document that its FilterObject handler accepts.</summary>
    public class ObjectWalker
    {
        private readonly vdDocument mDocument;

        public ObjectWalker(vdDocument document) { mDocument = document; }

        /// <summary>Any value the caller hands to its FilterObject handler.</summary>
        public object mEventContextObject;

        public event FilterObjectEventHandler FilterObject;

        /// <summary>The figures of the layouts and blocks, and the table entries, that the handler keeps (all when there is none).</summary>
        public vdArray<vdBaseObject> FilterObjects()
        {
            vdArray<vdBaseObject> found = new vdArray<vdBaseObject>();
            List<vdBaseObject> all = new List<vdBaseObject>();
            all.AddRange(mDocument.Model.Entities);
            foreach (vdLayout l in mDocument.LayOuts) all.AddRange(l.Entities);
            foreach (vdBlock b in mDocument.Blocks) all.AddRange(b.Entities);
            all.AddRange(mDocument.Layers);
            all.AddRange(mDocument.LineTypes);
            all.AddRange(mDocument.TextStyles);
            all.AddRange(mDocument.DimStyles);
            all.AddRange(mDocument.Blocks);
            foreach (vdBaseObject o in all)
            {
                bool add = true;
                if (FilterObject != null) FilterObject(this, o, ref add);
                if (add) found.AddItem(o);
            }
            return found;
        }

        /// <summary>The objects of <paramref name="collection"/> that are <paramref name="type"/>, with those in the blocks it holds.</summary>
        public static vdArray<vdBaseObject> FilterObjectsOfType(System.Collections.IEnumerable collection, Type type)
        {
            vdArray<vdBaseObject> found = new vdArray<vdBaseObject>();
            foreach (object o in collection)
            {
                if (type.IsInstanceOfType(o)) found.AddItem((vdBaseObject)o);
                vdBlock block = o as vdBlock;
                if (block != null) found.AddRange(FilterObjectsOfType(block.Entities, type));
            }
            return found;
        }
    }
}

namespace MiviTro.Professional.Control
{
    /// <summary>How the engine's message loops react while they wait.</summary>
    public static class ErrorMessageCatcher
    {
        public enum BreakMessageMethod { NullMethod = 0 }
    }
}
