using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Text;

namespace CDogControl {
    internal static class devinfo {
        /// <summary>
        /// Progress listener called as (step, value) for each stage of the lookup.
        /// </summary>
        internal delegate void WTFEventHandler(string com, string val);
        static WTFEventHandler f;
        internal static event WTFEventHandler WTFEvent {
            // Add and remove are synchronized on the type, so subscribers can attach from other
            // threads.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { f += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { f -= value; }
        }
        internal static bool CheckSerial(string serial) {
            // MAC strings starting with "5056" are rejected by GetUnique2, which then tries the
            // next adapter.
            return serial.StartsWith("5056");
        }
        /// <summary>
        /// Normalizes to exactly ten characters. '-' becomes 'V' and ' ' becomes 'D', then other
        /// outer whitespace is trimmed.
        /// </summary>
        internal static string fxse(string se) {
            string ret = se;
            int SLength = 10;
            ret = ret.Replace('-', 'V').Replace(' ', 'D').Trim();
            // Short input is padded by repeating its own characters from the start. For example,
            // "AB-C" becomes "ABVC", which becomes "ABVCABVCAB". An empty string would throw on
            // ret[0], so callers substitute NoHD first.
            if (ret.Length < SLength) {
                int ll = ret.Length;
                for (int i = 0; i < SLength - ll; i++) {
                    ret += ret[i];
                }
                return ret;
            } else
                return ret.Substring(ret.Length - SLength, SLength);
        }
        /// <summary>
        /// Disk-based fingerprint. The HDInfo query runs first, then devinfonew.GetSerial, then the
        /// NoHD placeholder.
        /// </summary>
        internal static string GetUnique() {
            string HD = "";
            int findC = 0;
            // start with c, last disk = virtual
            string[] drives = Environment.GetLogicalDrives();
            // The last logical drive is skipped, and the query runs only while no serial has been
            // found.
            for (int i = 0; i < drives.Length - 1; i++) {
                string drive = drives[i];
                if (drive[0] >= 'C' && HD == "") {
                    HDInfo.GetHDDataAPI(findC, ref HD);
                }
            }
            WTF("1HD", HD);
            if (HD == "") {
                HD = devinfonew.GetSerial();
            }
            WTF("2HD", HD);
            // Ensures fxse never receives an empty string.
            if (HD == "") HD = devinfonew.NoHD;
            WTF("FinalHD", HD);
            return fxse(HD);
        }
        /// <summary>
        /// Network-based fingerprint taken from the first Ethernet adapter whose hardware address
        /// gives a usable string.
        /// </summary>
        internal static string GetUnique2() {
            string retval = "";

            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            if (nics != null && nics.Length > 0) {
                foreach (NetworkInterface adapter in nics) {
                    if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet) {
                        byte[] address = adapter.GetPhysicalAddress().GetAddressBytes();
                        if (address.Length > 0) {
                            for (int i = 0; i < address.Length; i++) {
                                // Leading zero bytes are skipped, but zeros after the first
                                // nonzero byte are kept. For example, 00-1A-2B-3C-4D-5E gives
                                // "1A2B3C4D5E".
                                if (retval != "" || address[i] != 0) {
                                    retval += address[i].ToString("X2");
                                }
                            }
                            // The string is cleared so this adapter does not count and the loop
                            // moves on.
                            if (CheckSerial(retval)) {
                                retval = "";
                            }
                            if (retval != "") break;
                        }
                    }
                }
            }
            // No suitable adapter was found, or every address was rejected.
            if (retval == "") retval = devinfonew.NoHD;
            WTF("FinalHD", retval);
            return fxse(retval);
        }
        /// <summary>
        /// Same chain as GetUnique but with the SCSI-miniport query tried before the PhysicalDrive
        /// query.
        /// </summary>
        private static string GetUnique3() {
            string HD = "";
            //metod 2
            HD = devinfonew.ReadIdeDriveAsScsiDriveInNT(false, false);
            WTF("0HD", HD);
            // metod3
            if (HD == "") {
                HD = devinfonew.ReadPhysicalDriveInNTWithAdminRights(false);
            }
            WTF("1HD", HD);
            if (HD == "") HD = devinfonew.NoHD;
            WTF("FinalHD", HD);
            return fxse(HD);
        }
        internal static void WTF(string com, string val) {
            // With no listener attached, progress reports are dropped.
            if (f != null) {
                f(com, val);
            }
        }
        [System.Security.SuppressUnmanagedCodeSecurity]
        internal static class HDInfo {
            // File IO requirements.   http://msdn.microsoft.com/library/default.asp?url=/library/en-us/fileio/base/createfile.asp
            private const int CREATE_NEW = 1;
            private const int DFP_RECEIVE_DRIVE_DATA = 0x0007c088;
            private const int FILE_SHARE_READ = 0x00000001; // Open for Reading
            private const int FILE_SHARE_WRITE = 2;
            /// <summary>
            /// Typed uint so it can be OR-ed with GENERIC_WRITE without a sign change.
            /// </summary>
            private const uint GENERIC_READ = ((uint)(0x80000000L));
            private const int GENERIC_WRITE = 0x40000000;
            private const int INVALID_HANDLE_VALUE = -1;
            private const int MAX_IDE_DRIVES = 16;
            private const int OPEN_EXISTING = 3;
            private const int VER_PLATFORM_WIN32_NT = 2;

