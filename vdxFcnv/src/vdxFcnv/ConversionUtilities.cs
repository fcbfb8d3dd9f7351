/*
 * Connects document objects to native conversion libraries for DWG and DGN open and save, DWF
 * export, OLE image bytes and proxy records. Each public method gets a module from a cached
 * loader, which is vddgn for the DGN calls and xFiles for the rest. It then looks up a named
 * export with GetProcAddress, wraps it in a matching private delegate with
 * Marshal.GetDelegateForFunctionPointer and calls it inside try/catch. The two module handles live
 * in static fields shared by all calls and are loaded on first use. Failures come back as null or
 * false, and the open and save methods also report through document.RaiseGenericError, except when
 * the export itself is missing.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection.Emit;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;

using MiviTro.WinMessages;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.Constants;
using MiviTro.Generics;

using System.Diagnostics;

namespace vdxFcnv

{
	/// <summary>
	/// All members are static, and the only state is the two cached module handles.
	/// </summary>
	public class ConversionUtilities
	{
        /// <summary>
        /// These private delegates mirror the native export signatures. Parameter order and
        /// marshalling attributes must match the native functions, because
        /// GetDelegateForFunctionPointer does not check the signature, so a mismatch only shows at
        /// call time.
        /// </summary>
        private delegate IntPtr ACISDataToProxyFunc(byte[] satData, int length);
        private delegate bool DgnToDocument([MarshalAs(UnmanagedType.Interface)] VDrawI5.vdDocument document, string filename, IntPtr percent);
        private delegate bool DocumentToDgn([MarshalAs(UnmanagedType.Interface)] VDrawI5.vdDocument document, string filename, IntPtr percent);
        private delegate bool DocumentToDwg([MarshalAs(UnmanagedType.Interface)] object document, [MarshalAs(UnmanagedType.BStr)] string filename);
        private delegate bool DwgToDocument([MarshalAs(UnmanagedType.Interface)] object document, [MarshalAs(UnmanagedType.BStr)] string filename);
        private delegate bool Export([MarshalAs(UnmanagedType.Interface)] object document, [MarshalAs(UnmanagedType.BStr)] string filename);
        private delegate bool OleBytesFromImageBytesFunc(IvdImage image, IByteArray dxfbytes);
        private delegate object OleBytesToImageBytesFunc([MarshalAs(UnmanagedType.Interface)] object document, IByteArray dxfbytes, double width, double height);
        private delegate IntPtr ToleranceDataToProxyFunc(string text, double px, double py, double pz, double vx, double vy, double vz, double dx, double dy, double dz, int TextColor, double TextHeight, double ScaleFactor, int DimLineColor);

        /// <summary>
        /// Joins the ACIS records into one buffer, each followed by CR LF (13, 10). It hands the
        /// buffer to the native ACISDataToProxy export and copies the returned global memory block
        /// into a managed array. Returns null if the module, the export or the native result is
        /// missing, or if the call throws.
        /// </summary>
        public static byte[] AcisDataToProxyRecords(vdArray<byte[]> data)
        {
            if (!Validate()) return null;

            // The first pass sizes the buffer: each record adds its length plus two terminator
            // bytes. Records of 3 and 5 bytes give 3+2+5+2 = 12. An empty collection gives a
            // zero-length buffer.
            int idx = 0;
            foreach (byte[] rec in data)
            {
                idx += rec.Length + 2;
            }

            byte[] joined_dat = new byte[idx];

            // The second pass reuses idx as the write cursor. It ends exactly at joined_dat.Length
            // because both passes walk the same records.
            idx = 0;
            foreach (byte[] rec in data)
            {
                foreach (byte b in rec)
                {
                    joined_dat[idx] = b;
                    idx++;
                }
                joined_dat[idx] = 13;
                idx++;
                joined_dat[idx] = 10;
                idx++;
            }

            IntPtr module = IntPtr.Zero;
            module = GetNewDwgModule();
            if (module == IntPtr.Zero) return null;


            IntPtr ptr = Kernel32.GetProcAddress(module, "ACISDataToProxy");
            if (ptr == IntPtr.Zero) return null;
            ACISDataToProxyFunc st = (ACISDataToProxyFunc)Marshal.GetDelegateForFunctionPointer(ptr, typeof(ACISDataToProxyFunc));
            byte[] rvar = null;

            IntPtr handle = IntPtr.Zero;
            try
            {
                // The native side returns a global memory handle, and zero means no result.
                handle = st(joined_dat, joined_dat.Length);
                if (handle == IntPtr.Zero) return null;

                // The block is copied before it is freed, because the handle must not be used
                // after GlobalFree.
                rvar = Kernel32.HandleToBytes(handle);

                Kernel32.GlobalFree(handle);

            }
            catch
            {
                rvar = null;
            }

            return rvar;

        }


        /// <summary>
        /// Forwards to the DWF path, which calls the DwfExport entry in the xFiles module and
        /// returns its result. A missing module or export, or an exception, gives false.
        /// </summary>
        public static bool ExportSVG_DWF(string FileName, vdDocument doc, Delegate Percent)
        {
            if (!Validate()) return false;
            return ExportSVG_DWF_NEW(FileName, doc, Percent);
        }
        static bool ExportSVG_DWF_NEW(string FileName, vdDocument doc, Delegate Percent)
        {
            if (!Validate()) return false;
          IntPtr module = IntPtr.Zero;
            module = GetNewDwgModule();
            string st;


            st = "DwfExport";
            if (module == IntPtr.Zero) return false;

            IntPtr ptr = Kernel32.GetProcAddress(module, st);
            if (ptr == IntPtr.Zero) return false;
            Export st2 = (Export)Marshal.GetDelegateForFunctionPointer(ptr, typeof(Export));
            try
            {

                return st2(doc, FileName);
            }
            catch
            {
                return false;
            }
        }
		/// <summary>
		/// Cached handle of the vddgn module. Zero means it is not loaded yet or the last load
		/// failed, so the next call tries again.
		/// </summary>
		private static IntPtr DgnModuleNew=IntPtr.Zero;
		
		/// <summary>
		/// Loads vddgn once and returns the cached handle. Exceptions from LoadLibrary are
		/// swallowed, which leaves the field at zero.
		/// </summary>
		private static IntPtr GetDgnModuleNew()
		{
			if ( DgnModuleNew ==IntPtr.Zero)
			{


                string sDll = "vddgn";
                string sdllext = sDll + ".dll";
                // CodeBase is a URI, so it goes through Uri.LocalPath before the directory is
                // taken.
                Uri asPath = new Uri(typeof(MiviTro.Serialize.Activator).Assembly.GetName().CodeBase);
                string sAssPath = Path.GetDirectoryName(asPath.LocalPath);
                // First looks next to the MiviTro.Serialize assembly. If it is not there, falls
                // back to GetAssemplyPath, and that result is joined with no separator. If neither
                // file exists, the bare name is left to the system library search.
                if (File.Exists(sAssPath + Path.DirectorySeparatorChar + sDll + ".dll")) sdllext = sAssPath + Path.DirectorySeparatorChar + sDll + ".dll";
                else
                {
                    sAssPath = MiviTro.Serialize.Activator.GetAssemplyPath();
                    if (File.Exists(sAssPath + sDll + ".dll")) sdllext = sAssPath + sDll + ".dll";
                }
                try
                {
                    DgnModuleNew = Kernel32.LoadLibrary(sdllext);

                }
                catch
                {
                }
			}

			return DgnModuleNew	;
		}

		/// <summary>
		/// Cached handle of the xFiles module, shared by every call except the DGN ones. Zero means
		/// not loaded yet, so the next call tries again.
		/// </summary>
		private static IntPtr DwgModuleNew=IntPtr.Zero;
		/// <summary>
		/// Loads the xFiles library once and caches it. On a 64-bit process the 64-suffixed build
		/// next to the MiviTro.Serialize assembly takes precedence. The fallback order is
		/// otherwise the same as for the DGN module.
		/// </summary>
		private static IntPtr GetNewDwgModule()
		{

         

			if ( DwgModuleNew ==IntPtr.Zero)
			{

                string sDll = "xFiles";
                string sdllext = sDll + ".dll";
                Uri asPath = new Uri(typeof(MiviTro.Serialize.Activator).Assembly.GetName().CodeBase);
                string sAssPath = Path.GetDirectoryName(asPath.LocalPath);
                // IntPtr.Size == 8 identifies a 64-bit process. The fallback path only tries the
                // plain xFiles.dll name, never the 64-suffixed one.
                if (IntPtr.Size == 8 && File.Exists(sAssPath + Path.DirectorySeparatorChar + sDll + "64.dll")) sdllext = sAssPath + Path.DirectorySeparatorChar + sDll + "64.dll";
                else   if (File.Exists(sAssPath + Path.DirectorySeparatorChar + sDll + ".dll")) sdllext = sAssPath + Path.DirectorySeparatorChar + sDll + ".dll";
                else
                {
                    sAssPath = MiviTro.Serialize.Activator.GetAssemplyPath();
                    if (File.Exists(sAssPath + sDll + ".dll")) sdllext = sAssPath + sDll + ".dll";
                }
                try
                {
                    DwgModuleNew = Kernel32.LoadLibrary(sdllext);

                }
                catch
                {
                }
			}

			return DwgModuleNew	;

		}


        /// <summary>
        /// Reports whether a folder holds a dd_root*.dll whose product name matches the string
        /// checked below, compared without regard to case. A null or blank path means the current
        /// directory.
        /// </summary>
        static bool ISFileExist(string path)
		{
			if (path == null) path = "";
			path = path.Trim();
			if (path == "") path = Environment.CurrentDirectory;
			try
			{
				// Appending a separator makes GetDirectoryName return the folder itself: C:\lib
				// becomes C:\lib\ and then C:\lib again. A path that makes GetDirectoryName throw
				// returns false.
				path = Path.GetDirectoryName(path + Path.DirectorySeparatorChar);
			}
			catch
			{
				return false;
			}
            if (Directory.Exists(path))
            {
                // Only the top folder is searched, and the first match ends the scan.
                string[] list = Directory.GetFiles(path, "dd_root*.dll", SearchOption.TopDirectoryOnly);
                foreach (string s in list)
                {
                    if (string.Compare(System.Diagnostics.FileVersionInfo.GetVersionInfo(s).ProductName, "DWGdirect", true) == 0) return true;
                }
            }
            return false;
		}

        /// <summary>
        /// Fills a new ByteArray through the native export. A false result or an exception gives
        /// null rather than a partly filled array.
        /// </summary>
        public static ByteArray OleBytesFromImageBytes(vdImage image)
        {
            ByteArray rval = null;
            if (!Validate()) return null;

            IntPtr module = IntPtr.Zero;
            module = GetNewDwgModule();
            if (module == IntPtr.Zero) return null;
            IntPtr ptr = Kernel32.GetProcAddress(module, "OleBytesFromImageBytes");
            if (ptr == IntPtr.Zero) return null;
            OleBytesFromImageBytesFunc st = (OleBytesFromImageBytesFunc)Marshal.GetDelegateForFunctionPointer(ptr, typeof(OleBytesFromImageBytesFunc));
            try
            {
                rval = new ByteArray();
                if (!st(image, rval))
                {
                    rval = null;
                }
            }
            catch
            {
                rval = null;
            }

            return rval;
        }

        /// <summary>
        /// The native call returns an untyped object. The as cast yields null when that object is
        /// not a vdImageDef, so callers see the same null as for a missing module or an exception.
        /// </summary>
        public static vdImageDef OleBytesToImageBytes(vdDocument document, ByteArray dxfbytes, double width, double height)
        {
            object rval = null;
            if (!Validate()) return null;

            IntPtr module = IntPtr.Zero;
            module = GetNewDwgModule();
            if (module == IntPtr.Zero) return null;
            IntPtr ptr = Kernel32.GetProcAddress(module, "OleBytesToImageBytes");
            if (ptr == IntPtr.Zero) return null;
            OleBytesToImageBytesFunc st = (OleBytesToImageBytesFunc)Marshal.GetDelegateForFunctionPointer(ptr, typeof(OleBytesToImageBytesFunc));
            try
            {
                rval = st(document,dxfbytes,width,height);
            }
            catch
            {
                rval = null;
            }

            return rval as vdImageDef;
        }

        /// <summary>
        /// Reads a DGN file into the document through vddgn. The document is wrapped in
        /// IxreNia.cvdDocument before it goes to native code, and Percent becomes a native function
        /// pointer for progress callbacks.
        /// </summary>
        public static bool OpenDgn(vdDocument document, string filename, Delegate Percent)
		{
			if (!Validate()) {
                document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");

				return false;
			}
            
            IntPtr ptr2;
            IntPtr module = IntPtr.Zero;

				module = GetDgnModuleNew();
                if (module == IntPtr.Zero) {
                    document.RaiseGenericError("vdDocument.Open", "Missing Libraries");
                    return false;
                }


            IntPtr ptr = Kernel32.GetProcAddress(module, "OpenDgn");
            // A missing export returns false without raising a document error, unlike the
            // missing-library case above.
            if (ptr == IntPtr.Zero) { return false; }

				DgnToDocument st = (DgnToDocument)Marshal.GetDelegateForFunctionPointer(ptr, typeof(DgnToDocument));

            // This runs outside the try block, so a null Percent makes
            // GetFunctionPointerForDelegate throw ArgumentNullException to the caller instead of
            // returning false.
            ptr2 = Marshal.GetFunctionPointerForDelegate(Percent);
            bool rval = false;
                try
                {

                    IxreNia.cvdDocument doc = new IxreNia.cvdDocument(document);


                    rval = st(doc, filename,ptr2);
                    // Update runs only after a successful read, so a failed load leaves the
                    // document without this refresh.
                    if (rval) document.Update();
                }
                catch (Exception exc)
                {
                    document.RaiseGenericError("vdDocument.Open", exc.Message);
                    rval = false;
                }
                return rval;
		}		

        /// <summary>
        /// Reads a DWG file through xFiles, passing the vdDocument itself rather than a wrapper.
        /// Unlike OpenDgn, there is no progress callback and no Update after a successful read.
        /// </summary>
        public static bool OpenDwg(vdDocument document, string filename)
        {

			if (!Validate()) {
                document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");
 
               return false;
            }

            IntPtr module = IntPtr.Zero;

            module = GetNewDwgModule();
            if (module == IntPtr.Zero)
            {
                document.RaiseGenericError("vdDocument.Open", "Missing Libraries");
                return false;
            }


            IntPtr ptr = Kernel32.GetProcAddress(module, "OpenDwg");
            if (ptr == IntPtr.Zero) return false;
            DwgToDocument st = (DwgToDocument)Marshal.GetDelegateForFunctionPointer(ptr, typeof(DwgToDocument));

   

            try
            {

                return st(document, filename);

            }
            catch (Exception exc)
            {
                // Exceptions from the native call are reported through the document and turned
                // into false.
                document.RaiseGenericError("vdDocument.Open", exc.Message);
                return false;
            } 
        }


		/// <summary>
		/// Writes the document to DGN through vddgn, using the same wrapper and progress pointer as
		/// OpenDgn. Errors are reported under the save operation name.
		/// </summary>
		public static bool SaveDgn(vdDocument document, string filename, Delegate Percent)
		{
			if (!Validate()) {
                document.RaiseGenericError("vdDocument.Save", "FileUnsupported File Format");

				return false;
            }
            IntPtr module = IntPtr.Zero;

				module = GetDgnModuleNew();
                if (module == IntPtr.Zero) {
                    document.RaiseGenericError("vdDocument.Save", "Missing Libraries");
                    return false; }


            IntPtr ptr = Kernel32.GetProcAddress(module, "SaveDgn");
            if (ptr == IntPtr.Zero) return false;
            DocumentToDgn st = (DocumentToDgn)Marshal.GetDelegateForFunctionPointer(ptr, typeof(DocumentToDgn));
            // As in OpenDgn, a null Percent throws here, before the try block.
            IntPtr ptr2 = Marshal.GetFunctionPointerForDelegate(Percent);

            
				try
                {
                    IxreNia.cvdDocument doc = new IxreNia.cvdDocument(document);

                    return st(doc, filename, ptr2);
                }
                catch (Exception exc)
                {
                    document.RaiseGenericError("vdDocument.Save", exc.Message);
                    return false;
                } }

		/// <summary>
		/// Writes the document to DWG through the xFiles SaveDwg export and returns its result. A
		/// missing export gives false without a document error.
		/// </summary>
		public static bool SaveDwg(vdDocument document, string filename)
		{
			if (! Validate()) {
                document.RaiseGenericError("vdDocument.Save", "FileUnsupported File Format");
				return false;
            }
            IntPtr module = IntPtr.Zero;

				module = GetNewDwgModule();
                if (module == IntPtr.Zero) {
                    document.RaiseGenericError("vdDocument.Save", "Missing Libraries");
                    return false;}


            IntPtr ptr = Kernel32.GetProcAddress(module, "SaveDwg");
            if (ptr == IntPtr.Zero) return false;
            DocumentToDwg st = (DocumentToDwg)Marshal.GetDelegateForFunctionPointer(ptr, typeof(DocumentToDwg));


                try
                {
                    return st(document, filename);
                }
                catch (Exception exc)
                {
                    document.RaiseGenericError("vdDocument.Save", exc.Message);
                    return false;
                } }

        /// <summary>
        /// Flattens the insertion point, normal and direction into nine doubles and the two colours
        /// into integers through ToInt32. It then copies and frees the returned global memory block
        /// the same way AcisDataToProxyRecords does.
        /// </summary>
        public static byte[] ToleranceDataToProxyRecords(string text, gPoint inspt, Vector normal, Vector direction, vdColor TextColor, double TextHeight, double ScaleFactor, vdColor DimLineColor)
        {

            if (!Validate()) return null;
            IntPtr module = IntPtr.Zero;

            module = GetNewDwgModule();
            if (module == IntPtr.Zero) return null;
            IntPtr ptr = Kernel32.GetProcAddress(module, "ToleranceDataToProxy");
            if (ptr == IntPtr.Zero) return null;
            ToleranceDataToProxyFunc st = (ToleranceDataToProxyFunc)Marshal.GetDelegateForFunctionPointer(ptr, typeof(ToleranceDataToProxyFunc));
            byte[] rvar = null;

            IntPtr handle = IntPtr.Zero;
            try
            {
                // The argument order must match ToleranceDataToProxyFunc: point, normal and
                // direction, then text colour, text height, scale factor and line colour.
                handle = st(text, inspt.x, inspt.y, inspt.z, normal.x, normal.y, normal.z, direction.x, direction.y, direction.z, TextColor.ToInt32(), TextHeight, ScaleFactor, DimLineColor.ToInt32());
                if (handle == IntPtr.Zero) return null;

                rvar = Kernel32.HandleToBytes(handle);

                Kernel32.GlobalFree(handle);

            }
            catch
            {
                rvar = null;
            }

            return rvar;

        }

		/// <summary>
		/// Returns true unconditionally, so every Validate check in this class lets the call go
		/// ahead.
		/// </summary>
		public static bool Validate()
		{
			return true;
		}
	}
}
