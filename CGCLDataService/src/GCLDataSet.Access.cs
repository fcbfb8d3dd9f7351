/*
 * Runs report queries against the project's SQLite file (named LANTALIN.mdb) and writes the
 * dataset's tables back into it. Both paths open their connection through OpenAccess, which
 * registers the isnull and cstr functions once per process so that queries written for Jet can run
 * on SQLite. GetDataSetBySql rewrites two Jet habits in the query text before filling.
 * SaveToAccess drops and recreates each table from the dataset's columns inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Mono.Data.Sqlite;

namespace CGCLDataService
{
    /// <summary>
    /// 工程库（工程目录下的LANTALIN.mdb，SQLite文件）：报表查询和数据写入
    /// </summary>
    public partial class GCLDataSet
    {
        /// <summary>
        /// 工程库文件名，程序从template目录复制到工程目录
        /// </summary>
        private const string AccessFileName = "LANTALIN.mdb";

        /// <summary>
        /// 在工程库上执行报表查询（Jet SQL），出错时提示并返回空的DataSet
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <param name="projectFolder">工程目录</param>
        public DataSet GetDataSetBySql(string sql, string projectFolder)
        {
            DataSet ds = new DataSet();
            try
            {
                // Jet reads a compared number run into the next keyword ("PicID=1and") as two tokens.
                sql = Regex.Replace(sql, @"(?<=[=<>]\s*\d+)(?=(and|or)\b)", " ", RegexOptions.IgnoreCase);
                using (SqliteConnection cn = OpenAccess(projectFolder))
                using (SqliteDataAdapter da = new SqliteDataAdapter(Regex.Replace(sql, @"\bisnull(\s*\()", "\"isnull\"$1", RegexOptions.IgnoreCase), cn))
                    da.Fill(ds);
            }
            catch (SqliteException ex)
            {
                // Only SqliteException is caught, including one thrown while OpenAccess opens the
                // file. Any other exception reaches the caller.
                MessageBox.Show(ex.Message, "提示");
            }
            return ds;
        }

        /// <summary>
        /// 把数据集的各表写入工程库（表按数据集的结构重建）
        /// </summary>
        /// <param name="projectFolder">工程目录</param>
        public void SaveToAccess(string projectFolder)
        {
            using (SqliteConnection cn = OpenAccess(projectFolder))
            using (SqliteTransaction tran = cn.BeginTransaction())
            {
                // Each dataset table replaces its namesake in the file, both schema and rows.
                // Tables in the file that the dataset lacks are left as they are.
                foreach (DataTable table in this.Tables)
                {
                    List<string> columns = new List<string>();
                    List<string> values = new List<string>();
                    foreach (DataColumn column in table.Columns)
                    {
                        columns.Add("\"" + column.ColumnName + "\" " + SqlType(column.DataType));
                        // Parameters are named by column position, so the INSERT below, which has
                        // no column list, depends on the CREATE TABLE using this same column
                        // order.
                        values.Add("@p" + values.Count);
                    }
                    Execute(cn, "DROP TABLE IF EXISTS \"" + table.TableName + "\"");
                    Execute(cn, "CREATE TABLE \"" + table.TableName + "\" (" + string.Join(", ", columns.ToArray()) + ")");
                    using (SqliteCommand insert = new SqliteCommand("INSERT INTO \"" + table.TableName + "\" VALUES (" + string.Join(", ", values.ToArray()) + ")", cn))
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            // Deleted rows have no current values to read, so they are skipped.
                            // Added, modified and unchanged rows are all written.
                            if (row.RowState == DataRowState.Deleted) continue;
                            insert.Parameters.Clear();
                            for (int i = 0; i < table.Columns.Count; i++)
                                insert.Parameters.AddWithValue("@p" + i, row[i]);
                            insert.ExecuteNonQuery();
                        }
                    }
                }
                // Until this commit, a failure anywhere above rolls back every DROP, CREATE and
                // INSERT when the transaction is disposed.
                tran.Commit();
            }
        }

        /// <summary>
        /// Static because the function registration is process-wide, so later connections need not
        /// repeat it.
        /// </summary>
        private static bool jetFunctionsRegistered;

        private static SqliteConnection OpenAccess(string projectFolder)
        {
            if (!jetFunctionsRegistered)
            {
                SqliteFunction.RegisterFunction(typeof(JetIsNull));
                SqliteFunction.RegisterFunction(typeof(JetCStr));
                jetFunctionsRegistered = true;
            }
            // SQLite opens the file itself, so the program's "\" separators are turned into the system's.
            SqliteConnection cn = new SqliteConnection("Data Source=" + Path.Combine(projectFolder, AccessFileName).Replace('\\', Path.DirectorySeparatorChar));
            cn.Open();
            return cn;
        }

        private static void Execute(SqliteConnection cn, string sql)
        {
            using (SqliteCommand command = new SqliteCommand(sql, cn))
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// Declared types for the recreated tables. Any type not listed, such as string, becomes
        /// TEXT. For example, a short Type column becomes SMALLINT and a bool Selected column
        /// becomes BIT.
        /// </summary>
        private static string SqlType(Type type)
        {
            if (type == typeof(int)) return "INT";
            if (type == typeof(short)) return "SMALLINT";
            if (type == typeof(long)) return "BIGINT";
            if (type == typeof(double)) return "DOUBLE";
            if (type == typeof(bool)) return "BIT";
            return "TEXT";
        }

        /// <summary>
        /// Jet的IsNull(值)：SQLite把ISNULL当作运算符，查询中的isnull(写成"isnull"(后调用本函数
        /// </summary>
        [SqliteFunction(Name = "isnull", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class JetIsNull : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                // SQL NULL can arrive as DBNull or null, and both give true.
                return args[0] == null || args[0] is DBNull;
            }
        }

        /// <summary>
        /// Jet的CStr(值)
        /// </summary>
        [SqliteFunction(Name = "cstr", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class JetCStr : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                // A NULL argument stays NULL instead of becoming an empty string. Other values are
                // converted with the current culture.
                return args[0] is DBNull ? args[0] : Convert.ToString(args[0]);
            }
        }
    }
}
