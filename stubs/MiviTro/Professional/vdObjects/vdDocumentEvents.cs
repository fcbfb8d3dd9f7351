// Part of the engine stand-in (stubs/MiviTro): the document's events for the control that shows it, and its command object.
using System.Drawing;
using MiviTro.Geometry;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.WinMessages;

namespace MiviTro.Professional.Utilities
{
    public delegate void ProgressEventHandler(object sender, long percent, string jobDescription);
}

namespace MiviTro.Professional.vdCollections
{
    public delegate void AddItemEventHandler(object sender, object item, ref bool cancel);
    public delegate void RemoveItemEventHandler(object sender, object item);
    public delegate void RemoveAllItemsEventHandler(object sender);
}

namespace MiviTro.Professional.vdObjects
{
    public partial class vdDocument
    {
        public delegate void InitBaseActionEventHandler(object sender, ref object action);
        public delegate void AddItemEventHandler(object obj, ref bool Cancel);
        public delegate void AfterAddItemEventHandler(object obj);
        public delegate void AfterModifyObjectEventHandler(object sender, string propertyname);
        public delegate void BeforeModifyObjectEventHandler(object sender, string propertyname, object newvalue, ref bool cancel);
        public delegate void AfterOpenDocument(object sender);
        public delegate void BeforeOpenDocument(object sender);
        public delegate void AfterNewDocument(object sender);
        public delegate void FigureDrawEventHandler(object sender, vdRender render, ref bool cancel);
        public delegate void FigureAfterDrawEventHandler(object sender, vdRender render);
        public delegate void EraseObjectEventHandler(object sender, ref bool cancel);
        public delegate void GetGripPointsEventHandler(object sender, gPoints gripPoints, ref bool cancel);
        public delegate void MoveGripPointsAtEventHandler(object sender, Int32Array Indexes, double dx, double dy, double dz, ref bool cancel);
        public delegate void FilterFigureEventHandler(object sender, VdConstFilterFig JobId, vdFigure fig, ref bool cancel);
        public delegate void DrawEventHandler(object sender, vdRender render, ref bool cancel);
        public delegate void DrawAfterEventHandler(object sender, vdRender render);
        public delegate void DrawOverAllEventHandler(object sender, vdRender render, ref bool cancel);
        public delegate void DrawBackgroundEventHandler(object sender, vdRender render, ref bool cancel);
        public delegate void FigureDrawGripsEventHandler(object sender, vdRender render, ref bool cancel);
        public delegate void OpenUrlEventHandler(object sender, ref string urlname, ref bool cancel);
        public delegate void NoFileFindEventHandler(object sender, ref string fileName, ref bool success);
        public delegate void ActionDrawOsnapEventHandler(object sender, OsnapMode mode, vdRender render, ref bool cancel);
        public delegate void ResizeControlWindowEventHandler(object sender, int cx, int cy, ref bool cancel);
        public delegate void ScrollEventHandler(object sender, ref double cx, ref double cy, ref bool cancel);
        public delegate void ActionDrawEventHandler(object sender, object action, bool isHideMode, ref bool cancel);
        public delegate void ActionJobLoopEventHandler(object sender, object action, ref bool cancel);
        public delegate void IsValidOpenFormatEventHandler(object sender, string extension, ref bool success);
        public delegate void GetFileImagePreviewEventHandler(object sender, string Filename, out Image img);
        public delegate void GetOpenFileFilterFormatEventHandler(ref string openFilter);
        public delegate void GetSaveFileFilterFormatEventHandler(ref string saveFilter);
        public delegate void ActionLayoutActivatedEventHandler(object sender, vdLayout deactivated, vdLayout activated);
        public delegate void GripSelectionModifiedEventHandler(object sender, vdLayout layout, vdSelection gripSelection);
        public delegate void FilterActionPointEventHandler(object sender, object action, ref gPoint pt);
        public delegate void ActionErrorEventHandler(object sender, string actionName);
        public delegate void GetDimensionTextEventHandler(object sender, ref string newText);
        public delegate void GetPassWordEventHandler(object sender, string drawingname, ref string password, ref bool cancel);

