/*
 * Imports drawings and preview images through a converter module loaded at run time and through
 * managed readers. GetVdfOpenModule loads the module handle once and keeps it in a static field.
 * Each public entry point looks up a named export with GetProcAddress, wraps it in one of the
 * private delegate types and passes file names as Unicode CoTaskMem strings. OpenMetafile turns a
 * WMF into a temporary EMF and hands the file to OpenVdf_ConvertToStream. It then reads the
 * returned in-memory vdf into the document, and a static event carries native progress into the
 * top-most document's meter. OpenVdf_FilePreview tries a DWG preview parser, then a vdf/vdi
 * preview reader, then the native picture export, and static fields carry state between callers
 * and their callbacks.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Runtime.InteropServices;
using MiviTro.Serialize;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Serialize;
using MiviTro.WinMessages;
using MiviTro.Render.GDIDraw;

namespace OpenVDF
{
    /// <summary>
    /// All members are static; the class keeps its state only in the static fields below, so
    /// concurrent calls share them.
    /// </summary>
    public class ConversionUtilities
    {
        #region Private Static / Variables

        /// <summary>
        /// Metafile replayed by VdrawEnumerateMetafileProcConvert. OpenMetafile sets it just before
        /// EnumerateMetafile and resets it to null right after, because the callback has no other
        /// way to reach the source.
        /// </summary>
        static private Metafile emfEnum=null; 
        /// <summary>
        /// Document whose MeterProgress receives native progress. It is set only while OpenMetafile
        /// runs the conversion; while it is null, OnvdfPercent ignores updates.
        /// </summary>
        private static vdDocument EmfTopMostDocument = null;
        /// <summary>
        /// Cached module handle. IntPtr.Zero means the module is not loaded yet or loading failed,
        /// and in either case the next GetVdfOpenModule call searches again.
        /// </summary>
        private static IntPtr VdfOpenModule = IntPtr.Zero;
        #endregion

        #region VdfOpenModule Members

        /// <summary>
        /// Native (Dll) Function definition of ConvertToStream (converts a file into a vdf in memory).
        /// </summary>
        /// <param name="Filename">Path of the Converting File</param>
        /// <param name="percent">Void Delegate function to show the percentages for progress meters.</param>
        /// <returns>Handle of the temporary memory file (use Kernel32.HandleToStream to get the stream).</returns>
        private delegate IntPtr ConvertToStream(IntPtr Filename, IntPtr percent);
        /// <summary>
        /// Fills a bitmap handle and a palette handle for a file's preview; OpenVdf_FilePreview
        /// releases both with GlobalFree afterwards.
        /// </summary>
        private delegate bool GetFilePictureHandles(IntPtr FileName, ref IntPtr hBitmap, ref IntPtr hPalette);
        private delegate bool SaveFromStream(IntPtr Filename, IntPtr handle, IntPtr percent);
        /// <summary>
        /// On success the BSTR receives a ';'-separated list whose first entry is the support
        /// folder and whose remaining entries are extracted file paths, as OpenVdp parses it.
        /// </summary>
        private delegate bool ExtractVdp(IntPtr FileName, [MarshalAs(UnmanagedType.BStr)] ref string FolderAndFiles);
        /// <summary>
        /// Writes the serialized document held in a global memory handle to a file, in the format
        /// version named by the string.
        /// </summary>
        private delegate bool SaveFromStreamVersion(IntPtr Filename, IntPtr handle, IntPtr percent, [MarshalAs(UnmanagedType.BStr)] string version);
        
        /// <summary>
        /// Progress callback shape; the value is a percentage that OnvdfPercent divides by 100.
        /// </summary>
        private delegate void VDFPercentMeterDelegate(short val);
        /// <summary>
        /// Subscribed only around the native call in OpenMetafile, so the delegate handed over as
        /// the progress pointer invokes OnvdfPercent.
        /// </summary>
        private static event VDFPercentMeterDelegate vdfPercent;
        #endregion
        #region DWG Functions
        /// <summary>
        /// Extracts the preview bitmap embedded in a .dwg file and returns it as an independent
        /// Bitmap. It returns null when the extension, version tag, section table or bounds checks
        /// rule the preview out.
        /// </summary>
        private static Image DwgImageFromFile(string FileName)
        {
            if (!FileName.EndsWith(".dwg", System.StringComparison.CurrentCultureIgnoreCase))
            {
                return null;
            }

            if (!File.Exists(FileName))
            {
                return null;
            }

            byte[] buffer=null;
            int headerStart=0;
            int headerLength=0;
            int bitmapStart=0;
            int bitmapLength=0;
            FileStream dwgStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
               
            if(dwgStream==null) 
                return null;
               

            BinaryReader dwgReader=new BinaryReader(dwgStream); 
            // The first six bytes are the version tag read as ASCII. The preview is parsed only
            // when the tag sorts after "AC1013" (String.Compare returns 1), so an equal or earlier
            // tag yields null.
            byte[] bDWG = dwgReader.ReadBytes(6); 
            if (String.Compare(Encoding.ASCII.GetString(bDWG), "AC1013", true)>=1) 
            { 
                // An Int32 at offset 0x0D holds the position of the image section; a negative
                // value or one past the end of the file returns null.
                dwgReader.BaseStream.Seek(0x0D, SeekOrigin.Begin); 

                int imageSeeker = dwgReader.ReadInt32(); 
                long fileLength = dwgStream.Length;
                if (imageSeeker < 0 || imageSeeker > fileLength)
                {
                    dwgReader.Close();
                    dwgStream.Close();
                    return null;
                }

                dwgReader.BaseStream.Seek(imageSeeker, SeekOrigin.Begin); 
                // Skips 16 bytes and an Int32 before the record count byte. Each following record
                // is a type byte plus a start and a length.
                dwgReader.ReadBytes(16); 
                dwgReader.ReadInt32(); 
                byte lastLine = dwgReader.ReadByte(); 
                    
                // Type 1 records the header section and type 2 the bitmap section. Any other type
                // still consumes its two Int32 values, so the next record starts aligned. If a
                // type appears twice, the later values win.
                for (byte i = 0; i < lastLine; i++) 
                { 
                    switch (dwgReader.ReadByte()) 
                    { 
                        case 1: 
                            headerStart  = dwgReader.ReadInt32(); 
                            headerLength = dwgReader.ReadInt32(); 
                            break; 
                        case 2: 
                            bitmapStart  = dwgReader.ReadInt32(); 
                            bitmapLength = dwgReader.ReadInt32(); 
                            break; 
                        default: 
                            dwgReader.ReadInt32(); 
                            dwgReader.ReadInt32(); 
                            break; 
                    } 
                } 
                // The bitmap is loaded only when it is non-empty and both sections lie within the
                // file. The sums are done in long, so a start near Int32.MaxValue cannot wrap to a
                // small value.
                if (bitmapLength > 0 && 
                    headerStart >= 0 && headerLength >= 0 && (long)headerStart + headerLength <= fileLength && 
                    bitmapStart >= 0 && (long)bitmapStart + bitmapLength <= fileLength) 
                { 
                    // The header section is read and discarded; only the bitmap bytes are kept.
                    dwgReader.BaseStream.Seek(headerStart, SeekOrigin.Begin); 
                    dwgReader.ReadBytes(headerLength); 
					dwgReader.BaseStream.Seek(bitmapStart, SeekOrigin.Begin); 
                    buffer = dwgReader.ReadBytes(bitmapLength); 
                    dwgReader.ReadBytes(16); 
                } 
            } 
            dwgReader.Close(); 
            dwgStream.Close(); 

            // The bitmap bytes begin with a BITMAPINFOHEADER but lack a file header, so one is
            // built here and written ahead of them to form a loadable BMP stream.
            if (buffer != null && buffer.Length >= Marshal.SizeOf(typeof(BITMAPINFOHEADER))) 
            { 
                BITMAPINFOHEADER bmi = new BITMAPINFOHEADER(); 
                 
                // The first bytes are copied through unmanaged memory so they can be marshalled
                // into the struct and biClrUsed can be read.
                IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(bmi)); 
                Marshal.Copy(buffer, 0, ptr, Marshal.SizeOf(bmi)); 
                bmi = (BITMAPINFOHEADER)Marshal.PtrToStructure(ptr, typeof(BITMAPINFOHEADER)); 
                Marshal.FreeCoTaskMem(ptr); 
 
                BITMAPFILEHEADER bmfi = new BITMAPFILEHEADER(); 
                // The pixel data offset adds four bytes per palette entry; for example, biClrUsed
                // 256 gives 54 + 1024 = 1078, and 0 gives 54.
                bmfi.bfOffBits = (uint)(54 + bmi.biClrUsed * 4); 
                bmfi.bfType = 0x4d42;  //'BM' 
                // For example, a 5000-byte bitmap section gives bfSize 5014.
                bmfi.bfSize = (uint)(buffer.Length + 14); 
                MemoryStream imageStream=new MemoryStream();
                BinaryWriter imageWriter = new BinaryWriter(imageStream);

                imageWriter.Write(bmfi.bfType); 
                imageWriter.Write(bmfi.bfSize); 
                imageWriter.Write(bmfi.bfReserved1); 
                imageWriter.Write(bmfi.bfReserved2); 
                imageWriter.Write(bmfi.bfOffBits); 
                imageWriter.Write(buffer); 
 
                // The stream is rewound after writing, so the read starts at the beginning.
                imageStream.Position = 0;
                Image img;
                // Image.FromStream needs its stream for the whole life of the image, so the image
                // is copied into a new Bitmap and the temporary one is disposed. The writer and
                // stream can then be closed.
                using (Image tmp = Image.FromStream(imageStream)) img = new Bitmap(tmp);

                imageWriter.Close();

                return img;

            } 
            return null;
        }
        #endregion

        #region VdfOpen Functions
        /// <summary>
        /// Loads the native converter once and caches the handle for later calls. It first tries
        /// the file next to the MiviTro.Serialize assembly, then the Activator path, then the
        /// path registered for the COM class.
        /// </summary>
        static private IntPtr GetVdfOpenModule()
        {
            // Only a call that finds no cached handle performs the search; later calls return the
            // cached handle.
            if (VdfOpenModule == IntPtr.Zero)
            {
                string vdfOpenocx = "vdfopen";
                // If no file is found in either folder, the bare name "vdfopen.ocx" is what gets
                // passed to LoadLibrary.
                string vdfopen = vdfOpenocx + ".ocx";
                // CodeBase is a URI, so it is parsed and LocalPath gives the folder of the
                // assembly file.
                Uri vdfAssemb = new Uri(typeof(MiviTro.Serialize.Activator).Assembly.GetName().CodeBase);
                string vdfOCX = System.IO.Path.GetDirectoryName(vdfAssemb.LocalPath);

                if (File.Exists(vdfOCX + System.IO.Path.DirectorySeparatorChar + vdfOpenocx + ".ocx"))
                    vdfopen = vdfOCX + System.IO.Path.DirectorySeparatorChar + vdfOpenocx + ".ocx";
                else
                {
                    // GetAssemplyPath's result is joined to the file name without a separator, so
                    // it has to end with one for this check to match.
                    vdfOCX = MiviTro.Serialize.Activator.GetAssemplyPath();
                    if (File.Exists(vdfOCX + vdfOpenocx + ".ocx"))
                        vdfopen = vdfOCX + vdfOpenocx + ".ocx";
                }
                // Exceptions from the load are swallowed. A failed load leaves the handle zero and
                // falls through to the registry lookup.
                try
                {
                    VdfOpenModule = MiviTro.WinMessages.Kernel32.LoadLibrary(vdfopen);// Load The OCX File
                }
                catch
                {
                }
          
                if (VdfOpenModule == IntPtr.Zero)
                {
                    // Fallback: the COM class registered under this ProgID gives a GUID, and the
                    // default value of its InprocServer32 key names the module file. An
                    // unregistered ProgID throws, while a missing key or value returns zero.
                    Type _type = Type.GetTypeFromProgID("VDFOpen.VDFOpen.5");
                    if (_type== null)
                        throw new Exception("vdfopen.ocx is not registered");

                    RegistryKey oKey = null;
                    string oPath = @"CLSID\{" + _type.GUID.ToString() + @"}\InprocServer32";
                    oKey = Registry.ClassesRoot.OpenSubKey(oPath, false);
                    if (oKey == null)
                        return IntPtr.Zero;

                    string oValue = oKey.GetValue("") as string;
                    if (oValue == null)
                        return IntPtr.Zero;
                    try
                    {
                        VdfOpenModule = MiviTro.WinMessages.Kernel32.LoadLibrary(oValue);// Load The OCX File
                    }
                    catch
                    {
                    }
                }
            }
            return VdfOpenModule;
        }
        /// <summary>
        /// Converts the native 0–100 percentage to a fraction; for example, 45 becomes 0.45.
        /// </summary>
        static private void OnvdfPercent(short val)
        {
            if (EmfTopMostDocument != null)
                EmfTopMostDocument.MeterProgress.SetProgressBarPercent(((double)val) / (100));
        }


        /// <summary>
        /// Extract a vdp package and open its drawing into the open document.
        /// </summary>
        /// <param name="FileName">The File to Open</param>
        /// <param name="doc">Open document</param>
        /// <returns>True if the file was open fine</returns>
        static public bool OpenVdp(string FileName, vdDocument doc, Delegate Percent)
        {
            // Assigning the result here also refreshes the cache field.
            VdfOpenModule = GetVdfOpenModule();
            if (VdfOpenModule == IntPtr.Zero) return false;

            IntPtr procaddr=MiviTro.WinMessages.Kernel32.GetProcAddress(VdfOpenModule, "ExtractVdp");

            if (procaddr == IntPtr.Zero) 
                return false;

            ExtractVdp procDelegate = (ExtractVdp)Marshal.GetDelegateForFunctionPointer(procaddr, typeof(ExtractVdp));

            if (procDelegate == null) 
                return false;

            bool res = false;
            MiviTro.Professional.vdCollections.StringArray arr = new MiviTro.Professional.vdCollections.StringArray();
            string path = "";
            try
            {
                string Folder = "";
                IntPtr strPtr = Marshal.StringToCoTaskMemUni(FileName);
                res = procDelegate(strPtr, ref Folder);
                if (res)
                {
                    // RemoveEmptyEntries drops empty pieces. For example, "dir;a.vdf;b.bmp;" gives
                    // path "dir" and arr holding "a.vdf" and "b.bmp", and the first listed file is
                    // the one opened.
                    string[] split = Folder.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    path = split[0];
                    for (int i = 1; i < split.Length; i++)
                        arr.AddItem(split[i]);
                }
            }
            catch (Exception ex)
            {
                doc.RaiseGenericError("vdDocument.Open", ex.Message);
                res = false;
            }
            if (!res) 
                return false;

            doc.SupportPath = path;
            
            res=doc.Open(arr[0]);
            // Every extracted file is deleted after the open attempt, whether or not it succeeded;
            // the folder itself is left in place.
            foreach (string file in arr) File.Delete(file);
            if (!res) 
                return false;

            return true;
        }
      		
        /// <summary>
        /// Enumeration callback that replays each record through emfEnum.PlayRecord, so it is drawn
        /// into the Graphics doing the enumeration, which is the new EMF. Returning true continues
        /// the enumeration.
        /// </summary>
        static private bool VdrawEnumerateMetafileProcConvert(EmfPlusRecordType recordType, int flags, int dataSize, IntPtr data, 
            PlayRecordCallback callbackData)
        {
            byte[] dataArray = null;
            // A record without data arrives with a zero pointer and is played with a null array.
            if (data != IntPtr.Zero)
            { 
                // Copy the unmanaged record to a managed byte buffer 
                // that can be used by PlayRecord.
                dataArray = new byte[dataSize];
                Marshal.Copy(data, dataArray, 0, dataSize);
	        }
            // Play the record.
            emfEnum.PlayRecord(recordType, flags, dataSize, dataArray); 
            return true;
        }
		static private bool VdrawEnumEMFPlus(
			EmfPlusRecordType recordType,
			int flags,
			int dataSize,
			IntPtr data,
			PlayRecordCallback callbackData)
		{
			byte[] dataArray = null;
            if (data != IntPtr.Zero)
            { 
				// Copy the unmanaged record to a managed byte buffer 
				// that can be used by PlayRecord.
				dataArray = new byte[dataSize];
				Marshal.Copy(data, dataArray, 0, dataSize);
	        }

			return true;
		}

        /// <summary>
        /// Imports a .wmf or .emf file into doc by converting it natively to an in-memory vdf; any
        /// other extension returns false without touching doc.
        /// </summary>
        static public bool OpenMetafile(string FileName, vdDocument doc)
        {
            bool imetfile = true;
            bool ret = false;
			//we try to find if it is a metafile in the file
			if(FileName.EndsWith(".wmf",System.StringComparison.CurrentCultureIgnoreCase)||  
				FileName.EndsWith(".emf",System.StringComparison.CurrentCultureIgnoreCase))
			{
				Metafile metAct=Image.FromFile(FileName)as Metafile;
				if(metAct==null) return ret;
				string sfile=FileName;
				MetafileHeader metHeader=metAct.GetMetafileHeader();
				int pw=Math.Max((int)metHeader.Bounds.Width,1024);
				int ph=Math.Max((int)metHeader.Bounds.Height,768);
				// A WMF is first replayed into a new EMF file under a temporary name. The name
				// from GetTempFileName is deleted and reused with an .emf suffix, and the
				// recording metafile is created against a display DC.
				if(!metHeader.IsEmf())
				{
					IntPtr m_DC=GDI.IntCreateDC("DISPLAY","","",IntPtr.Zero);

					Metafile emfItem=null;
					if(imetfile)
					{
						sfile=Path.GetTempFileName();
						File.Delete(sfile);
						sfile+=".emf";	
						emfItem=new Metafile(sfile,m_DC,EmfType.EmfOnly);
					}
					else
						emfItem=new Metafile(m_DC,EmfType.EmfOnly);

					Graphics gr=Graphics.FromImage(emfItem);
					Graphics.EnumerateMetafileProc callb=new Graphics.EnumerateMetafileProc(VdrawEnumerateMetafileProcConvert);
					emfEnum=metAct;
					bool renderok=true;
					try
					{
						gr.EnumerateMetafile(metAct,new Point(),callb,IntPtr.Zero);
					}
					catch
					{
						renderok=false;
					}
					emfEnum=null;
					gr.Dispose();
					GDI.DeleteDC(m_DC);
					metAct.Dispose();
					metAct=null;

					// The recording metafile is disposed before the converter reads the file. If
					// playback threw, the partial file is deleted and sfile becomes null, so the
					// method returns false.
					if(imetfile)
					{
						emfItem.Dispose();
						if(!renderok)//failed
						{
							File.Delete(sfile);
							sfile=null;
						}
					}
					else if(renderok)
						metAct=emfItem;
				}
				else if(imetfile)
					metAct=null;
				
				if(sfile==null)
					return false;
				
				// Progress is shown on the top-most document, and the static field lets
				// OnvdfPercent reach it from the native callback.
				EmfTopMostDocument=doc.TopMostDocumet;
                EmfTopMostDocument.MeterProgress.start("Importing Drawing File...", 100);
				MemoryStream stream=null;
				if(metAct==null)
				{
					// The handler is attached only for this call and detached afterwards, so the
					// event passed as the progress delegate carries only OnvdfPercent.
					vdfPercent += new VDFPercentMeterDelegate(OnvdfPercent);
					stream=OpenVdf_ConvertToStream(doc, sfile, vdfPercent);	
					vdfPercent -= new VDFPercentMeterDelegate(OnvdfPercent);	
				}
				else
				{
					Bitmap bitm=new Bitmap(pw,ph);
					Graphics gr=Graphics.FromImage(bitm);
					Graphics.EnumerateMetafileProc callb=new Graphics.EnumerateMetafileProc(VdrawEnumEMFPlus);
					try
					{
						gr.EnumerateMetafile(metAct,new Point(),callb,IntPtr.Zero);
                        ret = true;
					}
					catch
					{
					}
					gr.Dispose();
					bitm.Dispose();
				}

				EmfTopMostDocument.MeterProgress.stop();

				// The temporary EMF is deleted here; when sfile is still the input file, the names
				// compare equal and that file is kept.
				if(string.Compare(sfile,FileName)!=0)
					File.Delete(sfile);

				if(stream!=null)
				{
					MiviTro.Professional.Serialize.vdfReader reader=new MiviTro.Professional.Serialize.vdfReader(stream);
					try
					{
						// The converted stream is checked first; if the check fails, ReadDocument
						// is not called and ret stays false.
						if(StreamReader.IsVdfValid(reader, false))
						{
							ret=StreamReader.ReadDocument(reader,doc,false);
						}
					}
					catch(Exception ex)
					{
                        EmfTopMostDocument.RaiseGenericError("vdDocument.Open", ex.Message);
						doc.New();
						ret=false;
					}
					stream.Close();
				}
				// Cleared so that later progress calls are ignored.
				EmfTopMostDocument=null;
			}
            return ret;

		}
        /// <summary>
        /// Get the file for previewing.
        /// </summary>
        /// <param name="FileName">The File to preview</param>
        /// <returns>The image of the preview</returns>
        static public Image OpenVdf_FilePreview(string FileName)
        {
            // Preview sources are tried in order: the embedded DWG bitmap, then the vdf/vdi
            // preview block, then the native picture export for any other file.
            if (!File.Exists(FileName)) 
                return null;
            Image img = null;

			img = DwgImageFromFile(FileName);
			if (img != null)
				return img;

            img = VdfImageFromFile(FileName);
            if (img != null)
                return img;

            VdfOpenModule = GetVdfOpenModule();
            if (VdfOpenModule == IntPtr.Zero) 
                return null;

            IntPtr procaddr = MiviTro.WinMessages.Kernel32.GetProcAddress(VdfOpenModule, "GetFilePictureHandlesW");

            if (procaddr == IntPtr.Zero) 
                return null;

            GetFilePictureHandles procDelegate = (GetFilePictureHandles)Marshal.GetDelegateForFunctionPointer(procaddr, typeof(GetFilePictureHandles));

            if (procDelegate == null)
                return null;


            IntPtr hbitm = IntPtr.Zero;
            IntPtr hpalette = IntPtr.Zero;
            IntPtr strPtr = Marshal.StringToCoTaskMemUni(FileName);
            // On success the native call returns a bitmap handle and a palette handle. FromHbitmap
            // builds a managed image from them, and both handles are then released with GlobalFree
            // even if building the image failed.
            bool res = procDelegate(strPtr, ref hbitm, ref hpalette);
            if (!res)
                return null;

            try
            {
                img = Image.FromHbitmap(hbitm, hpalette);
            }
            catch
            {
                img = null;
            }
            if (hbitm != IntPtr.Zero)
                MiviTro.WinMessages.Kernel32.GlobalFree(hbitm);
            if (hpalette != IntPtr.Zero)
                MiviTro.WinMessages.Kernel32.GlobalFree(hpalette);

            return img;
        }
        #endregion

        /// <summary>
        /// Reads the preview image stored near the start of a .vdf or .vdi file, or returns null
        /// when the extension, version or size does not allow it.
        /// </summary>
        static private Image VdfImageFromFile(string FileName)
        {
            if (!FileName.EndsWith(".vdf", System.StringComparison.CurrentCultureIgnoreCase) &&
                !FileName.EndsWith(".vdi", System.StringComparison.CurrentCultureIgnoreCase))
            {
                return null;
            }

            if (!File.Exists(FileName))
            {
                return null;
            }
            FileStream FStream = File.OpenRead(FileName);
            if (FStream == null)
                return null;

            vdfReader reader = new vdfReader(FStream);

            byte[] preview=null;
            // The file starts with two Int32 version numbers. The preview block is read only when
            // "major.minor" compares at or after "1.8"; for example, 1 and 9 give "1.9", which
            // passes, and 1 and 7 give "1.7", which does not.
            int major = reader.ReadInt32();
            int minor = reader.ReadInt32();

            if (String.Compare((major.ToString() + "." + minor.ToString()), "1.8", true) >= 0)
            {
                // A vdf string is read and discarded; an Int32 size and that many image bytes
                // follow it.
                reader.ReadVDFString();
                int previewSize = reader.ReadInt32();
                // A size of zero, or one larger than the whole file, means no preview is returned.
                if (previewSize > 0 && previewSize <= FStream.Length)
                    preview = reader.ReadBytes(previewSize);
            }
            reader.Close();
            FStream.Close();          
            
            if (preview != null && preview.Length > 0)
            {
                MemoryStream memstream=new MemoryStream();
                BinaryWriter mwriter=new BinaryWriter(memstream);
                mwriter.Write(preview);			
                memstream.Position = 0;
				Image retimg;
				// The image is copied into a new Bitmap for the same reason as in
				// DwgImageFromFile, so that the memory stream can be closed.
				using (Image tmp = Image.FromStream(memstream)) retimg = new Bitmap(tmp);
                mwriter.Close();
                return retimg;
            }
            return null;
        }

        #region private functions

        /// <summary>
        /// Runs the native converter on a file and returns the converted vdf data as a
        /// MemoryStream, or null. A missing module or an exception raises an error on document, a
        /// missing export returns null silently, and a zero result handle raises "Generic IO
        /// Error".
        /// </summary>
        static public MemoryStream OpenVdf_ConvertToStream(vdDocument document, string FileName, Delegate Percent)
        {
            VdfOpenModule = GetVdfOpenModule();
            if (VdfOpenModule == IntPtr.Zero) 
            {
                document.RaiseGenericError("vdDocument.Open", "Missing Libraries");
                return null;
            }

            IntPtr procaddr=MiviTro.WinMessages.Kernel32.GetProcAddress(VdfOpenModule, "ConvertToStream");
            if (procaddr == IntPtr.Zero) return null;

            ConvertToStream procDelegate = (ConvertToStream)Marshal.GetDelegateForFunctionPointer(procaddr, typeof(ConvertToStream)); 
            if (procDelegate == null) return null;

            // Percent is turned into a native function pointer that the converter calls with
            // progress values, so its signature has to match VDFPercentMeterDelegate.
            IntPtr percent = Marshal.GetFunctionPointerForDelegate(Percent);
			IntPtr intptr = IntPtr.Zero;
            try
            {
                IntPtr file = Marshal.StringToCoTaskMemUni(FileName);
                intptr = procDelegate(file, percent);
                if (intptr == IntPtr.Zero)
                {
                    document.RaiseGenericError("vdDocument.Open", "Generic IO Error");
                }
            }
            catch(Exception ex) 
            {
                document.RaiseGenericError("vdDocument.Open", ex.Message);
                return null;
            }

            MemoryStream retStream = null;
            if (intptr != IntPtr.Zero)
            {
                retStream=MiviTro.WinMessages.Kernel32.HandleToStream(intptr);
                MiviTro.WinMessages.Kernel32.GlobalFree(intptr);
            }

            return retStream;
        }

        /// <summary>
        /// Saves doc through the native module. The document is serialized to vdf in memory, the
        /// bytes are copied into a global memory block, and the export writes the file in
        /// doc.Version; failures raise errors on doc and return false.
        /// </summary>
        static public bool OpenVdf_SaveFromStream(string FileName,vdDocument doc, Delegate Percent)
        {
            VdfOpenModule = GetVdfOpenModule();
            if (VdfOpenModule == IntPtr.Zero)
            {
                doc.RaiseGenericError("vdDocument.Save", "Missing Libraries");
                return false;
            }

            IntPtr procaddr=MiviTro.WinMessages.Kernel32.GetProcAddress(VdfOpenModule, "SaveFromStreamVersion");
            if (procaddr == IntPtr.Zero)
                return false;

            SaveFromStreamVersion procDelegate = (SaveFromStreamVersion)Marshal.GetDelegateForFunctionPointer(procaddr, typeof(SaveFromStreamVersion));
            if (procDelegate == null) 
                return false;

            MemoryStream stream = new MemoryStream();
            vdfWriter writer = new vdfWriter(stream);
            StreamWriter.Write(writer, doc, false);

            byte[] bt = stream.GetBuffer();

            // The block is locked only for the copy and is freed after the native call returns,
            // whether that call succeeded, failed or threw.
            IntPtr pArray=Marshal.AllocHGlobal(bt.Length);
            IntPtr ptr=MiviTro.WinMessages.Kernel32.GlobalLock(pArray);
            Marshal.Copy(bt, 0, ptr, bt.Length);
            MiviTro.WinMessages.Kernel32.GlobalUnlock(pArray);

            stream.Close();

            IntPtr percent = Marshal.GetFunctionPointerForDelegate(Percent);
            bool res=false;
            try
            {
                IntPtr file = Marshal.StringToCoTaskMemUni(FileName);
                res = procDelegate(file, pArray, percent, doc.Version);
                if (!res)
                {
                    doc.RaiseGenericError("vdDocument.Save", "Generic IO Error");
                }
            }
            catch(Exception ex)
            {
                doc.RaiseGenericError("vdDocument.Save", ex.Message);
            }
			MiviTro.WinMessages.Kernel32.GlobalFree(pArray);
   
            return res;
        }
        #endregion
    }
}
