// Part of the engine stand-in (stubs/MiviTro): a layout shown in a control: painting through the GDI+ render, the view (zoom, pan), mouse and keys.
using System;
using System.Drawing;
using System.Windows.Forms;
using MiviTro.Geometry;
using MiviTro.Professional.Actions;
using MiviTro.Professional.vdCollections;
using MiviTro.Render;

namespace MiviTro.Professional.vdPrimaries
{
    public partial class vdLayout
    {
        private ActionManager mActionManager;
        private vdSelection mGripSelection;

        /// <summary>The client size of the control that shows the document (800 by 600 pixels without one).</summary>
        private Size ControlSize
        {
            get
            {
                System.Windows.Forms.Control c = Document == null ? null : Document.ActionControl;
                return c != null ? c.ClientSize : new Size(800, 600);
            }
        }

        /// <summary>Takes the layout's mouse and keys: the document's InitBaseAction handler gives it, else a plain one.</summary>
        internal ActionManager ActionManager
        {
            get
            {
                if (mActionManager == null && Document != null) mActionManager = Document.RaiseInitBaseAction(this) as ActionManager;
                return mActionManager ?? (mActionManager = new ActionManager(this));
            }
        }

        /// <summary>The figures picked with grips by clicks with no action running.</summary>
        internal vdSelection GripSelection
        {
            get
            {
                if (mGripSelection == null) { mGripSelection = new vdSelection("GRIPSELSET"); mGripSelection.SetUnRegisterDocument(Document); }
                return mGripSelection;
            }
        }

        /// <summary>The document's render, made a GDI+ one showing this layout's view on a paper of the control's size.</summary>
        internal vdGdiRender UpdateRender()
        {
            vdGdiRender r = Document.ActiveRender as vdGdiRender;
            if (r == null) Document.ActiveRender = r = new vdGdiRender();
            r.Width = Math.Max(1, ControlSize.Width);
            r.Height = Math.Max(1, ControlSize.Height);
            r.ViewCenter = ViewCenter;
            r.ViewSize = ViewSize;
            r.World2ViewMatrix = World2ViewMatrix;
            r.Palette = Document.Palette;
            return r;
        }

        /// <summary>The world point under pixel <paramref name="pixel"/> of the control.</summary>
        internal gPoint PixelToWorld(Point pixel)
        {
            vdGdiRender r = UpdateRender();
            Matrix toPixel = new Matrix(r.World2ViewMatrix);
            toPixel.Multiply(r.View2PixelMatrix);
            gPoint p = toPixel.GetInvertion().Transform(new gPoint(pixel.X, pixel.Y));
            p.z = 0.0;
            return p;
        }

        #region View
        /// <summary>Shows the figures' extents (with a small margin) in the view; in a turned view those of the lines they draw, which may stand above their boxes (a riser's is its plan symbol).</summary>
        internal void ZoomExtents()
        {
            Box box;
            if (World2ViewMatrix.IsUnitMatrix()) box = Entities.GetBoundingBox(true, true);
            else
            {
                vdSelection.OutlineRender r = new vdSelection.OutlineRender { World2ViewMatrix = World2ViewMatrix };
                foreach (vdFigure f in Entities) if (f.IsVisible()) f.Draw(r);
                box = new Box();
                foreach (gPoint[] line in r.Lines) { box.AddPoint(line[0]); box.AddPoint(line[1]); }
            }
            if (box.IsEmpty) return;
            ZoomWindow(box.Min, box.Max);
            ViewSize *= 1.05;
        }

        /// <summary>Shows the box with corners <paramref name="a"/> and <paramref name="b"/> (view coordinates) whole.</summary>
        internal void ZoomWindow(gPoint a, gPoint b)
        {
            Box box = new Box(a, b);
            double aspect = ControlSize.Height / (double)Math.Max(1, ControlSize.Width);
            double size = Math.Max(box.Height, box.Width * aspect);
            if (size <= 0.0) return;
            ViewCenter = box.MidPoint;
            ViewSize = size;
        }

        /// <summary>Makes the figures <paramref name="factor"/> times bigger on screen, keeping <paramref name="fixedPoint"/> (view coordinates) where it is.</summary>
        internal void ZoomScale(double factor, gPoint fixedPoint)
        {
            if (factor <= 0.0) return;
            gPoint c = ViewCenter;
            if (fixedPoint != null) ViewCenter = new gPoint(fixedPoint.x + (c.x - fixedPoint.x) / factor, fixedPoint.y + (c.y - fixedPoint.y) / factor, c.z);
            ViewSize /= factor;
        }

