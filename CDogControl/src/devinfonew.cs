using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CDogControl
    {
    /// <summary>
    /// Skips the runtime's stack walk for unmanaged-code permission on each P/Invoke call declared
    /// in this class.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static class devinfonew {

        /// <summary>
        /// Ten-character placeholder used when no serial is found. Because it is exactly ten
        /// characters, fxse returns it unchanged.
        /// </summary>
        internal static string NoHD = new string(new char[] { 'H', 'D', 'n', 'o', 't', 'F', 'o', 'u', 'n', 'd' });

        /// <summary>
        /// Capability bits, IOCTL codes and CreateFile flags passed to the Win32 calls below. They
        /// must keep the exact values the drivers expect.
        /// </summary>
        private const int
        CAP_IDE_ATAPI_ID = 0x00000002,  // ATAPI ID Command supported
        CAP_IDE_EXECUTE_SMART_FUNCTION = 0x00000004,  // SMART commmands supported
        CAP_IDE_ID_FUNCTION = 0x00000001,  // ATA ID command supported
        CREATE_NEW = 1,
        DFP_GET_VERSION = 0x00074080,
        DFP_RECEIVE_DRIVE_DATA = 0x0007c088,
        DFP_SEND_DRIVE_COMMAND = 0x0007c084,
        FILE_DEVICE_SCSI = 0x0000001b,
        FILE_SHARE_READ = 0x00000001, // Open for Reading
        FILE_SHARE_WRITE = 2,
        GENERIC_READ = (unchecked((int)0x80000000)), // Generic Read
        GENERIC_WRITE = 0x40000000,
        IDE_ATA_IDENTIFY = 0xEC,  // Returns ID sector for ATA.
        IDE_ATAPI_IDENTIFY = 0xA1,  // Returns ID sector for ATAPI.
        IDENTIFY_BUFFER_SIZE = 512,
        INVALID_HANDLE_VALUE = -1,
        IOCTL_SCSI_MINIPORT = 0x0004D008,  // See NTDDSCSI.H for definition
        IOCTL_SCSI_MINIPORT_IDENTIFY = 0x001B0501,
        MAX_IDE_DRIVES = 16,
        OPEN_EXISTING = 3,
        VER_PLATFORM_WIN32_NT = 2;

        #region Win32 API definitions
        [DllImport("kernel32.dll")]
        private static extern int CloseHandle(int hObject); // handle to object

        [DllImport("kernel32.dll")]
        private static extern int CreateFile(
         string lpFileName,          // pointer to name of the file
         uint dwDesiredAccess,       // access (read-write) mode
         int dwShareMode,            // share mode
         int lpSecurityAttributes,   // pointer to security attributes
         int dwCreationDisposition,  // how to create
         int dwFlagsAndAttributes,   // file attributes
         int hTemplateFile           // handle to file with attributes to copy
        );

        /// <summary>
        /// Overload for DFP_GET_VERSION. Callers pass null as the input buffer with size 0.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int DeviceIoControl(
         int hDevice,                      // handle to device
         int dwIoControlCode,              // control code of operation to perform
        [In, Out] SENDCMDINPARAMS lpInBuffer,  // pointer to buffer to supply input data
         int nInBufferSize,                // size of input buffer
        [In, Out] GETVERSIONOUTPARAMS lpOutBuffer, // pointer to buffer to receive output data
         int nOutBufferSize,               // size of output buffer
         ref int lpBytesReturned,          // pointer to variable to receive output byte count
         int lpOverlapped                  // pointer to overlapped structure for asynchronous operation
      );

        /// <summary>
        /// Overload for DFP_RECEIVE_DRIVE_DATA, which sends an IDENTIFY command and receives the ID
        /// sector.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int DeviceIoControl(
         int hDevice,                      // handle to device
         int dwIoControlCode,              // control code of operation to perform
        [In, Out] SENDCMDINPARAMS lpInBuffer,  // pointer to buffer to supply input data
         int nInBufferSize,                // size of input buffer
        [In, Out] SENDCMDOUTPARAMS lpOutBuffer,// pointer to buffer to receive output data
         int nOutBufferSize,               // size of output buffer
         ref int lpBytesReturned,          // pointer to variable to receive output byte count
         int lpOverlapped                  // pointer to overlapped structure for asynchronous operation
      );

        /// <summary>
        /// Overload for IOCTL_SCSI_MINIPORT. Here the command and the reply are each wrapped behind
        /// an SRB_IO_CONTROL header.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int DeviceIoControl(
         int hDevice,                         // handle to device
         int dwIoControlCode,                 // control code of operation to perform
        [In, Out] SENDCMDINPARAMS_SRB_IO_CONTROL lpInBuffer,  // pointer to buffer to supply input data
         int nInBufferSize,                   // size of input buffer
        [In, Out] SENDCMDOUTPARAMS_SRB_IO_CONTROL lpOutBuffer,// pointer to buffer to receive output data
         int nOutBufferSize,                  // size of output buffer
         ref int lpBytesReturned,             // pointer to variable to receive output byte count
         int lpOverlapped                     // pointer to overlapped structure for asynchronous operation
      );
        #endregion

        [StructLayout(LayoutKind.Sequential)]
        private class DRIVERSTATUS {
            public byte bDriverError;      //  Error code from driver, or 0 if no error.
            public byte bIDEStatus;        //  Contents of IDE Error register.  Only valid when bDriverError is SMART_IDE_ERROR.
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] bReserved;         //  Reserved for future expansion.

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public int[] dwReserved;         //  Reserved for future expansion.
        }

        /// <summary>
        /// Size is fixed at 24 bytes so the output buffer size passed to DFP_GET_VERSION does not
        /// depend on marshaler padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        private class GETVERSIONOUTPARAMS {
            public byte bVersion;                //  Binary driver version.
            public byte bRevision;               //  Binary driver revision.
            public byte bReserved;               //  Not used.
            public byte bIDEDeviceMap;           //  Bit map of IDE devices.
            public int fCapabilities;            //  Bit mask of driver capabilities.

            // Reserved for future use.
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public int[] dwReserved;
        }

        [StructLayout(LayoutKind.Sequential)]
        private class IDEREGS {
            public byte bFeaturesReg;       // Used for specifying SMART "commands".
            public byte bSectorCountReg;    // IDE sector count register
            public byte bSectorNumberReg;   // IDE sector number register
            public byte bCylLowReg;         // IDE low order cylinder value
            public byte bCylHighReg;        // IDE high order cylinder value
            public byte bDriveHeadReg;      // IDE drive/head register
            public byte bCommandReg;        // Actual IDE command.
            public byte bReserved;          // reserved for future use.  Must be zero.
        }

        /// <summary>
        /// Layout of the 512-byte IDENTIFY reply. Fields are in reply order, and the byte strings
        /// hold two characters per 16-bit word with the bytes swapped.
        /// </summary>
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
            public short[] wVendorUnique = new short[3];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public byte[] sSerialNumber = new byte[20];
            public short wBufferclass;
            public short wBufferSize;
            public short wECCSize;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] sFirmwareRev = new byte[8];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
            public byte[] sModelNumber = new byte[40];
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
            public byte[] bReserved = new byte[382];
        }

        // The following struct isn't part of the Windows API SDK, but is required for
        // passing information to the DeviceIoControl function call.
        [StructLayout(LayoutKind.Sequential, Size = 32)]
        private class SENDCMDINPARAMS {
            // Buffer size in bytes
            public int cBufferSize;
            //  Structure with drive register values.
            public IDEREGS irDriveRegs = new IDEREGS();
            //  Physical drive number to send command to (0,1,2,3).
            public byte bDriveNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] bReserved =new byte[3];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] dwReserved = new int[4];
        }
        
        // Structure for SCSI Passthrough.
        [StructLayout(LayoutKind.Sequential)]
        private class SENDCMDINPARAMS_SRB_IO_CONTROL {
            /// <summary>
            /// The header must come first. The miniport reads SRB_IO_CONTROL and then the IDE
            /// command that follows it.
            /// </summary>
            public SRB_IO_CONTROL srb = new SRB_IO_CONTROL();
            public SENDCMDINPARAMS sin = new SENDCMDINPARAMS();
        }
        // Structure to send a command to the ATA/ATAPI driver.
        [StructLayout(LayoutKind.Sequential)]
        private class SENDCMDOUTPARAMS {
            // Buffer size in bytes
            public int cBufferSize;

            //  Driver status structure.
            public DRIVERSTATUS DStatus = new DRIVERSTATUS();

            //  Buffer of arbitrary length in which to store the data read from the drive.
            public IDSECTOR ids = new IDSECTOR();
        }

        [StructLayout(LayoutKind.Sequential)]
        private class SENDCMDOUTPARAMS_SRB_IO_CONTROL {
            /// <summary>
            /// Mirrors the input wrapper. The reply's ID sector is found at sout.ids after the
            /// header.
            /// </summary>
            public SRB_IO_CONTROL srb= new SRB_IO_CONTROL();
            public SENDCMDOUTPARAMS sout = new SENDCMDOUTPARAMS();
        }

        [StructLayout(LayoutKind.Sequential)]
        private class SRB_IO_CONTROL {
            public uint HeaderLength;
            /// <summary>
            /// Must hold exactly 8 bytes to match SizeConst when marshaled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Signature;
            public uint Timeout;
            public uint ControlCode;
            public uint ReturnCode;
            public uint Length;
        }
        /// <summary>
        /// Fills pSCIP for an IDENTIFY on drive bDriveNum and sends it. The return value is nonzero
        /// on success, as reported by DeviceIoControl.
        /// </summary>
        private static int DoIDENTIFY(int hPhysicalDriveIOCTL, ref SENDCMDINPARAMS pSCIP, ref SENDCMDOUTPARAMS pSCOP, byte bIDCmd, byte bDriveNum, ref int lpcbBytesReturned) {
            // Set up data structures for IDENTIFY command.

            pSCIP.cBufferSize = IDENTIFY_BUFFER_SIZE;
            pSCIP.irDriveRegs.bFeaturesReg = 0;
            // One sector is requested, which is the single ID sector.
            pSCIP.irDriveRegs.bSectorCountReg = 1;
            pSCIP.irDriveRegs.bCylLowReg = 0;
            pSCIP.irDriveRegs.bCylHighReg = 0;
            // 0xA0 sets the fixed bits, and bit 4 selects master or slave. The & 1 keeps only that
            // bit: drive 0 gives 0xA0, drive 1 gives 0xB0, and drive 2 gives 0xA0 again.
            pSCIP.irDriveRegs.bDriveHeadReg = (byte)(0xA0 | ((bDriveNum & 1) << 4));
            pSCIP.irDriveRegs.bCommandReg = bIDCmd;
            pSCIP.bDriveNumber = bDriveNum;
            pSCIP.cBufferSize = IDENTIFY_BUFFER_SIZE;

            return DeviceIoControl(hPhysicalDriveIOCTL, DFP_RECEIVE_DRIVE_DATA, pSCIP, Marshal.SizeOf(typeof(SENDCMDINPARAMS)),
                          pSCOP, Marshal.SizeOf(typeof(SENDCMDOUTPARAMS)), ref lpcbBytesReturned, 0);
        }
        /// <summary>
        /// Tries PhysicalDrive handles first and falls back to the SCSI-miniport query only when
        /// that returns an empty string. Both stop at the first serial found.
        /// </summary>
        internal static string GetSerial() {
            devinfo.WTF("GetSerial 2", "start");
            string HD = "";
            HD = ReadPhysicalDriveInNTWithAdminRights(false);
            if (String.Compare(HD, "") != 0) {
                devinfo.WTF("GetSerial 2 ret", HD);
                return HD;
            }
            HD = ReadIdeDriveAsScsiDriveInNT(false,false);
            devinfo.WTF("GetSerial 2 ret", HD);
            return HD;
        }
        /******************************* ReadIdeDriveAsScsiDriveInNT() *************************
        * Description:
        *   Returns serial number of the drive attached to the first or secon Scsi host.
        *   NOTE: This method will only work for IDE Hard Drives, with no attached
        *         SCSI drives or drives attached to additional IDE host adapters.
        ***************************************************************************************
        bool testOneControler - по 1 контроллеру, иначе по всем 16
        bool testall - перебираем все диски, иначе выход при первом найденном серийнике
        */
        internal static string ReadIdeDriveAsScsiDriveInNT(bool testOneControler, bool testall) {
            devinfo.WTF("Scsi", "");
            // Controllers 0 to 15 are probed unless testOneControler limits the scan to Scsi0.
            int controller = 0;
            int endController = MAX_IDE_DRIVES;
            if (testOneControler) {
                endController = 1;
                //  We only need to check for one Adapter, ourselves, since according 
                //  the Windows NT SCSI-HOWTO we are only going to call this function 
                //  if no SCSI adapters are found.
            }

            string serial = "";
            // Chceck each controller, open a handle, and then check for hard drives attached.
            for (controller = 0; controller < endController; controller++) {
                devinfo.WTF("controller", controller.ToString());
                int hScsiDriveIOCTL = 0;
                // A missing controller gives INVALID_HANDLE_VALUE and is skipped without error.
                hScsiDriveIOCTL = CreateFile(@"\\.\Scsi" + controller + ":",
                                     unchecked(((uint)GENERIC_READ | (uint)GENERIC_WRITE)),
                                     FILE_SHARE_READ | FILE_SHARE_WRITE,
                                     0, OPEN_EXISTING, 0, 0);

                if (hScsiDriveIOCTL != INVALID_HANDLE_VALUE) {
                    //  There is a Scsi[?]: host at this location, so try to get 
                    //  IDENTITY info for either a master or slave drive.
                    //  iDriveNum     = 0 : Master drive
                    //                = 1 : Slave drive.
                    int drive = 0;
                    // Only two slots, master and slave, are tried per controller.
                    for (drive = 0; drive < 2; drive++) {
                        devinfo.WTF("drive", drive.ToString());
                        // Fresh buffers for each drive, so an earlier reply cannot leak into the
                        // next check.
                        SENDCMDINPARAMS_SRB_IO_CONTROL p = new SENDCMDINPARAMS_SRB_IO_CONTROL();
                        SENDCMDOUTPARAMS_SRB_IO_CONTROL uOutCmd = new SENDCMDOUTPARAMS_SRB_IO_CONTROL();
                        int dummy = 0;
                        // HeaderLength and Length come from the marshaled sizes, so they follow
                        // any change to those classes.
                        p.srb.HeaderLength = (uint)Marshal.SizeOf(typeof(SRB_IO_CONTROL));
                        p.srb.Timeout = 10000;
                        p.srb.Length = (uint)Marshal.SizeOf(typeof(SENDCMDOUTPARAMS));
                        p.srb.ControlCode = IOCTL_SCSI_MINIPORT_IDENTIFY;
                        // Fixed signature expected by the miniport for this control code. It must
                        // be 8 bytes.
                        p.srb.Signature = new byte[] { 83, 67, 83, 73, 68, 73, 83, 75 };
                        p.sin.irDriveRegs.bCommandReg = IDE_ATA_IDENTIFY;
                        // The drive number alone selects master or slave here. bDriveHeadReg is
                        // left at zero.
                        p.sin.bDriveNumber = (byte)drive;

                        if (0 != DeviceIoControl(hScsiDriveIOCTL, IOCTL_SCSI_MINIPORT, p,
                          Marshal.SizeOf(typeof(SENDCMDINPARAMS_SRB_IO_CONTROL)),
                          uOutCmd, Marshal.SizeOf(typeof(SENDCMDOUTPARAMS_SRB_IO_CONTROL)),
                          ref dummy, 0)) {
                            // A zero first model byte means no device is attached at this slot.
                            if (uOutCmd.sout.ids.sModelNumber[0] != 0) {
                                string driveSerial = SwapChars(uOutCmd.sout.ids.sSerialNumber);
                                if (String.Compare(driveSerial, "") != 0) {
                                    //  Valid serial number obtained, so fill something into serial.
                                    if (serial == "") {
                                        serial = driveSerial;
                                    }
                                    if (testall == false) {
                                        // break instead of return, so the handle below is still
                                        // closed before returning.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    CloseHandle(hScsiDriveIOCTL);
                }
                // Stops after the first controller that produced a serial, unless testall is set.
                if (testall == false && String.Compare(serial, "") != 0) {
                    return serial;
                }
            }
            // Empty string when no controller or drive produced a serial.
            return serial;
        }

        /******************************* ReadPhysicalDriveInNTWithAdminRights() ****************
        * Description:
        *   Returns serial number of the drive attached to the first IDE controller.
        * Remarks:
        *   Windows NT, 2000, XP must have Admin privileges to get the serial of hard drives.
        ***************************************************************************************/
        internal static string ReadPhysicalDriveInNTWithAdminRights(bool testall) {
            // Opens \\.\PhysicalDrive0 to 15 in order. Opening with read/write access needs
            // administrator rights, and drives that fail to open are skipped.
            devinfo.WTF("IDE", "");
            string serial = "";

            // Try to get a handle to PhysicalDrive IOCTL, report failure
            // and exit if can't.
            int drive = 0;
            for (drive = 0; drive < MAX_IDE_DRIVES; drive++) {
                devinfo.WTF("drive", drive.ToString());
                int hPhysicalDriveIOCTL = 0;
                hPhysicalDriveIOCTL = CreateFile(@"\\.\PhysicalDrive" + drive,
                                    unchecked(((uint)GENERIC_READ | (uint)GENERIC_WRITE)),
                                    FILE_SHARE_READ | FILE_SHARE_WRITE,
                                    0, OPEN_EXISTING, 0, 0);
                if (hPhysicalDriveIOCTL != INVALID_HANDLE_VALUE) {
                    // Get the version, etc of PhysicalDrive IOCTL
                    GETVERSIONOUTPARAMS vers = new GETVERSIONOUTPARAMS();
                    int bytesReturned = 0;
                    if (0 == DeviceIoControl(hPhysicalDriveIOCTL, DFP_GET_VERSION,
                         null,
                         0,
                         vers, Marshal.SizeOf(typeof(GETVERSIONOUTPARAMS)),
                         ref bytesReturned, 0)) {
                        // If the ioctl fails, it's probably because the IDE driver for Win9x/ME has
                        // not been loaded. With NT/2000/XP, this would mean that you do not have
                        // administrator privileges.
                        //  Something went wrong PhysicalDrive IOCTL return error
                        CloseHandle(hPhysicalDriveIOCTL);
                        // The handle is closed before continue, so a failed version query does not
                        // leak it.
                        continue;
                    }

                    // A zero device map means the driver reports no IDE devices, so no IDENTIFY is
                    // sent.
                    if (vers.bIDEDeviceMap > 0) {
                        // Now, get the ID sector for all IDE devices in the system.
                        // If the device is ATAPI use the IDE_ATAPI_IDENTIFY command,
                        // otherwise use the IDE_ATA_IDENTIFY command
                        byte bIDCmd = 0;
                        SENDCMDINPARAMS scip = new SENDCMDINPARAMS();
                        // Parsed as (map >> drive) & 0x10, since >> binds tighter than &. The
                        // upper nibble flags ATAPI devices. For example, map 0x21 with drive 1
                        // gives 0x10, so the ATAPI command is used.
                        bIDCmd = (byte)(((vers.bIDEDeviceMap >> drive & 0x10) != 0) ? IDE_ATAPI_IDENTIFY : IDE_ATA_IDENTIFY);
                        SENDCMDOUTPARAMS uOutCmd = new SENDCMDOUTPARAMS();
                        if (0 != DoIDENTIFY(hPhysicalDriveIOCTL,
                          ref scip, ref uOutCmd,
                          (byte)bIDCmd,
                          (byte)drive,
                          ref bytesReturned)) {
                            // SwapChars reverses bytes inside the array it is given, so uOutCmd's
                            // serial bytes are changed in place.
                            string driveSerial = SwapChars(uOutCmd.ids.sSerialNumber);
                            if (String.Compare(driveSerial, "") != 0) {
                                //  Valid serial number obtained, so fill something into serial.
                                if (serial == "") {
                                    serial = driveSerial;
                                }
                                // The handle is closed here because this return skips the close
                                // below.
                                if (testall == false) {
                                    CloseHandle(hPhysicalDriveIOCTL);
                                    return serial;
                                }
                            }
                        }
                    }

                    CloseHandle(hPhysicalDriveIOCTL);
                }
            }
            // Empty string when no drive answered. Callers check for "" rather than null.
            return serial;
        }

        /******************************** SwapChars() ******************************************
         * Description:
         *   Swaps chars in  array such that for index = 1 it goes: 1,0,3,2,5,4,7,6,8....
         */
        private static string SwapChars(byte[] sChars) {
            // Swaps each byte pair in place and cuts the string at the first NUL. The caller's
            // array is modified.
            devinfo.WTF("SwapChars 1", Encoding.ASCII.GetString(sChars));
            int i = 0;
            for (; i < sChars.Length - 2; i = i + 2) {
                Array.Reverse(sChars, i, 2);
            }
            string sTemp = Encoding.ASCII.GetString(sChars);
            devinfo.WTF("SwapChars 2", sTemp);
            // Bytes after the first NUL are dropped. A serial of all NULs therefore becomes "",
            // which callers treat as "not found".
            int trimPos = sTemp.IndexOf('\0');
            if (trimPos >= 0) {
                sTemp = sTemp.Substring(0, trimPos);
            }
            devinfo.WTF("SwapChars 3", sTemp);
            return sTemp;
        }
    }
} // namespace CDogControl
