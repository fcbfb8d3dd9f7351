using System;
using System.Runtime.InteropServices;
using System.Security;
namespace MiviTro.WinMessages
{
	/// <summary>
	/// Summary description for Kernel32.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public class Kernel32
	{
		private const string KERNEL32DLL = "kernel32.dll";

		/// <summary>
		/// CharSet.Ansi is set because GetProcAddress takes only an ANSI procedure name.
		/// </summary>
		[DllImport(KERNEL32DLL,CharSet=CharSet.Ansi)] extern static public IntPtr GetProcAddress(
			IntPtr hModule,string lpProcName);

		[DllImport(KERNEL32DLL,CharSet=CharSet.Auto,SetLastError=true)] public static extern IntPtr LoadLibrary(
			string libFilename);

		[DllImport(KERNEL32DLL,CharSet=CharSet.Auto,SetLastError=true)] public extern static IntPtr FreeLibrary(
			IntPtr hModule);

		[DllImport("kernel32.dll",CharSet=CharSet.Auto,SetLastError=true)] public extern static IntPtr GlobalAlloc(
			int flags,int size);

		[DllImport("kernel32.dll",CharSet=CharSet.Auto)] public extern static int GlobalSize(
			IntPtr handle);

		[DllImport("kernel32.dll",CharSet=CharSet.Auto,SetLastError=true)] public extern static bool GlobalUnlock(
			IntPtr handle);

		[DllImport("kernel32.dll",CharSet=CharSet.Auto,SetLastError=true)] public extern static IntPtr GlobalLock(
			IntPtr handle);

		[DllImport("kernel32.dll",CharSet=CharSet.Auto,SetLastError=true)] public extern static IntPtr GlobalFree(
			IntPtr handle);

        /// <summary>
        /// Evaluated once when the type is first used; the Mono.Runtime type exists only on Mono.
        /// </summary>
        static bool mMonoType = (Type.GetType("Mono.Runtime") != null);
        public static bool IsMonoVM
        {
            get { return mMonoType; }
        }
        /// <summary>
        /// Returns null for a zero handle and throws if the handle cannot be locked. The array
        /// length comes from GlobalSize, which can be larger than the size that was asked for at
        /// allocation.
        /// </summary>
        public static byte[] HandleToBytes(IntPtr handle)
        {
            byte[] abResult = null;
            if (handle == IntPtr.Zero)
            {
                return null;
            }
            // The memory is copied out while locked and then unlocked in finally; the handle is
            // never freed here, so the caller keeps ownership.
            IntPtr nativePointer = Kernel32.GlobalLock(handle);
            //if memory failed to be locked
            //just quit
            if (nativePointer == IntPtr.Zero)
            {
                throw new Exception("Wrong Native memory Handle");
            }
            try
            {
                //get the size of the memory
                //and create a managed array to copy the data to
                int numBytes = Kernel32.GlobalSize(handle);
                abResult = new byte[numBytes];
                //copy it up to the new array
                Marshal.Copy(nativePointer, abResult, 0, numBytes);
            }
            finally
            {
                //release the lock
                Kernel32.GlobalUnlock(handle);
            }
            return abResult;
        }
        /// <summary>
        /// Unlike HandleToBytes, a zero handle is not checked first and simply fails to lock, so it
        /// throws.
        /// </summary>
        public static System.IO.MemoryStream HandleToStream(IntPtr handle)
        {
            System.IO.MemoryStream ms = null;
            IntPtr nativePointer = Kernel32.GlobalLock(handle);
            //if memory failed to be locked
            //just quit
            if (nativePointer == IntPtr.Zero)
            {
                throw new Exception("Wrong Native memory Handle");
            }
            try
            {
                //get the size of the memory
                //and create a managed array to copy the data to
                int numBytes = Kernel32.GlobalSize(handle);
                byte[] temp = new byte[numBytes];
                //copy it up to the new array
                Marshal.Copy(nativePointer, temp, 0, numBytes);

                // With start at 0 the stream covers the whole copied block. The stream wraps the
                // array without copying it again and cannot be resized.
                int start = 0;

                ms = new System.IO.MemoryStream(temp, start, temp.Length - start);
            }
            finally
            {
                //release the lock
                Kernel32.GlobalUnlock(handle);
            }
            return ms;
        }
	}//class
}//ns