            [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
            private static extern int CloseHandle(                          // handle to object
              int hObject
              );
            [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
            private static extern int CreateFile(
              String lpFileName,// pointer to name of the file
              UInt32 dwDesiredAccess,// access (read-write) mode
              int dwShareMode,// share mode
              int lpSecurityAttributes,// pointer to security attributes
              int dwCreationDisposition,// how to create
              int dwFlagsAndAttributes,// file attributes
              int hTemplateFile// handle to file with attributes to 
            // copy
            );

            [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
            private static extern int DeviceIoControl(
              int hDevice,        // handle to device
              int dwIoControlCode,    // control code of operation to perform
              [In, Out] SENDCMDINPARAMS lpInBuffer,        // pointer to buffer to supply input data
              int nInBufferSize,  // size of input buffer
              [In, Out] SENDCMDOUTPARAMS lpOutBuffer,       // pointer to buffer to receive output data
              int nOutBufferSize,// size of output buffer
              ref int lpBytesReturned, // pointer to variable to receive output byte count
              int lpOverlapped// pointer to overlapped structure for asynchronous operation
            );

            /// <summary>
            /// Size 8 pins the register block to one byte per IDE register.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            private class IDEREGS {
                public byte bFeaturesReg;// Used for specifying SMART "commands".
                public byte bSectorCountReg;// IDE sector count register
                public byte bSectorNumberReg;// IDE sector number register
                public byte bCylLowReg;  // IDE low order cylinder value
                public byte bCylHighReg; // IDE high order cylinder value
                public byte bDriveHeadReg; // IDE drive/head register
                public byte bCommandReg; // Actual IDE command.
                public byte bReserved;   // reserved for future use.  Must be zero.
            }

            // The following struct isn't part of the Windows API SDK It is required for
            // passing information to the DeviceIoControl() API
            [StructLayout(LayoutKind.Sequential, Size = 32)]
            private class SENDCMDINPARAMS {
                public int cBufferSize;                  //  Buffer size in bytes
                public IDEREGS irDriveRegs;              //  Structure with drive register values.
                public byte bDriveNumber;                //  Physical drive number to send command to (0,1,2,3).
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
                public byte[] bReserved;                 //  Reserved for future expansion.
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
                public int[] dwReserved;                 //  For future use.

                /// <summary>
                /// The arrays must exist before marshaling so the ByValArray fields have data to
                /// copy.
                /// </summary>
                public SENDCMDINPARAMS() {
                    irDriveRegs = new IDEREGS();
                    bReserved = new byte[3];
                    dwReserved = new int[4];
                }
            }

            [StructLayout(LayoutKind.Sequential, Size = 12)]
            private class DRIVERSTATUS {
                public byte bDriveError; //  Error code from driver, or 0 if no error.
                public byte bIDEStatus;  //  Contents of IDE Error register.  Only valid when bDriveError is SMART_IDE_ERROR.
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
                public byte[] bReserved; //  Reserved for future expansion.

                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
                public int[] dwReserved; //  Reserved for future expansion.

                public DRIVERSTATUS() {
                    bReserved = new byte[2];
                    dwReserved = new int[2];
                }
            }

            [StructLayout(LayoutKind.Sequential)]
            private class IDSECTOR {
                public short wGenConfig;
                public short wNumCyls;
                public short wReserved;
                public short wNumHeads;
                public short wBytesPerTrack;
                public short wBytesPerSector;
                public short wSectorsPerTrack;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
                public short[] wVendorUnique;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
                public byte[] sSerialNumber;
                public short wBufferclass;
                public short wBufferSize;
                public short wECCSize;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
                public byte[] sFirmwareRev;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
                public byte[] sModelNumber;
                public short wMoreVendorUnique;
                public short wDoubleWordIO;
                public short wCapabilities;
                public short wReserved1;
                public short wPIOTiming;
                public short wDMATiming;
                public short wBS;
                public short wNumCurrentCyls;
                public short wNumCurrentHeads;
                public short wNumCurrentSectorsPerTrack;
                public int ulCurrentSectorCapacity;
                public short wMultSectorCapacity;
                public short wMultSectorStuff;
                public int ulTotalAddressableSectors;
                public short wSingleWordDMA;
                public short wMultiWordDMA;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 382)]
                public byte[] bReserved;

                /// <summary>
                /// Allocated at their SizeConst lengths so the reply can be marshaled into them.
                /// </summary>
                public IDSECTOR() {
                    wVendorUnique = new short[3];
                    sSerialNumber = new byte[20];
                    sFirmwareRev = new byte[8];
                    sModelNumber = new byte[40];
                    bReserved = new byte[382];
                }
            }

