/*
 * Holds the program, work-folder and current-project paths as static state shared across the
 * program. It also packs a project folder into a .XDS zip or unpacks one into ProjectWorkPath,
 * which must therefore be set before UnZipProject runs. The one-argument ZipProject derives the
 * file name and hands off to the two-argument overload.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace CProjectManage
{
    /// <summary>
    /// 工程管理：程序目录、工程目录和当前工程的路径，工程的导出与导入（.XDS 压缩文件）
    /// </summary>
    public static class ProjectManage
    {
        /// <summary>
        /// 程序所在目录（结尾不带“\”）
        /// </summary>
        public static string ExePath { get; set; }
        /// <summary>
        /// 工程列表当前所在的目录
        /// </summary>
        public static string ProjectWorkPath { get; set; }
        /// <summary>
        /// 当前工程名称
        /// </summary>
        public static string ProjectName { get; set; }
        /// <summary>
        /// 当前工程的完整路径，未打开工程时为 null
        /// </summary>
        public static string ProjectNameWithPath { get; set; }

        /// <summary>
        /// 把工程目录压缩为同名的 .XDS 文件，放在工程目录旁边
        /// </summary>
        /// <param name="projectPath">工程目录</param>
        /// <returns>压缩文件名</returns>
        public static string ZipProject(string projectPath)
        {
            // Trailing slashes are trimmed so the archive sits beside the folder: C:\p\Job1\ gives
            // C:\p\Job1.XDS rather than a file inside Job1.
            string fileName = projectPath.TrimEnd('\\', '/') + ".XDS";
            ZipProject(projectPath, fileName);
            return fileName;
        }

        /// <summary>
        /// 把工程目录压缩为指定的文件（压缩包内带工程文件夹），已有的同名文件被替换
        /// </summary>
        /// <param name="projectPath">工程目录</param>
        /// <param name="fileName">压缩文件名</param>
        public static void ZipProject(string projectPath, string fileName)
        {
            // CreateFromDirectory throws if the target file already exists, so any old file is
            // removed first.
            if (File.Exists(fileName))
                File.Delete(fileName);
            // The final true puts the folder's own name at the head of every entry path, which
            // UnZipProject reads back.
            ZipFile.CreateFromDirectory(projectPath, fileName, CompressionLevel.Optimal, true);
        }

        /// <summary>
        /// 把 .XDS 文件解压到当前工程目录，同名工程已存在时不导入
        /// </summary>
        /// <param name="fileName">.XDS 文件</param>
        public static bool UnZipProject(string fileName)
        {
            using (ZipArchive archive = ZipFile.OpenRead(fileName))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    // The first segment of each entry path is taken as the project folder name.
                    // Any existing folder with that name stops the import before anything is
                    // written.
                    string name = entry.FullName.Split('/', '\\')[0];
                    if (Directory.Exists(Path.Combine(ProjectWorkPath, name)))
                        return false;
                }
            }
            ZipFile.ExtractToDirectory(fileName, ProjectWorkPath);
            return true;
        }
    }
}
