// Part of the engine stand-in (stubs/MiviTro): the layout's base action, which turns the control's mouse and keys into input for the running action, picks, zoom and pan.
using System;
using System.Drawing;
using System.Windows.Forms;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.Actions
{
    /// <summary>
    /// With an action waiting (vdDocument.ActiveAction): the cursor moves it, a left click picks
    /// the point under the cursor (screen to world through the view), typed text followed by
    /// Enter, Space or a right click gives it that text, Esc cancels it. With none: a click picks
    /// the figure under the cursor with grips (when the document's EnableAutoGripOn is set), Esc
    /// drops the grips. Always: the wheel zooms about the cursor, the middle button pans.
    /// </summary>
    public class ActionManager
    {
        private readonly vdLayout mLayout;
        private string mTyped = "";
        private Point? mPanFrom;

        public ActionManager(vdLayout layout) { mLayout = layout; }

        private MiviTro.Professional.vdObjects.vdDocument Document { get { return mLayout.Document; } }

        private gPoint UserPoint(Point pixel) { return Document.World2UserMatrix.Transform(mLayout.PixelToWorld(pixel)); }

        internal void MouseMove(MouseEventArgs e)
        {
            gPoint p = UserPoint(e.Location);
            Document.SetCursorPos(p);
            if (mPanFrom.HasValue)
            {
                double px = mLayout.PixelSize;
                mLayout.Pan((e.X - mPanFrom.Value.X) * px, (mPanFrom.Value.Y - e.Y) * px);
                mPanFrom = e.Location;
                Document.Redraw(true);
            }
            BaseAction action = Document.ActiveAction;
            if (action == null) return;
            action.MouseMove(p);
            Document.Redraw(false);
        }

        internal void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle) { mPanFrom = e.Location; return; }
            BaseAction action = Document.ActiveAction;
            if (action != null)
            {
                if (e.Button == MouseButtons.Left)
                {
                    gPoint p = UserPoint(e.Location);
                    Document.RaiseFilterActionPoint(action, ref p);
                    action.Click(p);
                }
                else if (e.Button == MouseButtons.Right) EnterText();
                Document.Redraw(false);
                return;
            }
            if (e.Button != MouseButtons.Left || !Document.EnableAutoGripOn) return;
            vdFigure f = mLayout.GetEntityFromPoint(e.Location, Document.GlobalRenderProperties.PickSize, false);
            if (f == null && mLayout.GripSelection.Count == 0) return;
            if (f == null) mLayout.GripSelection.RemoveAll();
            else if (mLayout.GripSelection.FindItem(f)) mLayout.GripSelection.RemoveItem(f);
            else mLayout.GripSelection.AddItem(f, true, vdCollections.vdSelection.AddItemCheck.True);
            Document.RaiseGripSelectionModified(mLayout, mLayout.GripSelection);
            Document.Redraw(false);
        }

        internal void MouseUp(MouseEventArgs e) { if (e.Button == MouseButtons.Middle) mPanFrom = null; }

        /// <summary>Each notch of the wheel forward shows the drawing 1.25 times bigger about the cursor.</summary>
        internal void MouseWheel(MouseEventArgs e)
        {
            gPoint under = mLayout.UpdateRender().Pixel2ViewMatrix.Transform(new gPoint(e.X, e.Y));
            mLayout.ZoomScale(Math.Pow(1.25, e.Delta / 120.0), under);
            Document.Redraw(true);
        }

        internal void KeyDown(KeyEventArgs e)
        {
            BaseAction action = Document.ActiveAction;
            if (e.KeyCode == Keys.Escape)
            {
                mTyped = "";
                if (action != null) action.Cancel();
                else if (mLayout.GripSelection.Count > 0) { mLayout.GripSelection.RemoveAll(); Document.RaiseGripSelectionModified(mLayout, mLayout.GripSelection); }
                Document.Redraw(false);
            }
            else if (action != null && (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)) EnterText();
            else if (e.KeyCode == Keys.Back && mTyped.Length > 0) mTyped = mTyped.Substring(0, mTyped.Length - 1);
        }

        internal void KeyPress(KeyPressEventArgs e)
        {
            if (Document.ActiveAction != null && !char.IsControl(e.KeyChar) && e.KeyChar != ' ') mTyped += e.KeyChar;
        }

        /// <summary>Gives the running action the typed text (empty for a plain Enter) and clears it.</summary>
        private void EnterText()
        {
            BaseAction action = Document.ActiveAction;
            string text = mTyped;
            mTyped = "";
            if (action != null) action.TypeString(text);
        }

        /// <summary>Draws the running action's rubber line from its reference point to the cursor.</summary>
        internal void DrawAction(vdRender render)
        {
            BaseAction action = Document.ActiveAction;
            if (action == null || action.ReferencePoint == null || Document.RaiseActionDraw(action)) return;
            Matrix toWorld = Document.User2WorldMatrix;
            render.DrawLine(action, toWorld.Transform(action.ReferencePoint), toWorld.Transform(action.CurrentPoint));
        }
    }
}
