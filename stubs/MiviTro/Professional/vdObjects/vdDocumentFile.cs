// Part of the engine stand-in (stubs/MiviTro): the document's files (.vdml, .vdcl, others through events) and its user-input actions.
using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Serialize;

namespace MiviTro.Professional.vdObjects
{
    public partial class vdDocument
    {
        #region Files
        public delegate void LoadUnknownFileName(object sender, string fileName, out bool success);
        public delegate void SaveUnknownFileName(object sender, string fileName, out bool success);
        /// <summary>Asked to read a file of a format the engine does not read itself.</summary>
        public event LoadUnknownFileName OnLoadUnknownFileName;
        /// <summary>Asked to write a file of a format the engine does not write itself.</summary>
        public event SaveUnknownFileName OnSaveUnknownFileName;

        /// <summary>The file the document was last opened from or saved to.</summary>
        public string FileName { get; set; } = "";

        private static bool IsOwnFormat(string fileName, out bool zipped)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            zipped = ext == ".vdcl";
            return zipped || ext == ".vdml";
        }

        /// <summary>
        /// Opens a drawing: .vdml (XML) and .vdcl (the same, gzipped) are read here, any other
        /// file through OnLoadUnknownFileName. On failure the document is a new, empty drawing.
        /// </summary>
        public bool Open(string fileName)
        {
            bool zipped, success = false;
            RaiseBeforeOpen();
            bool frozen = FreezeActions;
            FreezeActions = true;
            UndoHistory.PushEnable(false);
            try
            {
                if (IsOwnFormat(fileName, out zipped))
                {
                    XmlDocument xml = new XmlDocument { PreserveWhitespace = true };
                    using (Stream file = File.OpenRead(fileName))
                    using (Stream s = zipped ? new GZipStream(file, CompressionMode.Decompress) : file)
                        xml.Load(s);
                    new DeSerializer(this).DeSerializeDocument(xml);
                    success = true;
                }
                else if (OnLoadUnknownFileName != null) OnLoadUnknownFileName(this, fileName, out success);
                else RaiseGenericError("vdDocument.Open", "Unsupported file format: " + fileName);
            }
            catch (Exception ex)
            {
                RaiseGenericError("vdDocument.Open", ex.Message);
                success = false;
            }
            finally
            {
                UndoHistory.PopEnable();
                FreezeActions = frozen;
            }
            if (success) FileName = fileName;
            else New();
            UndoHistory.Forget();
            if (success) RaiseAfterOpen();
            return success;
        }

        /// <summary>A new document read from <paramref name="fileName"/>, asking this document's handlers for other formats; null when it cannot be read.</summary>
        internal vdDocument OpenCopy(string fileName)
        {
            vdDocument d = new vdDocument();
            d.OnLoadUnknownFileName = OnLoadUnknownFileName;
            return d.Open(fileName) ? d : null;
        }

        /// <summary>Saves the drawing: .vdml and .vdcl here, any other file through OnSaveUnknownFileName.</summary>
        public bool SaveAs(string fileName)
        {
            bool zipped, success = false;
            try
            {
                if (IsOwnFormat(fileName, out zipped))
                {
                    using (Stream file = File.Create(fileName))
                    using (Stream s = zipped ? new GZipStream(file, CompressionMode.Compress) : file)
                    using (XmlWriter w = XmlWriter.Create(s, new XmlWriterSettings { Indent = !zipped, NewLineHandling = NewLineHandling.Entitize }))
                        new Serializer(w, this).SerializeDocument();
                    success = true;
                }
                else if (OnSaveUnknownFileName != null) OnSaveUnknownFileName(this, fileName, out success);
                else RaiseGenericError("vdDocument.SaveAs", "Unsupported file format: " + fileName);
            }
            catch (Exception ex)
            {
                RaiseGenericError("vdDocument.SaveAs", ex.Message);
                success = false;
            }
            if (success) FileName = fileName;
            return success;
        }