        /// <summary>A layout asks for the object that takes its mouse and keys (an ActionManager when the handler leaves none).</summary>
        public event InitBaseActionEventHandler OnInitBaseAction;
        public event MiviTro.Professional.Utilities.ProgressEventHandler OnProgress;
        /// <summary>A figure is about to be added to a layout; a handler may cancel it.</summary>
        public event AddItemEventHandler OnAddItem;
        public event AfterAddItemEventHandler OnAfterAddItem;
        public event AfterModifyObjectEventHandler OnAfterModifyObject;
        public event BeforeModifyObjectEventHandler OnBeforeModifyObject;
        public event AfterOpenDocument OnAfterOpenDocument;
        public event BeforeOpenDocument OnBeforeOpenDocument;
        public event AfterNewDocument OnAfterNewDocument;
        /// <summary>A figure (the sender) is about to be drawn on the screen; a handler may skip it.</summary>
        public event FigureDrawEventHandler OnDrawFigure;
        public event FigureAfterDrawEventHandler OnDrawAfterFigure;
        public event EraseObjectEventHandler OnEraseObject;
        public event GetGripPointsEventHandler OnGetGripPoints;
        public event MoveGripPointsAtEventHandler OnMoveGripPointsAt;
        public event FilterFigureEventHandler OnFilterFigure;
        /// <summary>A layout (the sender) is about to draw its figures; a handler may draw instead.</summary>
        public event DrawEventHandler OnDraw;
        public event DrawAfterEventHandler OnDrawAfter;
        public event DrawOverAllEventHandler OnDrawOverAll;
        public event DrawBackgroundEventHandler OnDrawBackground;
        public event FigureDrawGripsEventHandler OnFigureDrawGrips;
        public event OpenUrlEventHandler OnOpenUrl;
        public event NoFileFindEventHandler OnNoFileFind;
        public event ActionDrawOsnapEventHandler OnActionDrawOsnap;
        public event ResizeControlWindowEventHandler OnResizeControlWindow;
        /// <summary>The view is about to move by (cx, cy) drawing units; a handler may change or cancel it.</summary>
        public event ScrollEventHandler OnScroll;
        /// <summary>The running action is about to draw its rubber line.</summary>
        public event ActionDrawEventHandler OnActionDraw;
        public event ActionJobLoopEventHandler OnActionJobLoop;
        public event IsValidOpenFormatEventHandler OnIsValidOpenFormat;
        public event GetFileImagePreviewEventHandler OnGetFileImagePreview;
        public event GetOpenFileFilterFormatEventHandler OnGetOpenFileFilterFormat;
        public event GetSaveFileFilterFormatEventHandler OnGetSaveFileFilterFormat;
        public event ActionLayoutActivatedEventHandler ActionLayoutActivated;
        /// <summary>The figures picked with grips (a click with no action running) changed.</summary>
        public event GripSelectionModifiedEventHandler GripSelectionModified;
        /// <summary>A point picked for the running action (the sender); a handler may move it.</summary>
        public event FilterActionPointEventHandler FilterActionPoint;
        public event ActionErrorEventHandler ActionError;
        public event GetDimensionTextEventHandler GetDimensionText;
        public event GetPassWordEventHandler GetPassWord;

        /// <summary>When set, a click on a figure with no action running picks it with grips.</summary>
        public bool EnableAutoGripOn { get; set; }

        private vdCommandAction mCommandAction;
        public vdCommandAction CommandAction { get { return mCommandAction ?? (mCommandAction = new vdCommandAction(this)); } }

        /// <summary>Window messages of the control; the stand-in takes its input from the control's events instead.</summary>
        public void WndProc(MessageManager.MSG msg) { }

        private gPoint mCursorPos;
        /// <summary>The cursor position over the control (user coordinates), for CCS_CursorPos while no action runs.</summary>
        internal void SetCursorPos(gPoint p) { mCursorPos = p; }