        /// <summary>Moves the drawing by (dx, dy) view units on the screen; the document's Scroll handlers may change or cancel it.</summary>
        internal void Pan(double dx, double dy)
        {
            bool cancel = false;
            Document.RaiseScroll(ref dx, ref dy, ref cancel);
            if (!cancel) ViewCenter = new gPoint(ViewCenter.x - dx, ViewCenter.y - dy, ViewCenter.z);
        }
        #endregion

        #region The control's calls
        /// <summary>Draws the layout: background, figures, grips, the running action's rubber line; each step may be taken over by the document's handlers.</summary>
        public void Paint(System.Windows.Forms.Control control, PaintEventArgs e)
        {
            vdGdiRender r = UpdateRender();
            if (r.Width < 2 || r.Height < 2) return;
            using (Bitmap buffer = new Bitmap(r.Width, r.Height))
            using (Graphics g = Graphics.FromImage(buffer))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                r.Graphics = g;
                r.StartDraw(true);
                Color bk = BkColorEx.IsEmpty ? r.BkColor : BkColorEx;
                if (!Document.RaiseDrawBackground(this, r)) r.Clear(bk, false);
                if (!Document.RaiseDraw(this, r) && !Document.DisableRedraw)
                {
                    foreach (vdFigure f in Entities)
                    {
                        if (!f.IsVisible() || Document.RaiseDrawFigure(f, r)) continue;
                        f.Draw(r);
                        if ((f.ShowGrips || GripSelection.FindItem(f)) && !Document.RaiseFigureDrawGrips(f, r)) DrawGrips(r, f);
                        Document.RaiseDrawAfterFigure(f, r);
                    }
                    r.EndFigurePen(null);
                }
                Document.RaiseDrawAfter(this, r);
                ActionManager.DrawAction(r);
                Document.RaiseDrawOverAll(this, r);
                r.EndDraw();
                r.Graphics = null;
                e.Graphics.DrawImageUnscaled(buffer, 0, 0);
            }
        }

        private static void DrawGrips(vdGdiRender r, vdFigure f)
        {
            Matrix m = r.World2Pixelmatrix;
            using (Pen pen = new Pen(Color.Blue))
                foreach (gPoint p in f.GetGripPoints())
                {
                    gPoint q = m.Transform(p);
                    r.Graphics.DrawRectangle(pen, (float)q.x - 3, (float)q.y - 3, 6, 6);
                }
        }

        public void MouseDown(System.Windows.Forms.Control control, MouseEventArgs e) { ActionManager.MouseDown(e); }
        public void MouseMove(System.Windows.Forms.Control control, MouseEventArgs e) { ActionManager.MouseMove(e); }
        public void MouseUp(System.Windows.Forms.Control control, MouseEventArgs e) { ActionManager.MouseUp(e); }
        public void MouseWheel(System.Windows.Forms.Control control, MouseEventArgs e) { ActionManager.MouseWheel(e); }
        public void KeyDown(System.Windows.Forms.Control control, KeyEventArgs e) { ActionManager.KeyDown(e); }
        public void KeyPress(System.Windows.Forms.Control control, KeyPressEventArgs e) { ActionManager.KeyPress(e); }

        public void Resize(System.Windows.Forms.Control control)
        {
            Document.RaiseResizeControlWindow(ControlSize.Width, ControlSize.Height);
            control.Invalidate();
        }

        /// <summary>Paints the control now.</summary>
        public void RefreshGraphicsControl(System.Windows.Forms.Control control) { control.Refresh(); }

        // Calls of the control that need nothing from the stand-in (no hover tips, drag sources or idle work).
        public void MouseClick(System.Windows.Forms.Control control, MouseEventArgs e) { }
        public void MouseDoubleClick(System.Windows.Forms.Control control, MouseEventArgs e) { }
        public void MouseEnter(System.Windows.Forms.Control control, EventArgs e) { }
        public void MouseLeave(System.Windows.Forms.Control control, EventArgs e) { }
        public void MouseHover(System.Windows.Forms.Control control, EventArgs e) { }
        public void KeyUp(System.Windows.Forms.Control control, KeyEventArgs e) { }
        public void GotFocus(System.Windows.Forms.Control control, EventArgs e) { }
        public void LostFocus(System.Windows.Forms.Control control, EventArgs e) { }
        public void HandleDestroyed(System.Windows.Forms.Control control, EventArgs e) { }
        public void Invalidated(System.Windows.Forms.Control control, Rectangle invalidRect) { }
        public void OnIdle(System.Windows.Forms.Control control) { }
        public void DragEnter(System.Windows.Forms.Control control, DragEventArgs e) { }
        public void DragOver(System.Windows.Forms.Control control, DragEventArgs e) { }
        public void DragLeave(System.Windows.Forms.Control control, EventArgs e) { }
        public void DragDrop(System.Windows.Forms.Control control, DragEventArgs e) { }
        #endregion
    }
}