        /// <summary>Draws the current view into <paramref name="image"/> when one is given; a picture file (.bmp, .jpg, .png, .gif) is that image, any other file the drawing.</summary>
        public bool SaveAs(string fileName, System.Drawing.Image image)
        {
            if (image == null) return SaveAs(fileName);
            double h = ViewSize, w = h * image.Width / Math.Max(1, image.Height);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
            {
                g.Clear(Palette.Background);
                ActiveLayOut.RenderToGraphics(g, new Box(new gPoint(ViewCenter.x - w / 2, ViewCenter.y - h / 2), new gPoint(ViewCenter.x + w / 2, ViewCenter.y + h / 2)), image.Width, image.Height);
            }
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            if (ext != ".bmp" && ext != ".jpg" && ext != ".png" && ext != ".gif") return SaveAs(fileName);
            try { image.Save(fileName, ext == ".bmp" ? System.Drawing.Imaging.ImageFormat.Bmp : ext == ".png" ? System.Drawing.Imaging.ImageFormat.Png : ext == ".gif" ? System.Drawing.Imaging.ImageFormat.Gif : System.Drawing.Imaging.ImageFormat.Jpeg); return true; }
            catch (Exception ex) { RaiseGenericError("vdDocument.SaveAs", ex.Message); return false; }
        }
        #endregion

        #region Actions
        public delegate void PromptEventHandler(object sender, ref string promptstr);
        public delegate void ActionStartEventHandler(object sender, string actionName, ref bool cancel);
        public delegate void ActionEndEventHandler(object sender, string actionName);
        /// <summary>The text asking the user for input changed (null when none is asked).</summary>
        public event PromptEventHandler OnPrompt;
        /// <summary>An action (the sender) starts waiting for input; whoever drives the input feeds it.</summary>
        public event ActionStartEventHandler ActionStart;
        /// <summary>An action (the sender) has ended.</summary>
        public event ActionEndEventHandler ActionEnd;

        private vdActionUtility mActionUtility;
        private BaseAction mLastAction;

        public vdActionUtility ActionUtility { get { return mActionUtility ?? (mActionUtility = new vdActionUtility(this)); } }
        /// <summary>The layout that actions work in.</summary>
        public vdLayout ActionLayout { get { return ActiveLayOut; } }
        /// <summary>The action waiting for input, or null.</summary>
        public BaseAction ActiveAction { get; private set; }
        private Matrix mWorld2User = new Matrix();
        /// <summary>From the user coordinate system of the actions to world coordinates.</summary>
        public Matrix User2WorldMatrix { get { return mWorld2User.GetInvertion(); } }
        public Matrix World2UserMatrix { get { return new Matrix(mWorld2User); } }
        /// <summary>Sets the user coordinate system by the matrix from world to user coordinates; a new Matrix makes it the world again.</summary>
        public void UCS(Matrix world2User) { mWorld2User = new Matrix(world2User); }

        public void Prompt(string text)
        {
            if (OnPrompt != null) OnPrompt(this, ref text);
        }

        /// <summary>Starts <paramref name="action"/>; an ActionStart handler may cancel it.</summary>
        public void ActionAdd(BaseAction action)
        {
            bool cancel = FreezeActions;
            ActiveAction = action;
            if (ActionStart != null) ActionStart(action, action.GetType().Name, ref cancel);
            if (cancel) action.Cancel();
        }

        internal void OnActionEnded(BaseAction action)
        {
            mLastAction = action;
            mCursorPos = null;   // the cursor is where the action ended until the mouse moves again
            if (ActiveAction == action) ActiveAction = null;
            if (ActionEnd != null) ActionEnd(action, action.GetType().Name);
        }

        /// <summary>The cursor position of the running or last action, in user coordinates.</summary>
        public gPoint CCS_CursorPos()
        {
            BaseAction a = ActiveAction ?? mLastAction;
            if (ActiveAction == null && mCursorPos != null) return new gPoint(mCursorPos);
            return a == null ? new gPoint() : new gPoint(a.CurrentPoint);
        }

        /// <summary>Asks the control that shows the document to paint it again.</summary>
        public void Redraw(bool refresh)
        {
            if (ActionControl != null) ActionControl.Invalidate();
        }

        /// <summary>Draws a figure just added by an action.</summary>
        public void ActionDrawFigure(vdFigure figure) { Redraw(false); }
        #endregion
    }
}