        internal bool RaiseAddItem(object item)
        {
            bool cancel = false;
            if (OnAddItem != null && !FreezeActions) OnAddItem(item, ref cancel);
            return !cancel;
        }

        internal void RaiseAfterAddItem(object item) { if (OnAfterAddItem != null && !FreezeActions) OnAfterAddItem(item); }

        internal bool RaiseGetGripPoints(object figure, gPoints points)
        {
            bool cancel = false;
            if (OnGetGripPoints != null) OnGetGripPoints(figure, points, ref cancel);
            return cancel;
        }

        internal bool RaiseMoveGripPointsAt(object figure, Int32Array indexes, double dx, double dy, double dz)
        {
            bool cancel = false;
            if (OnMoveGripPointsAt != null) OnMoveGripPointsAt(figure, indexes, dx, dy, dz, ref cancel);
            return cancel;
        }

        internal object RaiseInitBaseAction(vdLayout layout)
        {
            object action = null;
            if (OnInitBaseAction != null) OnInitBaseAction(layout, ref action);
            return action;
        }

        internal void RaiseFilterActionPoint(object action, ref gPoint pt) { if (FilterActionPoint != null) FilterActionPoint(this, action, ref pt); }
        internal void RaiseGripSelectionModified(vdLayout layout, vdSelection grips) { if (GripSelectionModified != null) GripSelectionModified(this, layout, grips); }
        internal void RaiseScroll(ref double cx, ref double cy, ref bool cancel) { if (OnScroll != null) OnScroll(this, ref cx, ref cy, ref cancel); }
        internal void RaiseResizeControlWindow(int cx, int cy) { bool cancel = false; if (OnResizeControlWindow != null) OnResizeControlWindow(this, cx, cy, ref cancel); }
        internal bool RaiseActionDraw(object action) { bool cancel = false; if (OnActionDraw != null) OnActionDraw(this, action, false, ref cancel); return cancel; }
        internal bool RaiseDraw(vdLayout layout, vdRender render) { bool cancel = false; if (OnDraw != null) OnDraw(layout, render, ref cancel); return cancel; }
        internal bool RaiseDrawBackground(vdLayout layout, vdRender render) { bool cancel = false; if (OnDrawBackground != null) OnDrawBackground(layout, render, ref cancel); return cancel; }
        internal bool RaiseDrawFigure(vdFigure figure, vdRender render) { bool cancel = false; if (OnDrawFigure != null) OnDrawFigure(figure, render, ref cancel); return cancel; }
        internal void RaiseDrawAfterFigure(vdFigure figure, vdRender render) { if (OnDrawAfterFigure != null) OnDrawAfterFigure(figure, render); }
        internal bool RaiseFigureDrawGrips(vdFigure figure, vdRender render) { bool cancel = false; if (OnFigureDrawGrips != null) OnFigureDrawGrips(figure, render, ref cancel); return cancel; }
        internal void RaiseDrawAfter(vdLayout layout, vdRender render) { if (OnDrawAfter != null) OnDrawAfter(layout, render); }
        internal void RaiseDrawOverAll(vdLayout layout, vdRender render) { bool cancel = false; if (OnDrawOverAll != null) OnDrawOverAll(layout, render, ref cancel); }
        internal void RaiseBeforeOpen() { if (OnBeforeOpenDocument != null) OnBeforeOpenDocument(this); }
        internal void RaiseAfterOpen() { if (OnAfterOpenDocument != null) OnAfterOpenDocument(this); }
        internal void RaiseProgress(long percent, string job) { if (OnProgress != null) OnProgress(this, percent, job); }

        /// <summary>Asks the IsValidOpenFormat handlers whether they read files of <paramref name="extension"/>.</summary>
        internal bool RaiseIsValidOpenFormat(string extension)
        {
            bool success = false;
            if (OnIsValidOpenFormat != null) OnIsValidOpenFormat(this, extension, ref success);
            return success;
        }
    }
}
