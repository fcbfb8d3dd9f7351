/*
 * Fills a RelateNorm table with rows whose Type is 0, whose code starts with a prefix and whose
 * description matches groups of words. It builds the SQL text and its positional parameters
 * together in one pass.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;

namespace CGCLDataService.GCLDataSetTableAdapters
{
    public partial class RelateNormTableAdapter
    {
        /// <summary>
        /// 按定额还原条件填充：Type = 0 且定额编号以zycode开头，描述集每组内以AND相连，组间以OR相连
        /// </summary>
        /// <remarks>RelateNorm中没有工程ID列，prjId未用于查询</remarks>
        [DebuggerNonUserCode]
        public virtual int FillByDh(GCLDataSet.RelateNormDataTable dataTable, int prjId, string zycode, string[][] descs)
        {
            OleDbCommand command = new OleDbCommand();
            command.Connection = this.Connection;
            // OLE DB binds each ? by position, so this parameter must be added before any Desc
            // one. A null zycode becomes "%", which matches every code.
            command.Parameters.Add(new OleDbParameter("ZYCode", OleDbType.VarWChar)).Value = zycode + "%";
            List<string> groups = new List<string>();
            foreach (string[] group in descs)
            {
                List<string> terms = new List<string>();
                foreach (string desc in group)
                {
                    terms.Add("[Desc] LIKE ?");
                    // Each word may match anywhere in Desc, and its parameter is added in the same
                    // order as its ? in the text.
                    command.Parameters.Add(new OleDbParameter("Desc", OleDbType.VarWChar)).Value = "%" + desc + "%";
                }
                groups.Add("(" + string.Join(" AND ", terms.ToArray()) + ")");
            }
            // Example: descs {{"pipe","steel"},{"valve"}} adds " AND (([Desc] LIKE ? AND [Desc]
            // LIKE ?) OR ([Desc] LIKE ?))". An empty descs adds no description filter.
            command.CommandText = this.CommandCollection[0].CommandText + " WHERE Type = 0 AND ZYCode LIKE ?" +
                (groups.Count > 0 ? " AND (" + string.Join(" OR ", groups.ToArray()) + ")" : "");
            this.Adapter.SelectCommand = command;
            if (this.ClearBeforeFill)
                dataTable.Clear();
            return this.Adapter.Fill(dataTable);
        }
    }
}
