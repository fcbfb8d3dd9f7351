/*
 * Fills WinForms trees and lists from the bill and norm library on demand. Every read goes through
 * Query, which opens a new connection for each call and returns an empty table instead of
 * throwing. Section trees are lazy: AddSections gives a section a "..." child when it has content.
 * The expand methods then replace that child with the real contents. RemoveDummy keeps a second
 * expansion from adding duplicates. Each node's Name holds its database ID, which the expand
 * methods parse back with int.Parse.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using WelmeDex;

namespace PelteDor.Component
{
    /// <summary>
    /// 清单定额库（GGlobal.DEDbName，SQLite文件，随程序发布）的读取：清单章节树、清单项、定额章节树、定额列表。
    /// 库的表：BillSection(ID, PID, Name)、Bill(ID, SectionID, BillCode, BillName, BillUnit)、
    /// NormSection(ID, PID, Name)、Norm(ID, SectionID, NormCode, NormName, NormUnit)，顶层章节PID=0。
    /// 库不存在或不可读时树和列表为空。
    /// </summary>
    public class BillNorm
    {
        /// <summary>
        /// 未展开章节下的占位结点
        /// </summary>
        private const string m_Dummy = "...";

        /// <summary>
        /// 查询定额库，出错时返回空表
        /// </summary>
        private DataTable Query(string sql, params object[] values)
        {
            DataTable table = new DataTable();
            // A null name counts as empty. Backslashes become the platform separator, so a name
            // written with them still forms a valid path where the separator is '/'.
            string dbName = GGlobal.DEDbName == null ? "" : GGlobal.DEDbName.Replace('\\', Path.DirectorySeparatorChar);
            // 库名不是完整路径时在程序目录下找（打开图形会改变当前目录）
            if (dbName != "" && !Path.IsPathRooted(dbName)) dbName = Path.Combine(CProjectManage.ProjectManage.ExePath, dbName);
            // An empty name or a missing file returns the empty table without connecting.
            if (dbName == "" || !File.Exists(dbName)) return table;
            try
            {
                using (SqliteConnection cn = new SqliteConnection("Data Source=" + dbName))
                using (SqliteCommand cmd = new SqliteCommand(sql, cn))
                {
                    // Values bind by position to @p0, @p1 and so on, which must match the
                    // placeholders in the SQL text. For example, Query("… where ID = @p0", 5)
                    // binds 5 to @p0.
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    cn.Open();
                    using (SqliteDataAdapter da = new SqliteDataAdapter(cmd))
                        da.Fill(table);
                }
            }
            catch (Exception)
            {
                // A fresh table replaces any partly filled one, so a failure during the read
                // yields no rows at all.
                table = new DataTable();
            }
            return table;
        }

        /// <summary>
        /// 章节结点（图标0，Name为章节ID）；有下级章节或条目（itemTable）的章节带占位结点，展开时再读
        /// </summary>
        private void AddSections(TreeNodeCollection nodes, string table, string itemTable, int pid)
        {
            // Subs counts child sections, plus the section's own items when itemTable is given. A
            // section with 2 child sections and 3 bills gets Subs = 5 and a placeholder. One with
            // 0 of each gets no placeholder and shows no expand sign.
            DataTable sections = Query("select ID, Name, (select count(*) from " + table + " s where s.PID = t.ID)"
                + (itemTable == null ? "" : " + (select count(*) from " + itemTable + " i where i.SectionID = t.ID)")
                + " as Subs from " + table + " t where PID = @p0 order by ID", pid);
            foreach (DataRow row in sections.Rows)
            {
                // The node key is the section ID, and image 0 serves both the normal and the
                // selected state.
                TreeNode node = nodes.Add(row["ID"].ToString(), row["Name"].ToString(), 0, 0);
                if (Convert.ToInt32(row["Subs"]) > 0) node.Nodes.Add(m_Dummy, m_Dummy, 0, 0);
            }
        }

        /// <summary>
        /// 清单项结点（无图标，Name为清单ID）
        /// </summary>
        private void AddBills(TreeNodeCollection nodes, int sectionId)
        {
            foreach (DataRow row in Query("select ID, BillCode, BillName from Bill where SectionID = @p0 order by BillCode", sectionId).Rows)
            {
                TreeNode item = nodes.Add(row["ID"].ToString(), row["BillCode"] + " " + row["BillName"]);
                item.ImageIndex = -1;
                item.SelectedImageIndex = -1;
            }
        }

        /// <summary>
        /// 去掉占位结点；结点已展开过时返回false
        /// </summary>
        private bool RemoveDummy(TreeNode node)
        {
            // The key lookup finds a child named "...". After the first expansion none is left, so
            // this returns false and the caller loads nothing.
            TreeNode dummy = node.Nodes[m_Dummy];
            if (dummy == null) return false;
            node.Nodes.Remove(dummy);
            return true;
        }

        /// <summary>
        /// 清单章节（parent为空时为顶层章节）
        /// </summary>
        public void CreateBillSecTree(TreeView tree, TreeNode parent)
        {
            // A null parent loads sections with PID 0. Otherwise parent.Name must be a numeric
            // section ID, or int.Parse throws.
            AddSections(parent == null ? tree.Nodes : parent.Nodes, "BillSection", "Bill", parent == null ? 0 : int.Parse(parent.Name));
        }

        /// <summary>
        /// 不属于任何章节（SectionID=0）的清单项列在顶层
        /// </summary>
        public void AddBillItem(TreeView tree)
        {
            // The items go into tree.Nodes after whatever is already there, in BillCode order.
            AddBills(tree.Nodes, 0);
        }

        /// <summary>
        /// 展开清单章节：下级章节和本章节的清单项
        /// </summary>
        public void CreateBillSecTreeSubNode(TreeNode node)
        {
            // Only the first expansion loads. Later ones return here because the placeholder is
            // gone.
            if (!RemoveDummy(node)) return;
            // Child sections are added before the section's bills, so sub-sections list first.
            AddSections(node.Nodes, "BillSection", "Bill", int.Parse(node.Name));
            AddBills(node.Nodes, int.Parse(node.Name));
        }

        /// <summary>
        /// 定额章节（parent为空时为顶层章节），下级章节展开时再读
        /// </summary>
        public void CreateNormSecTreeSpeed(TreeView tree, TreeNode parent)
        {
            // With itemTable null, Subs counts only child sections. A norm section with norms but
            // no sub-sections gets no placeholder, and its norms appear only through GetNormList.
            AddSections(parent == null ? tree.Nodes : parent.Nodes, "NormSection", null, parent == null ? 0 : int.Parse(parent.Name));
        }

        /// <summary>
        /// 展开定额章节
        /// </summary>
        public void CreateNormSecTreeSubNode(TreeNode node)
        {
            // node.TreeView only fills the first argument. Since the parent is non-null, the new
            // sections go under node.Nodes.
            if (RemoveDummy(node)) CreateNormSecTreeSpeed(node.TreeView, node);
        }

        /// <summary>
        /// 章节的定额列表：编号、名称、单位、定额ID（隐藏列）
        /// </summary>
        public void GetNormList(ListView list, int sectionId)
        {
            // BeginUpdate/EndUpdate hold redrawing while the list is rebuilt. The old items are
            // cleared first, so a section with no norms leaves the list empty.
            list.BeginUpdate();
            list.Items.Clear();
            foreach (DataRow row in Query("select ID, NormCode, NormName, NormUnit from Norm where SectionID = @p0 order by NormCode", sectionId).Rows)
            {
                ListViewItem item = list.Items.Add(row["NormCode"].ToString());
                item.SubItems.Add(row["NormName"].ToString());
                item.SubItems.Add(row["NormUnit"].ToString());
                item.SubItems.Add(row["ID"].ToString());
            }
            list.EndUpdate();
        }

        /// <summary>
        /// 清单项（BillCode, BillName, BillUnit），找不到时为null
        /// </summary>
        public DataRow GetBillRowByID(string id)
        {
            int billId;
            // An empty or non-numeric id returns null without querying.
            if (!int.TryParse(id, out billId)) return null;
            DataTable table = Query("select ID, BillCode, BillName, BillUnit from Bill where ID = @p0", billId);
            // Only the first matching row is returned.
            return table.Rows.Count == 0 ? null : table.Rows[0];
        }
    }
}
