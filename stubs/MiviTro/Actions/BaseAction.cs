// Part of the engine stand-in (stubs/MiviTro): user-input actions and how they end.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using MiviTro.Geometry;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Actions
{
    /// <summary>How an action or a user-input request ended; the names of success are one value.</summary>
    public enum StatusCode
    {
        Success = 0, Succeeded = Success, Done = Success, ActionSuccedded = Success, Finished = Success, Ok = Success,
        NotFinished = 1, Cancel = 2, Error = 3, None = 4, Normal = Success, On = Success,
        _OK = Success, _Cancel = Cancel, _None = None,
        /// <summary>A window selection that the user finished.</summary>
        UserInput = 7,
    }

    /// <summary>
    /// An action waiting for user input on a layout. Whoever drives it (the control's mouse and
    /// keyboard, a command line, or code) calls <see cref="MouseMove"/> as the cursor moves, then
    /// <see cref="Click"/>, <see cref="TypeString"/> or <see cref="Cancel"/>; the code that added
    /// the action waits in <see cref="WaitToFinish"/>, which keeps the message loop running.
    /// </summary>
    public class BaseAction
    {
        public enum valueType { Point = 0, free = 1 }

        private StatusCode mStatus = StatusCode.NotFinished;
        private readonly List<string[]> mKeywords = new List<string[]>();

        public BaseAction(gPoint reference, vdLayout layout)
        {
            ReferencePoint = reference == null ? null : new gPoint(reference);
            CurrentPoint = reference == null ? new gPoint() : new gPoint(reference);
            Layout = layout;
        }

        public vdLayout Layout { get; private set; }
        public gPoint ReferencePoint { get; set; }
        /// <summary>The last cursor position, in user coordinates.</summary>
        public gPoint CurrentPoint { get; private set; }
        public valueType ValueTypeProp { get; set; }
        /// <summary>The result: the picked point, a typed keyword or string, or what the action makes of them.</summary>
        public object Value { get; protected set; }
        public StatusCode Status { get { return mStatus; } }

        /// <summary>Keywords accepted from typed text, each as "Name;Alias;alias"; the typed alias gives the name.</summary>
        public void SetAcceptedStringValues(string[] values)
        {
            mKeywords.Clear();
            if (values == null) return;
            foreach (string v in values) mKeywords.Add(v.Split(';'));
        }

        public void MouseMove(gPoint point)
        {
            if (mStatus != StatusCode.NotFinished) return;
            CurrentPoint = new gPoint(point);
            OnMyPositionChanged(CurrentPoint);
        }

        /// <summary>The user picked <paramref name="point"/>: the action ends with its value.</summary>
        public void Click(gPoint point)
        {
            if (mStatus != StatusCode.NotFinished) return;
            MouseMove(point);
            Value = PointValue(CurrentPoint);
            Finish(StatusCode.Success);
        }

        /// <summary>The user typed <paramref name="text"/> (empty for Enter): "x,y[,z]", or "@dx,dy[,dz]" from the reference point, picks that point; a keyword gives its name, other text stays as typed.</summary>
        public void TypeString(string text)
        {
            if (mStatus != StatusCode.NotFinished) return;
            text = text ?? "";
            bool relative = text.StartsWith("@") && ReferencePoint != null;
            string[] xyz = (relative ? text.Substring(1) : text).Split(',');
            double[] c = new double[3];
            bool point = xyz.Length == 2 || xyz.Length == 3;
            for (int i = 0; point && i < xyz.Length; i++)
                point = double.TryParse(xyz[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out c[i]);
            if (point)
            {
                gPoint from = relative ? ReferencePoint : new gPoint();
                Click(new gPoint(from.x + c[0], from.y + c[1], from.z + c[2]));
                return;
            }
            foreach (string[] k in mKeywords)
                if (Array.IndexOf(k, text) >= 0 || string.Equals(k[0], text, StringComparison.OrdinalIgnoreCase)) text = k[0];
            Value = text;
            Finish(StatusCode.Success);
        }

        public void Cancel()
        {
            if (mStatus != StatusCode.NotFinished) return;
            Value = null;
            Finish(StatusCode.Cancel);
        }

        protected void Finish(StatusCode status)
        {
            mStatus = status;
            if (Layout != null && Layout.Document != null) Layout.Document.OnActionEnded(this);
        }

        /// <summary>The value of a pick at <paramref name="point"/>; the point itself by default.</summary>
        protected virtual object PointValue(gPoint point) { return new gPoint(point); }

        protected virtual void OnMyPositionChanged(gPoint newPosition) { }

        /// <summary>Waits, keeping the message loop running, until the action has ended; returns how it ended.</summary>
        public StatusCode WaitToFinish()
        {
            Control control = Layout == null || Layout.Document == null ? null : Layout.Document.ActionControl;
            while (mStatus == StatusCode.NotFinished)
            {
                // The drawing was closed (for example the program is ending), or no window is left to
                // answer through: nobody can answer.
                if (control != null ? control.IsDisposed : Application.OpenForms.Count == 0) { Cancel(); break; }
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return mStatus;
        }
    }
}
