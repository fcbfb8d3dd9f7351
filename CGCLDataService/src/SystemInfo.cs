using System;
using System.IO;

namespace CGCLDataService
{
    /// <summary>
    /// 系统信息
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>
        /// 系统定额库XDAZ.mdb的完整路径（程序目录下）
        /// </summary>
        public static string XDAZ = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XDAZ.mdb");
    }
}
