/*
 * Saves and loads a GCLProject object as a binary file with BinaryFormatter. ReadFromFile
 * deserializes through a private binder that accepts only the GCLProject type, and WriteToFile
 * replaces any existing file with a newly serialized one. Errors raised inside their try blocks
 * are shown in a MessageBox and turned into a null or false result.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace CGCLDataService
{
    [Serializable]
    class GCLProject
    {
        public GCLProject()
        {
        }
        #region 方法
        /// <summary>
        /// 从二进制文件中读取
        /// </summary>
        /// <param name="FileName">要读取的文件的文件名</param>
        /// <returns></returns>
        public static GCLProject ReadFromFile(string FileName)
        {
            // A missing file yields null silently, with no message box.
            if (!File.Exists(FileName)) return null;
            FileStream fs = null;
            try
            {
                fs = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.None);
                IFormatter formatter = new BinaryFormatter();
                // With this binder any type other than GCLProject fails with a
                // SerializationException, which the catch below shows.
                formatter.Binder = new ProjectBinder();
                GCLProject iProject = formatter.Deserialize(fs) as GCLProject;
                return iProject;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
            finally
            {
                if (fs != null) fs.Close();
            }
        }
        /// <summary>
        /// 写入到二进制文件中
        /// </summary>
        /// <param name="FileName">要写入的文件的文件名</param>
        /// <returns>指示是否写入成功的bool值</returns>
        public bool WriteToFile(string FileName)
        {
            FileStream fs = null;
            if (File.Exists(FileName))
            {
                // OpenOrCreate does not truncate, so deleting first stops bytes of a longer old
                // file from trailing the new data; this call is outside the try, so its exceptions
                // reach the caller.
                File.Delete(FileName);    //如果已存在则先删除
            }
            bool bReadOk = true;
            try
            {
                fs = new FileStream(FileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
                IFormatter formatter = new BinaryFormatter();
                formatter.Serialize(fs, this);
                fs.Flush();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                bReadOk = false;
            }
            finally
            {
                if (fs != null) fs.Close();
            }
            return bReadOk;
        }

        /// <summary>
        /// 只允许反序列化工程类型
        /// </summary>
        private sealed class ProjectBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the full type name is compared and assemblyName is ignored, so the assembly
                // recorded in the stream does not matter.
                if (typeName == typeof(GCLProject).FullName) return typeof(GCLProject);
                throw new SerializationException(typeName);
            }
        }
        #endregion
    }
}
