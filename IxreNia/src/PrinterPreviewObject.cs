/*
 * Hooks a native preview window so that a vdPrint printer renders its page into it.
 * GetPrinterPreviewDelegate gives native code a function pointer to the static
 * AttachPreviewWindowProc. For each message, that procedure finds the PrinterPreviewObject
 * registered for the window handle in PrinterPreviewObjectList. Paint messages draw the printer's
 * bitmap, resize messages invalidate the client area, and destroy messages reach the previous
 * procedure before the entry is detached. All other messages go to OldWinProc, so that field and
 * windowhandle must be set before the window receives messages.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional.Actions;
using MiviTro.Serialize;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCommandLine;
using MiviTro.Geometry;
using MiviTro.Render;
using MiviTro.Professional.Exceptions;
using System.Runtime.InteropServices.ComTypes;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Reflection.Emit;
using System.Drawing;

namespace IxreNia
{
    internal class PrinterPreviewObject
    {
        internal MiviTro.Professional.vdObjects.vdPrint printer;
        internal IntPtr OldWinProc = IntPtr.Zero;
        internal IntPtr windowhandle = IntPtr.Zero;

        delegate IntPtr AttachPreviewWindowProcDelegate(IntPtr hWnd, Int32 msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Held in a static field so the delegate stays referenced for as long as native code may
        /// call through its function pointer.
        /// </summary>
        static Delegate PreviewWindowDelegate;

        public static IntPtr AttachPreviewWindowProc(IntPtr hWnd, Int32 msg, IntPtr wParam, IntPtr lParam)
        {
            
            // A handle with no registered object, or whose object holds a different handle, gets
            // only default processing and never reaches the previous procedure.
            PrinterPreviewObject obj = PrinterPreviewObjectList.GetPreviewObject(hWnd);
            if (obj == null || !hWnd.Equals(obj.windowhandle) || !hWnd.Equals(obj.windowhandle))
            {
                return User32Lib.DefWindowProc(hWnd, msg, wParam, lParam);
            }

            if (msg == User32Lib.WM_PAINT)
            {
                User32Lib.RECT rect = new User32Lib.RECT();
                User32Lib.PAINTSTRUCT ps = new User32Lib.PAINTSTRUCT();

                Graphics g = Graphics.FromHdc(User32Lib.IntBeginPaint(obj.windowhandle, ref ps));
                User32Lib.GetClientRect(obj.windowhandle, ref rect);

                // The bitmap is rendered at the device's vertical DPI to fill the client
                // rectangle, drawn at the origin in pixel units, then disposed. When no bitmap
                // comes back, BeginPaint is still paired with EndPaint.
                var bitmap = obj.printer.DrawToBitmap(g.DpiY, rect.Rect, false);
                g.PageUnit = GraphicsUnit.Pixel;
                if (bitmap != null)
                {
                    g.DrawImage(bitmap, new Point(0, 0));
                    bitmap.Dispose();
                }
                 
                g.Flush();
                User32Lib.IntEndPaint(obj.windowhandle, ref ps);
                g.Dispose();

                return IntPtr.Zero;
            }
            else if (msg == User32Lib.WM_DESTROY)
            {        
                // The previous procedure sees the destroy before the entry is removed from the
                // list. The handle is passed narrowed to 32 bits.
                User32Lib.CallWindowProc(obj.OldWinProc, hWnd, msg, wParam, lParam);
                PrinterPreviewObjectList.DetachPreview(obj.windowhandle.ToInt32(), true);            
                return User32Lib.DefWindowProc(hWnd, msg, wParam, lParam);
            }

            else if (msg == 5) // WM_SIZE
            {
                User32Lib.RECT rect = new User32Lib.RECT();
                User32Lib.GetClientRect(obj.windowhandle, ref rect);
                User32Lib.InvalidateRect(obj.windowhandle, ref rect, true);
                return User32Lib.DefWindowProc(hWnd, msg, wParam, lParam);
            }
            return User32Lib.CallWindowProc(obj.OldWinProc, hWnd, msg, wParam, lParam);
        }
        public static IntPtr GetPrinterPreviewDelegate()
        {
            if (PreviewWindowDelegate == null)
            {
                var method = typeof(PrinterPreviewObject).GetMethod("AttachPreviewWindowProc");
                if (method != null)
                    PreviewWindowDelegate = Delegate.CreateDelegate(typeof(AttachPreviewWindowProcDelegate), method);
                // Returns zero only if the delegate could not be built. Once it exists, later
                // calls reuse it.
                if (PreviewWindowDelegate == null)
                    return IntPtr.Zero;
            }
            return Marshal.GetFunctionPointerForDelegate(PreviewWindowDelegate);
        }
        public bool IsValid()
        {
            // Ready only when a printer is set, a previous procedure was recorded and the handle
            // still names an existing window.
            return printer != null && OldWinProc != IntPtr.Zero && windowhandle != IntPtr.Zero && User32Lib.IsWindow(windowhandle);
        }
    }
}
