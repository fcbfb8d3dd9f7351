/*
 * Exposes a drawing-engine selection set to COM clients through the vdSelection interface, turning
 * each call into work on the wrapped vdSelection held in mObj. Figures cross the boundary as COM
 * wrappers made by cvdFigure.Create and are unwrapped again through WrapperObject. Points arrive
 * as variants and are carried from user space into view space before any picking. A document-wide
 * flag decides whether figures marked Deleted are hidden from counting, indexing, enumeration and
 * the cursor properties. Helpers alongside convert bitmaps and icons to and from OLE picture
 * objects and declare the user32 calls and structures needed for window subclassing and painting.
 */
namespace IxreNia
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Security;
    using MiviTro.Actions;
    using MiviTro.Geometry;
    using MiviTro.Professional.Exceptions;
    using MiviTro.Professional.vdCollections;
    using MiviTro.Professional.vdObjects;
    using MiviTro.Professional.vdPrimaries;
    using MiviTro.Render;

    [ComVisible(true), ClassInterface(ClassInterfaceType.None), Guid("B3CB9A88-9733-4a9E-AD78-D521CC9CFC8A"), ComDefaultInterface(typeof(VDrawI5.vdSelection))]
    public class cvdSelection : cvdObject, VDrawI5.vdSelection, System.Collections.IEnumerable
    {
        /// <summary>
        /// Keeps the engine selection in the base-class field mObj; the Wrapper property casts it
        /// back on every access.
        /// </summary>
        internal cvdSelection(vdSelection wrapObj)
        {
            this.mObj = wrapObj;
        }

        /// <summary>
        /// Name is parsed as a handle and looked up across the whole document, so the figure need
        /// not already belong to this selection. Returns null when the handle matches nothing or
        /// matches something that is not a figure, and throws when the selection is not registered
        /// with a document.
        /// </summary>
        public VDrawI5.vdFigure Add(string Name)
        {
            if (Wrapper.Document == null)
            {
                throw new vdGeneralException("Object is not Document register");
            }
            vdFigure mmentity = Wrapper.Document.FindFromHandle(new vdHandle(Name), typeof(vdFigure)) as vdFigure;
            if (mmentity == null)
            {
                return null;
            }
            Wrapper.AddItem(mmentity, true, vdSelection.AddItemCheck.False);
            return cvdFigure.Create(mmentity);
        }

        public bool AddItem(VDrawI5.vdFigure Object)
        {
            // The figure is unwrapped through WrapperObject; true is returned whatever the wrapped
            // AddItem did, so the result carries no information.
            Wrapper.AddItem(Object.WrapperObject as vdFigure, true, vdSelection.AddItemCheck.False);
            return true;
        }

        public bool ApplyFilter(VDrawI5.vdFilterObject filter)
        {
            // The filter must be a cvdFilterObject; any other implementation of the interface
            // fails this cast with an InvalidCastException.
            return Wrapper.ApplyFilter(((cvdFilterObject) filter).Wrapper);
        }

        /// <summary>
        /// Unlike RemoveAll, this first marks every member Deleted and only then empties the
        /// selection. The order matters: after RemoveAll the loop would have no members left to
        /// flag.
        /// </summary>
        public void ClearAll()
        {
            foreach (vdFigure mmentity in Wrapper)
            {
                mmentity.Deleted = true;
            }
            Wrapper.RemoveAll();
        }

        public VDrawI5.vdFigure FindName(string Name)
        {
            if (Wrapper.Document == null)
            {
                throw new vdGeneralException("Object is not Document register");
            }
            // The handle is resolved over the whole document, but a wrapper comes back only if
            // that figure is a member of this selection; otherwise the result is null.
            vdFigure item = Wrapper.Document.FindFromHandle(new vdHandle(Name), typeof(vdFigure)) as vdFigure;
            return Wrapper.FindItem(item) ? 
                cvdFigure.Create(item) : 
                null;
        }

        /// <summary>
        /// Empties the selection and then unregisters it from the document's Selections collection.
        /// </summary>
        public void Free()
        {
            this.RemoveAll();
            this.Wrapper.Document.Selections.RemoveItem(this.Wrapper);
        }

        public object GetBoundExtends()
        {
            return Variants.Box2variant(this.Wrapper.GetBoundingBox());
        }

        /// <summary>
        /// Builds a snapshot array sized by Count, which already skips deleted figures when
        /// IgnoreDeleted is on, so the filtered loop fills exactly the allotted slots. Example:
        /// five members, two deleted, flag on: Count is 3, three wrappers are stored, and the
        /// enumerator yields three. Changing the selection during enumeration does not affect the
        /// snapshot.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            int num = 0;
            Array array = Array.CreateInstance(typeof(object), Count);
            foreach (vdFigure item in Wrapper)
            {
                if (!(IgnoreDeleted && item.Deleted))
                {
                    object value = cvdFigure.Create(item);
                    array.SetValue(value, num);
                    num++;
                }
            }
            return array.GetEnumerator();
        }

        public void Invalidate()
        {
            if (Wrapper.Document == null)
            {
                throw new vdGeneralException("Object is not Document register");
            }
            Wrapper.Invalidate();
        }

        public void RemoveAll()
        {
            this.Wrapper.RemoveAll();
        }

        public bool RemoveItem(VDrawI5.vdFigure Object)
        {
            return Wrapper.RemoveItem(Object.WrapperObject as vdFigure);
        }

        /// <summary>
        /// Renders with an empty background color through the document's active render at the
        /// requested pixel size. A null image gives null; otherwise the bitmap becomes an
        /// IPictureDisp that owns its handle.
        /// </summary>
        public object RenderToBitmap(int ImageWidth, int ImageHeight)
        {
            Bitmap image = Wrapper.ToImage(Color.Empty, Wrapper.Document.ActiveRender, new Size(ImageWidth, ImageHeight), null);
            return image == null ? null : STDOLE.Utilities.BitmapToIPictureDisp(image);
        }

        /// <summary>
        /// Mode must be a string and is compared case-insensitively; a non-string or unrecognised
        /// mode leaves the selection unchanged. The "prev" mode merges in the selection named
        /// VDRAW_PREVIOUS_SELSET, obtained through Selections.Add.
        /// </summary>
        public void Select(object Mode, object FirstCorner, object OtherCorner)
        {
            string s = Mode as string;
            if (s == null) return;

            switch (s.ToLower())
            {
                case "prev":
                    Wrapper.AddRange(Wrapper.Document.Selections.Add("VDRAW_PREVIOUS_SELSET"), vdSelection.AddItemCheck.False);
                    break;

                case "all":
                    Wrapper.Select(RenderSelect.SelectingMode.Everything, null);
                    break;

                case "last":
                    Wrapper.Select(RenderSelect.SelectingMode.LastEntity, null);
                    break;

                // The polygon modes read every vertex from FirstCorner and ignore OtherCorner. The
                // points pass through the combined user-to-world and world-to-view matrix so that
                // the selection test runs in view coordinates.
                case "f": // fence
                {
                    var gp = Variants.Variant2GPoints(FirstCorner);
                    (Wrapper.Document.User2WorldMatrix * Wrapper.Document.World2ViewMatrix).Transform(gp);
                    Wrapper.Select(RenderSelect.SelectingMode.FencePoly, gp);
                    break;
                }

                case "wp": // Window Polygon
                {
                    var gp = Variants.Variant2GPoints(FirstCorner);
                    (Wrapper.Document.User2WorldMatrix * Wrapper.Document.World2ViewMatrix).Transform(gp);
                    Wrapper.Select(RenderSelect.SelectingMode.WindowPoly, gp);
                    break;
                }

                case "cp": // Crossing Polygon
                {
                    var gp = Variants.Variant2GPoints(FirstCorner);
                    (Wrapper.Document.User2WorldMatrix * Wrapper.Document.World2ViewMatrix).Transform(gp);
                    Wrapper.Select(RenderSelect.SelectingMode.CrossingPoly, gp);
                    break;
                }

                // The window and crossing modes build a two-point list from the two corner
                // variants and transform both corners together before selecting.
                case "w": // Window
                {
                    var gps = new gPoints();
                    gps.Add(Variants.Variant2GPoint(FirstCorner));
                    gps.Add(Variants.Variant2GPoint(OtherCorner));
                    (Wrapper.Document.User2WorldMatrix * Wrapper.Document.World2ViewMatrix).Transform(gps);
                    Wrapper.Select(RenderSelect.SelectingMode.Window, gps);
                    break;
                }

                case "c": // Crossing
                {
                    var gps = new gPoints();
                    gps.Add(Variants.Variant2GPoint(FirstCorner));
                    gps.Add(Variants.Variant2GPoint(OtherCorner));
                    (Wrapper.Document.User2WorldMatrix * Wrapper.Document.World2ViewMatrix).Transform(gps);
                    Wrapper.Select(RenderSelect.SelectingMode.Crossing, gps);
                    break;
                }

            }
        }

        public VDrawI5.vdFigure SelectAtPoint(object point)
        {
            var doc = Wrapper.Document;
            // The point goes user to world to view here, then to pixels through View2PixelI, and
            // is picked within the active render's PickSize. Unlike Add and AddItem, the figure is
            // added with AddItemCheck.True.
            var geomPoint = doc.User2WorldMatrix.Transform(Variants.Variant2GPoint(point));
            geomPoint = doc.World2ViewMatrix.Transform(geomPoint);
            vdFigure mmentity = doc.ActionLayout.GetEntityFromPoint(doc.ActiveActionRender.View2PixelI(geomPoint),
                doc.ActiveActionRender.GlobalProperties.PickSize, false, vdDocument.LockLayerMethodEnum.LockThawedOrIgnore);
            if (mmentity == null)
            {
                return null;
            }
            Wrapper.AddItem(mmentity, true, vdSelection.AddItemCheck.True);
            return cvdFigure.Create(mmentity);
        }

        public bool SetPosition(VDrawI5.vdFigure entity)
        {
            // Moves the ListPosition cursor onto the given figure, so later Next and Previous
            // calls step from there.
            return Wrapper.ListPosition.SetPosition(entity.WrapperObject);
        }

        public void ShowGrips(bool nvalue)
        {
            foreach (vdFigure item in Wrapper)
            {
                item.ShowGrips = nvalue;
            }
        }

        /// <summary>
        /// Starts an interactive window selection from RefPoint, converted to view space, and
        /// merges what the user encloses into this selection. In RemoveMode the enclosed figures
        /// are removed instead of added.
        /// </summary>
        public bool StartSelectAtWindow(object RefPoint, bool RemoveMode)
        {
            var doc = Wrapper.Document;
            var geomPoint = Variants.Variant2GPoint(RefPoint);
            geomPoint = doc.User2WorldMatrix.Transform(geomPoint);
            geomPoint = doc.World2ViewMatrix.Transform(geomPoint);
            vdSelection mmobject;
            if (doc.ActionUtility.getUserStartWindowSelection(geomPoint, out mmobject) == StatusCode.UserInput)
            {
                foreach (vdFigure item in mmobject)
                {
                    if (RemoveMode)
                    {
                        Wrapper.RemoveItem(item);
                    }
                    else
                    {
                        Wrapper.AddItem(item, true, vdSelection.AddItemCheck.True);
                    }
                }
                // True means the user completed input and the window caught at least one figure.
                // Even in RemoveMode it does not mean that any figure was actually a member and
                // got removed.
                if (mmobject.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public void Transformby(VDrawI5.vdmatrix mat)
        {
            this.Wrapper.Transformby(((cvdmatrix) mat).Wrapper);
        }

        public void Update()
        {
            foreach (vdFigure item in Wrapper)
            {
                item.Update();
            }
        }

        /// <summary>
        /// With IgnoreDeleted off this is the raw member count. With it on, each figure is walked
        /// and only those not marked Deleted are counted.
        /// </summary>
        public int Count
        {
            get
            {
                if (!IgnoreDeleted)
                {
                    return Wrapper.Count;
                }
                int count = 0;
                foreach (vdFigure item in Wrapper)
                {
                    if (!item.Deleted)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        public VDrawI5.VdConstHighLight HighLight
        {
            get
            {
                return Wrapper.HighLight ? VDrawI5.VdConstHighLight.VdHighLight : VDrawI5.VdConstHighLight.VdNormal;
            }
            set
            {
                // Only VdHighLight sets the flag to true, so VdNoDisplay clears highlighting and
                // then hides every member. Example: value VdNoDisplay leaves each figure with
                // HighLight false and visibility Invisible; any other value leaves them Visible.
                Wrapper.HighLight = (value == VDrawI5.VdConstHighLight.VdHighLight);

                // Undo recording is switched off while members change and restored by PopEnable
                // below; the two calls must stay paired.
                if (Wrapper.Document != null)
                    Wrapper.Document.UndoHistory.PushEnable(false);

                foreach (vdFigure item in Wrapper)
                {
                    item.HighLight = Wrapper.HighLight;
                    item.visibility = vdFigure.VisibilityEnum.Visible;
                    if (value == VDrawI5.VdConstHighLight.VdNoDisplay)
                    {
                        item.visibility = vdFigure.VisibilityEnum.Invisible;
                    }
                }

                if (Wrapper.Document != null)
                    Wrapper.Document.UndoHistory.PopEnable();
            }
        }

        /// <summary>
        /// Reads a static field on cvdDocument, so a single switch governs every selection wrapper
        /// at once.
        /// </summary>
        private bool IgnoreDeleted
        {
            get
            {
                return cvdDocument.mIgnoreDeleted;
            }
        }

        /// <summary>
        /// With IgnoreDeleted on, Index counts only figures not marked Deleted: for members [A
        /// deleted, B, C], index 1 returns C. When no such figure reaches Index, it falls back to
        /// the raw list position Wrapper[Index].
        /// </summary>
        public VDrawI5.vdFigure this[int Index]
        {
            get
            {
                if (!IgnoreDeleted)
                {
                    return cvdFigure.Create(Wrapper[Index]);
                }
                int num = 0;
                foreach (vdFigure item in Wrapper)
                {
                    if (!item.Deleted)
                    {
                        if (num == Index)
                        {
                            return cvdFigure.Create(item);
                        }
                        num++;
                    }
                }
                return cvdFigure.Create(Wrapper[Index]);
            }
        }

        /// <summary>
        /// Moves the list cursor to the end, then steps back past deleted figures when they are
        /// ignored, so the cursor rests on the figure returned. Null when no figure is found.
        /// </summary>
        public VDrawI5.vdFigure Last
        {
            get
            {
                object mmobject = this.Wrapper.ListPosition.Last();
                if (IgnoreDeleted)
                {
                    var vdf = mmobject as vdFigure;
                    while (vdf != null && vdf.Deleted)
                    {
                        vdf = Wrapper.ListPosition.Previous();
                    }
                    mmobject = vdf;
                }
                return mmobject == null ? null : cvdFigure.Create(mmobject as vdFigure);
            }
        }

        public string Name
        {
            get
            {
                return Wrapper.Name;
            }
            set
            {
                // The comparison ignores case, so a rename that only changes letter case is
                // skipped. Any other new name must not already belong to a selection in the
                // document, or a vdGeneralException is thrown.
                if (string.Compare(Wrapper.Name, value, true) != 0)
                {
                    if (Wrapper.Document.Selections.FindName(value) != null)
                    {
                        throw new vdGeneralException("Table Name already exist");
                    }
                    Wrapper.Name = value;
                }
            }
        }

        public VDrawI5.vdFigure Next
        {
            get
            {
                // Advances the shared list cursor, skipping forward over deleted figures when they
                // are ignored; null once the end is passed.
                object mmobject = this.Wrapper.ListPosition.Next();
                if (IgnoreDeleted)
                {
                    var vdf = mmobject as vdFigure;
                    while (vdf != null && vdf.Deleted)
                    {
                        vdf = Wrapper.ListPosition.Next();
                    }
                    mmobject = vdf;
                }
                return mmobject == null ? null : cvdFigure.Create(mmobject as vdFigure);
            }
        }

        public VDrawI5.vdFigure Previous
        {
            get
            {
                // Steps the shared cursor back, skipping further back over deleted figures when
                // they are ignored.
                object mmobject = this.Wrapper.ListPosition.Previous();
                if (IgnoreDeleted)
                {
                    var vdf = mmobject as vdFigure;
                    while (vdf != null && vdf.Deleted)
                    {
                        vdf = Wrapper.ListPosition.Previous();
                    }
                    mmobject = vdf;
                }
                return mmobject == null ? null : cvdFigure.Create(mmobject as vdFigure);
            }
        }

        public VDrawI5.vdFigure Start
        {
            get
            {
                // Resets the cursor to the first member and then moves forward past deleted
                // figures when they are ignored, mirroring Last.
                object mmobject = this.Wrapper.ListPosition.Start();
                if (IgnoreDeleted)
                {
                    var vdf = mmobject as vdFigure;
                    while (vdf != null && vdf.Deleted)
                    {
                        vdf = Wrapper.ListPosition.Next();
                    }
                    mmobject = vdf;
                }
                return mmobject == null ? null : cvdFigure.Create(mmobject as vdFigure);
            }
        }

        /// <summary>
        /// Every member of the class reaches the engine object through this cast of mObj.
        /// </summary>
        internal vdSelection Wrapper
        {
            get
            {
                return (vdSelection)this.mObj;
            }
        }
    }

    namespace STDOLE
    {
        [SuppressUnmanagedCodeSecurity]
        public static class Utilities
        {
            /// <summary>
            /// PreserveSig is false, so a failing HRESULT from OleCreatePictureIndirect is raised
            /// as an exception instead of being returned.
            /// </summary>
            [DllImport("oleaut32.dll", EntryPoint = "OleCreatePictureIndirect", PreserveSig = false)]
            public static extern stdole.IPictureDisp OleCreateIPictureDispIndirect([MarshalAs(UnmanagedType.AsAny)] object pictdesc, ref Guid iid, [MarshalAs(UnmanagedType.Bool)] bool fOwn);

            /// <summary>
            /// Null input gives null. fOwn is true, so the created picture object takes ownership
            /// of the bitmap handle.
            /// </summary>
            public static object BitmapToIPictureDisp(Bitmap bmp)
            {
                if (bmp == null)
                    return null;

                PICTDESCbmp picDesc = new PICTDESCbmp(bmp);
                Guid iid = typeof(stdole.IPictureDisp).GUID;
                return OleCreateIPictureDispIndirect(picDesc, ref iid, true);
            }

            /// <summary>
            /// Same path as BitmapToIPictureDisp but starting from an icon handle; any exception
            /// while creating the picture yields null.
            /// </summary>
            public static object IconHandleToIPictureDisp(IntPtr iconhandle)
            {
                var picDesc = new PICTDESCbmp(iconhandle);
                Guid iid = typeof(stdole.IPictureDisp).GUID;
                try
                {
                    return OleCreateIPictureDispIndirect(picDesc, ref iid, true);
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// Only pictures whose Type is 1 are converted, using the picture's Handle and hPal;
            /// other types, non-pictures and failures all give null.
            /// </summary>
            public static Bitmap IPictureDispToBitmap(object Picture)
            {
                var oPDisp = Picture as stdole.IPictureDisp;
                if (oPDisp == null)
                    return null;
                if (oPDisp.Type != 1) // bitmap
                    return null;

                Bitmap bmp = null;
                try
                {
                    bmp = Bitmap.FromHbitmap(new IntPtr(oPDisp.Handle), new IntPtr(oPDisp.hPal));
                }
                catch
                {
                    return null;
                }
                return bmp;
            }

            /// <summary>
            /// Only Type 3 pictures are accepted. The second Cursor is built from CopyHandle, so
            /// the cursor returned holds its own copy of the handle rather than the picture's.
            /// </summary>
            public static System.Windows.Forms.Cursor IPictureDispToCursor(object Picture)
            {
                var oPDisp = Picture as stdole.IPictureDisp;
                if (oPDisp == null)
                    return null;
                if (oPDisp.Type != 3) // icon
                    return null;

                System.Windows.Forms.Cursor cns = null;
                try
                {
                    cns = new System.Windows.Forms.Cursor(new IntPtr(oPDisp.Handle));
                    cns = new System.Windows.Forms.Cursor(cns.CopyHandle());
                }
                catch
                {
                    return null;
                }
                return cns;
            }
        }
    }

    public static class User32Lib
    {
        // Constants
        private const string USER32DLL = "user32.dll";
        /// <summary>
        /// Declared as constants taken from the engine's message enumeration so they can be used
        /// directly as switch labels in window procedures.
        /// </summary>
        public const int WM_PAINT = (int)MiviTro.WinMessages.MessageManager.Messages.WM_PAINT;
        public const int WM_DESTROY = (int)MiviTro.WinMessages.MessageManager.Messages.WM_DESTROY;

        [DllImport(USER32DLL, CharSet = CharSet.Auto)]
        public static extern IntPtr CallWindowProc(IntPtr wndProc, IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport(USER32DLL, CharSet = CharSet.Auto)]
        public static extern IntPtr DefWindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport(USER32DLL, CharSet = CharSet.Auto)]
        public static extern bool GetClientRect(IntPtr hWnd, [In, Out] ref RECT rect);

        [DllImport(USER32DLL, EntryPoint = "BeginPaint", CharSet = CharSet.Auto)]
        public static extern IntPtr IntBeginPaint(IntPtr hWnd, [In, Out] ref PAINTSTRUCT lpPaint);

        [DllImport(USER32DLL, EntryPoint = "EndPaint", CharSet = CharSet.Auto)]
        public static extern bool IntEndPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint);

        [DllImport(USER32DLL, EntryPoint = "InvalidateRect", CharSet = CharSet.Auto)]
        public static extern bool InvalidateRect(IntPtr hWnd, ref RECT rect, bool erase);

        [DllImport(USER32DLL, CharSet = CharSet.Auto)]
        public static extern bool IsWindow(IntPtr hWnd);

        [DllImport(USER32DLL, CharSet = CharSet.Auto)]
        public static extern bool KillTimer(IntPtr hWnd, uint nIDEvent);

        [DllImport(USER32DLL, CharSet = CharSet.Auto)]
        public static extern uint SetTimer(IntPtr hWnd, uint nIDEvent, uint uElapse, IntPtr lpTimerFunc);

        [DllImport(USER32DLL, EntryPoint = "SetWindowLong", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowLongPtr32(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport(USER32DLL, EntryPoint = "SetWindowLongPtr", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        /// <summary>
        /// IntPtr.Size of 4 means a 32-bit process, where user32 exports SetWindowLong; a 64-bit
        /// process has to use the SetWindowLongPtr export instead.
        /// </summary>
        public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            if (IntPtr.Size == 4)
                return SetWindowLongPtr32(hWnd, nIndex, dwNewLong);
            else
                return SetWindowLongPtr64(hWnd, nIndex, dwNewLong); ;
        }

        // Nested Types (2) 

        public struct RECT
        {
            /// <summary>
            /// Fields follow the Win32 RECT layout: left, top, right, bottom as 32-bit integers,
            /// with right and bottom as the far edges.
            /// </summary>
            public RECT(int left, int top, int right, int bottom)
            {
                this.left = left;
                this.top = top;
                this.right = right;
                this.bottom = bottom;
            }

            public RECT(Rectangle r)
            {
                left = r.Left;
                top = r.Top;
                right = r.Right;
                bottom = r.Bottom;
            }
            /// <summary>
            /// Example: FromXYWH(10, 20, 30, 40) gives right 40 and bottom 60, and Size then
            /// returns 30 by 40.
            /// </summary>
            public static RECT FromXYWH(int x, int y, int width, int height)
            {
                return new RECT(x, y, x + width, y + height);
            }

            public Size Size
            {
                get { return new Size(right - left, bottom - top); }
            }
            public Rectangle Rect
            {
                get { return new Rectangle(left, top, right - left, bottom - top); }
            }
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// Mirrors the Win32 PAINTSTRUCT layout: rcPaint is spelled out as four ints, and the eight
        /// trailing ints fill the 32 reserved bytes so the size matches what BeginPaint writes.
        /// </summary>
        public struct PAINTSTRUCT
        {
            public IntPtr hdc;
            public bool fErase;
            public int rcPaint_left;
            public int rcPaint_top;
            public int rcPaint_right;
            public int rcPaint_bottom;
            public bool fRestore;
            public bool fIncUpdate;
            public int reserved1;
            public int reserved2;
            public int reserved3;
            public int reserved4;
            public int reserved5;
            public int reserved6;
            public int reserved7;
            public int reserved8;
        }
    }

    /// <summary>
    /// Window-long indexes for User32Lib.SetWindowLong.
    /// </summary>
    public static class WinStyleCodes
    {
        /// <summary>
        /// Passed as nIndex to SetWindowLong to swap a window's procedure; the previous procedure
        /// it returns can be forwarded to through CallWindowProc.
        /// </summary>
        public const int GWL_WNDPROC = -4;
    }
}
