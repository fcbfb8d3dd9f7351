// Part of the engine stand-in (stubs/MiviTro): the document's requests for user input (points, entities, keywords).
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.CommandActions;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Professional.ActionUtilities
{
    /// <summary>
    /// Each request adds an action to the document and waits for it (see BaseAction). Points are
    /// in user coordinates; typed keywords come back as strings, Esc as null or Cancel.
    /// </summary>
    public class vdActionUtility
    {
        private readonly vdDocument mDocument;
        private string[] mKeywords;

        public vdActionUtility(vdDocument document) { mDocument = document; }

        /// <summary>Keywords the next request accepts, each as "Name;Alias;alias".</summary>
        public void SetAcceptedStringValues(string[] values, object defaultValue) { mKeywords = values; }

        private BaseAction Run(BaseAction action)
        {
            action.SetAcceptedStringValues(mKeywords);
            mKeywords = null;
            mDocument.ActionAdd(action);
            action.WaitToFinish();
            return action;
        }

        private static StatusCode Point(BaseAction action, out gPoint point)
        {
            point = action.Value as gPoint;
            if (action.Status != StatusCode.Success) return action.Status;
            return point != null ? StatusCode.Success : StatusCode.Error;
        }

        /// <summary>The answer to a point request: a right click or Enter with nothing typed ends it as Esc does, with null.</summary>
        private static object PointAnswer(BaseAction action) { return "".Equals(action.Value) ? null : action.Value; }

        /// <summary>A picked point, a typed string, or null on cancel, a right click or an empty Enter.</summary>
        public object getUserPoint() { return PointAnswer(Run(new BaseAction(null, mDocument.ActionLayout))); }

        public StatusCode getUserPoint(out gPoint point) { return Point(Run(new BaseAction(null, mDocument.ActionLayout)), out point); }

        public StatusCode getUserRefPoint(gPoint reference, out gPoint point) { return Point(Run(new ActionLine(reference, mDocument.ActionLayout)), out point); }

        /// <summary>A point picked with a rubber line from <paramref name="reference"/>, a typed string, or null on cancel, a right click or an empty Enter.</summary>
        public object getUserRefPointLine(gPoint reference) { return PointAnswer(Run(new ActionLine(reference, mDocument.ActionLayout))); }

        /// <summary>The topmost figure of the action layout whose extents hold the picked point, and the point.</summary>
        public StatusCode getUserEntity(out vdFigure entity, out gPoint point)
        {
            entity = null;
            StatusCode sc = Point(Run(new BaseAction(null, mDocument.ActionLayout)), out point);
            if (sc != StatusCode.Success) return sc;
            gPoint w = mDocument.User2WorldMatrix.Transform(point);
            foreach (vdFigure f in mDocument.ActionLayout.Entities)
            {
                Box b = f.Deleted ? null : f.BoundingBox;
                if (b != null && b.PointInBox(w)) entity = f;
            }
            return sc;
        }

        #region Requests of the automation objects
        /// <summary>The angle (radians) of a point picked from <paramref name="reference"/>, a typed string, or null on cancel.</summary>
        public object getUserAngle(gPoint reference) { return Run(new ActionArc(reference, 0.0, 0.0, mDocument.ActionLayout)).Value; }

        /// <summary>The distance of a point picked from <paramref name="reference"/>, a typed string, or null on cancel.</summary>
        public object getUserDist(gPoint reference) { return Run(new ActionCircle(reference ?? new gPoint(), mDocument.ActionLayout)).Value; }

        /// <summary>The other corner of a rectangle from <paramref name="reference"/>, a typed string, or null on cancel.</summary>
        public object getUserRect(gPoint reference) { return Run(new ActionLine(reference, mDocument.ActionLayout)).Value; }

        public object getUserRefPoint(gPoint reference) { return getUserRefPointLine(reference); }

        public StatusCode getUserPointDCS(out gPoint point) { return getUserPoint(out point); }

        /// <summary>A typed string, or null on cancel.</summary>
        public string getUserString() { return Run(new BaseAction(null, mDocument.ActionLayout)).Value as string; }

        public StatusCode getUserInt(out int value)
        {
            value = 0;
            BaseAction a = Run(new BaseAction(null, mDocument.ActionLayout));
            return a.Status == StatusCode.Success && int.TryParse(a.Value as string, out value) ? StatusCode.Success : a.Status == StatusCode.Success ? StatusCode.Error : a.Status;
        }

        public StatusCode getUserDouble(out double value)
        {
            value = 0.0;
            BaseAction a = Run(new BaseAction(null, mDocument.ActionLayout));
            return a.Status == StatusCode.Success && double.TryParse(a.Value as string, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? StatusCode.Success : a.Status == StatusCode.Success ? StatusCode.Error : a.Status;
        }

        /// <summary>The figures of the action layout inside the window from <paramref name="viewPoint"/> to a picked corner (view coordinates); UserInput when the user finished it.</summary>
        public StatusCode getUserStartWindowSelection(gPoint viewPoint, out MiviTro.Professional.vdCollections.vdSelection selection)
        {
            selection = new MiviTro.Professional.vdCollections.vdSelection();
            selection.SetUnRegisterDocument(mDocument);
            BaseAction a = Run(new ActionLine(viewPoint, mDocument.ActionLayout));
            gPoint corner = a.Value as gPoint;
            if (a.Status != StatusCode.Success || corner == null) return a.Status;
            gPoints window = new gPoints();
            window.Add(viewPoint);
            window.Add(mDocument.World2ViewMatrix.Transform(mDocument.User2WorldMatrix.Transform(corner)));
            selection.Select(MiviTro.Render.RenderSelect.SelectingMode.Window, window);
            return StatusCode.UserInput;
        }

        /// <summary>As above from <paramref name="pixel"/> of the action render; Success when the user finished the window.</summary>
        public StatusCode getUserStartWindowSelection(System.Drawing.Point pixel, out MiviTro.Professional.vdCollections.vdSelection selection)
        {
            StatusCode ret = getUserStartWindowSelection(mDocument.ActiveActionRender.Pixel2ViewMatrix.Transform(new gPoint(pixel.X, pixel.Y, 0)), out selection);
            return ret == StatusCode.UserInput ? StatusCode.Success : ret;
        }

        /// <summary>
        /// Figures the user picks: a click on a figure adds it, a click on empty space starts a
        /// window to a second corner; Enter or a right click ends, Esc gives null. Figures on
        /// locked layers are left out.
        /// </summary>
        public MiviTro.Professional.vdCollections.vdSelection getUserSelection()
        {
            var set = new MiviTro.Professional.vdCollections.vdSelection();
            set.SetUnRegisterDocument(mDocument);
            while (true)
            {
                BaseAction a = Run(new BaseAction(null, mDocument.ActionLayout));
                gPoint p = a.Value as gPoint;
                if (a.Status != StatusCode.Success) return null;
                if (p == null) return set;
                gPoint pixel = mDocument.World2PixelMatrix.Transform(mDocument.User2WorldMatrix.Transform(p));
                vdFigure f = mDocument.ActionLayout.GetEntityFromPoint(new System.Drawing.Point((int)pixel.x, (int)pixel.y), mDocument.GlobalRenderProperties.PickSize, true);
                MiviTro.Professional.vdCollections.vdSelection window;
                if (f != null) set.AddItem(f, true, MiviTro.Professional.vdCollections.vdSelection.AddItemCheck.True);
                else if (getUserStartWindowSelection(mDocument.World2ViewMatrix.Transform(mDocument.User2WorldMatrix.Transform(p)), out window) == StatusCode.UserInput)
                    foreach (vdFigure w in window) if (w.Layer == null || !w.Layer.Lock) set.AddItem(w, true, MiviTro.Professional.vdCollections.vdSelection.AddItemCheck.True);
            }
        }
        #endregion
    }
}
