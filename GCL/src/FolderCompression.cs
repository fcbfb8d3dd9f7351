using CProjectManage;

namespace GCL
{
    /// <summary>
    /// 工程文件夹压缩：与 ProjectManage.ZipProject 同一格式的 .XDS 压缩文件（压缩包内带工程文件夹），
    /// 可由 ProjectManage.UnZipProject 导入
    /// </summary>
    public static class FolderCompression
    {
        /// <summary>
        /// 把文件夹压缩为指定的文件，已有的同名文件被替换
        /// </summary>
        /// <param name="folder">工程文件夹</param>
        /// <param name="targetFile">压缩文件名</param>
        public static void Compress(string folder, string targetFile)
        {
            ProjectManage.ZipProject(folder, targetFile);
        }
    }
}
