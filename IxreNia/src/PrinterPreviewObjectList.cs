/*
 * Keeps a process-wide table of native windows whose window procedure has been replaced for print
 * preview, keyed by window handle. AttachPreview first undoes any earlier hook on the same handle
 * through DetachPreview. It then subclasses the window with the procedure from
 * PrinterPreviewObject, records the old procedure and the printer, and forces a repaint.
 * DetachPreview puts the old procedure back and clears the entry, and GetPreviewObject returns an
 * entry only while it is valid.
 */
using System;
using System.Collections.Generic;

namespace IxreNia
{
    class PrinterPreviewObjectList
    {
        /// <summary>
        /// Static and shared by every caller; an entry stays until DetachPreview is called with
        /// removeFromDictionary true.
        /// </summary>
        public static Dictionary<IntPtr, PrinterPreviewObject> PrintPreviewDictionary = new Dictionary<IntPtr, PrinterPreviewObject>();
        public static bool AttachPreview(int WindowHandle, MiviTro.Professional.vdObjects.vdPrint vdprinter)
        {
            // Runs first so that a handle hooked before gets its old procedure back and loses its
            // entry before a new entry is added for it.
            DetachPreview(WindowHandle, true);
            if (WindowHandle == 0)
                return false;

            IntPtr procAddr = PrinterPreviewObject.GetPrinterPreviewDelegate();
            if (procAddr == IntPtr.Zero)
                return false;


            IntPtr wHnd = new IntPtr(WindowHandle);
            // SetWindowLong returns the previous procedure; a zero return is taken as failure, and
            // then nothing is recorded.
            IntPtr oldProc = User32Lib.SetWindowLong(wHnd, WinStyleCodes.GWL_WNDPROC, procAddr);

            if (oldProc == IntPtr.Zero)
                return false;

            PrinterPreviewObject printpreivewitem = new PrinterPreviewObject();

            printpreivewitem.windowhandle = wHnd;
            printpreivewitem.OldWinProc = oldProc;
            printpreivewitem.printer = vdprinter;
            PrintPreviewDictionary.Add(printpreivewitem.windowhandle, printpreivewitem);

            User32Lib.RECT rect=new User32Lib.RECT();
            User32Lib.GetClientRect(wHnd, ref rect);
            User32Lib.InvalidateRect(wHnd, ref rect, true);

            return true;
        }
        public static void DetachPreview(int WindowHandle, bool removeFromDictionary)
        {
            IntPtr wHnd = new IntPtr(WindowHandle);

            PrinterPreviewObject prevPreview = GetPreviewObject(wHnd);

            if (prevPreview != null)
            {
                // The old procedure is put back only while the window still exists; the entry's
                // fields are cleared either way.
                if (prevPreview.OldWinProc != IntPtr.Zero && prevPreview.windowhandle != IntPtr.Zero &&
                    User32Lib.IsWindow(wHnd))
                {
                    prevPreview.OldWinProc = User32Lib.SetWindowLong(wHnd, WinStyleCodes.GWL_WNDPROC, prevPreview.OldWinProc);
                }
                prevPreview.OldWinProc = IntPtr.Zero;
                prevPreview.windowhandle = IntPtr.Zero;
                prevPreview.printer = null;
                if (removeFromDictionary)
                    PrintPreviewDictionary.Remove(wHnd);
            }
        }
        public static PrinterPreviewObject GetPreviewObject(IntPtr windowhandle)
        {
            if (!PrintPreviewDictionary.ContainsKey(windowhandle))
                return null;
            PrinterPreviewObject p = null;
            if (!PrintPreviewDictionary.TryGetValue(windowhandle, out p))
                return null;
            if (!p.IsValid())
                return null;

            return p;
        }
    }
}
