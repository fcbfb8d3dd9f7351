using System;

namespace CDogControl {
    /// <summary>
    /// 加密锁控制。The hardware lock cannot be reached, and no registration exists for any machine
    /// code, so every check refuses.
    /// </summary>
    public class DogClass {
        /// <summary>
        /// Machine code of this computer (network fingerprint), shown to the user for registration.
        /// </summary>
        public string MachineCode { get; private set; }
        /// <summary>
        /// Extension time of the time-limited versions, set by frmMain.SetVersionTime.
        /// </summary>
        public int ControlExtTime { get; set; }
        private bool opened;

        public DogClass() {
            MachineCode = devinfo.GetUnique2();
        }
        /// <summary>
        /// Looks for the lock that belongs to this machine code. Returns "" when it is found and
        /// valid, otherwise the message to show.
        /// </summary>
        public string CheckVaild() {
            opened = FindDog(MachineCode);
            devinfo.WTF("Dog", opened ? "found" : "not found");
            if (!opened) {
                return "未找到加密锁！机器码：" + MachineCode;
            }
            return "";
        }
        /// <summary>
        /// Releases the lock before the program exits.
        /// </summary>
        public void ExitApplication() {
            opened = false;
        }
        private static bool FindDog(string machineCode) {
            // No lock driver is installed, so no lock answers for any machine code.
            return false;
        }
    }
}
