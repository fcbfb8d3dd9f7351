using System;
using System.Data;
using CGCLDataService.GCLDataSetTableAdapters;
using System.Windows.Forms;

namespace CGCLDataService
{
    /// <summary>
    /// 定额（还原）查询
    /// </summary>
    public class DH_Query
    {
        private RelateNormTableAdapter tbNorm = new RelateNormTableAdapter();
        private CompNormTableAdapter tbCompNorm = new CompNormTableAdapter();
        private string prjId;

        public DH_Query(int prjId)
        {
            InitAdapters();
            this.prjId = prjId.ToString();
        }

        /// <summary>
        /// 初始化TableAdapter
        /// </summary>
        private void InitAdapters()
        {
            // Both adapters are pointed at the same Jet database, replacing the connection string
            // each one got from the settings.
            this.tbNorm.Connection.ConnectionString = this.tbCompNorm.Connection.ConnectionString =
                @"Provider=MICROSOFT.JET.OLEDB.4.0;Data Source=" + SystemInfo.XDAZ;
        }

        /// <summary>
        /// 根据给定条件，取查询条件为Bool组合的定额表
        /// </summary>
        /// <remarks>
        /// 组合方式：(Type = 0 AND zycode like ‘A2-8-14%’ AND (Desc like ‘%单排金属脚手架%’) ) 
        /// OR (Type = 0 AND zycode like ‘A01%’  AND (Desc like ‘%安装%’  AND (Desc like ‘%金属网%’)))
        /// </remarks>
        /// <param name="zycode">定额编号</param>
        /// <param name="descs">描述集（联集）</param>
        /// <param name="refs">引用集（联集）</param>
        /// <returns>取到的定额表</returns>
        public GCLDataSet.RelateNormDataTable QueryRelateNorms(string zycode, string[][] descs, string[] refs)
        {
            GCLDataSet.RelateNormDataTable temp = new GCLDataSet.RelateNormDataTable();

            this.tbNorm.FillByDh(temp, Int32.Parse(this.prjId), zycode, descs);

            return this.RelateNormDataTableFilterRefs(temp, refs);
        }

        /// <summary>
        /// 联合查询，既包括费用定额也包括清单定额
        /// </summary>
        /// <remarks>这样一个表就可以包括人材机的对应关系</remarks>
        /// <param name="prjId"></param>
        /// <param name="zycode"></param>
        /// <returns></returns>
        public GCLDataSet.CompNormDataTable QueryCompNorm(int prjId, string zycode)
        {
            GCLDataSet.CompNormDataTable temp = new GCLDataSet.CompNormDataTable();

            // This uses the prjId argument, not the project given to the constructor.
            this.tbCompNorm.Fill(temp, prjId, zycode);

            return temp;
        }

        /// <summary>
        /// 将query返回的定额表按限制过的引用集过滤
        /// </summary>
        /// <param name="query">根据描述集查询出来的表</param>
        /// <param name="refs">附加过滤条件</param>
        /// <returns></returns>
        private GCLDataSet.RelateNormDataTable RelateNormDataTableFilterRefs(GCLDataSet.RelateNormDataTable query, string[] refs)
        {
            GCLDataSet.RelateNormDataTable temp = new GCLDataSet.RelateNormDataTable();
            DataRow[] r;

            // An empty refs array means no narrowing, and the query table itself is returned
            // rather than a copy. refs must not be null.
            if (refs.Length > 0)
            {
                string[] escaped = new string[refs.Length];
                for (int i = 0; i < refs.Length; i++)
                    escaped[i] = refs[i] == null ? String.Empty : refs[i].Replace("'", "''");

                // Quotes are doubled so that a description containing an apostrophe stays inside
                // its literal in the Select expression. A null entry becomes an empty string and
                // so matches only an empty Desc. For example, {"a'b", "c"} gives Desc in
                // ('a''b','c').
                r = query.Select("Desc in ('" + String.Join("','", escaped) + "')");

                // Matching rows are copied into a new table, so the query table is left unchanged.
                foreach (DataRow row in r)
                    temp.ImportRow(row);

                return temp;
            }

            return query;
        }
    }
}