            // Structure to send a comand to the ATA/ATAPI driver.
            [StructLayout(LayoutKind.Sequential)]
            private class SENDCMDOUTPARAMS {
                // Buffer size in bytes
                public int cBufferSize;
                //  Driver status structure.
                public DRIVERSTATUS DStatus;
                //  Buffer of arbitrary length in which to store the data read from the drive.
                public IDSECTOR ids;

                public SENDCMDOUTPARAMS() {
                    DStatus = new DRIVERSTATUS();
                    ids = new IDSECTOR();
                }
            }


            // Implementation..

            internal static bool GetHDDataAPI(int lDriveNumber, ref string sSerial) {
                // Try to get a handle to PhysicalDrive IOCTL, report failure and exit if can't
                int hIdeDriveIOCTL;

                int lpcbBytesReturned = 0;
                SENDCMDINPARAMS cmdin = new SENDCMDINPARAMS();
                SENDCMDOUTPARAMS cmdout = new SENDCMDOUTPARAMS();
                //your hard drive is connected to IDE0 MASTER, if you have two drives then third drive
                //is on the first SLAVE drive .SO the first drive is always the Master no. 0, second drive
                //(first slave ) is 1
                bool bErrFlag = false;

                // NT-family systems open the physical drive directly. Other platforms go through
                // the Smartvsd device.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT) {
                    // Windows NT, Windows 2000, Windows XP
                    hIdeDriveIOCTL = CreateFile(@"\\.\PhysicalDrive" + lDriveNumber.ToString(),
                          unchecked(((uint)GENERIC_READ | (uint)GENERIC_WRITE)),
                              FILE_SHARE_READ | FILE_SHARE_WRITE, 0, OPEN_EXISTING, 0, 0);
                } else {
                    // Version Windows 95/98/Me
                    hIdeDriveIOCTL = CreateFile(@"\\.\Smartvsd", 0,
                              0, 0, CREATE_NEW, 0, 0);
                }
                if (hIdeDriveIOCTL != INVALID_HANDLE_VALUE) {
                    // The declared buffer size is the full marshaled output size, not the 512-byte
                    // sector size.
                    cmdin.bDriveNumber = (byte)lDriveNumber; cmdin.cBufferSize = Marshal.SizeOf(cmdout);
                    // Bit 4 selects the slave. Drive 0 gives 0xA0 and drive 1 gives 0xB0.
                    cmdin.irDriveRegs.bDriveHeadReg = (byte)(0xA0 | (((int)lDriveNumber) << 4));
                    cmdin.irDriveRegs.bCommandReg = 0xEC;  //  IDE_ATA_IDENTIFY    - Returns ID sector for ATA.
                    cmdin.irDriveRegs.bSectorCountReg = 1; cmdin.irDriveRegs.bSectorNumberReg = 1;

                    if (DeviceIoControl(hIdeDriveIOCTL, DFP_RECEIVE_DRIVE_DATA, cmdin,
                        Marshal.SizeOf(cmdin),    // size of input buffer
                        cmdout, Marshal.SizeOf(cmdout), // size of output
                        ref lpcbBytesReturned, 0) != 0) {
                        sSerial = SwapChars(cmdout.ids.sSerialNumber); bErrFlag = true;
                    }
                    CloseHandle(hIdeDriveIOCTL);
                }
                return bErrFlag;
            }
            /******************************* ReadPhysicalDriveInNTWithAdminRights() ****************
             * Description:
             *   Returns serial number of the drive attached to the first IDE controller.
             * Remarks:
             *   Windows NT, 2000, XP must have Admin privileges to get the serial of hard drives.
             ***************************************************************************************/
            internal static string ReadPhysicalDriveInNTWithAdminRights(bool testall) {
                string serial = "";
                // Try to get a handle to PhysicalDrive IOCTL, report failure
                // and exit if can't.
                for (int drive = 0; drive < MAX_IDE_DRIVES; drive++) {
                    devinfo.WTF("drive", drive.ToString());
                    string sse = "";
                    // Success with an empty serial is treated as "not found", and the next drive
                    // is tried.
                    if (GetHDDataAPI(drive, ref sse) && sse != "") {
                        //  Valid serial number obtained, so fill something into serial.
                        if (serial == "") {
                            serial = sse;
                        }
                        if (testall == false) return serial;
                    }
                }
                return serial;
            }

            /******************************** SwapChars() ******************************************
             * Description:
             *   Swaps chars in  array such that for index = 1 it goes: 1,0,3,2,5,4,7,6,8....
             */
            private static string SwapChars(byte[] sChars) {
                devinfo.WTF("--SwapChars 1", System.Text.Encoding.ASCII.GetString(sChars));
                int i;
                for (i = 0; i < sChars.Length - 2; i = i + 2) {
                    Array.Reverse(sChars, i, 2);
                }

                string sTemp = System.Text.Encoding.ASCII.GetString(sChars);
                devinfo.WTF("--SwapChars 2", sTemp);
                int trimPos = sTemp.IndexOf('\0');
                if (trimPos >= 0) {
                    sTemp = sTemp.Substring(0, trimPos);
                }
                devinfo.WTF("--SwapChars 3", sTemp);
                return sTemp;
            }
        }

    }
} // namespace CDogControl
