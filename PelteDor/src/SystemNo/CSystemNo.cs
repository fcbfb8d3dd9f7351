/*
 * Shows the SysCode rows of a GCLDataSet as an editable tree and lets the user add, rename, delete
 * and copy entries, changing the table and the tree together. Every tree node is keyed by its
 * row's ID as text, shows the row's Name and holds the row itself in Tag. Rows with PID 0 sit at
 * the top level, and only rows whose ZYCode equals the current code are shown. Setting DataSet
 * builds the tree, and each toolbar button shares its handler with the matching context-menu item.
 * The host learns of selection, display and search requests through the public delegate fields,
 * and reads IsUpdate to see whether any edit was made.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using CGCLDataService;

namespace PelteDor.SystemNo
{
    public partial class CSystemNo : UserControl
    {
        /// <summary>
        /// Host-supplied callback for the show-all menu item; the click handler calls it directly,
        /// so it must be set before that item is used.
        /// </summary>
        public delegate bool DisplayAll();
        public CSystemNo.DisplayAll DisplayAllEvent = null;
        /// <summary>
        /// Host-supplied callback for display-by-system; it receives CurSysnoId, which is empty
        /// when nothing is selected or the ignore toggle is on.
        /// </summary>
        public delegate bool DisplayBySysNo(string sysNoid);
        public CSystemNo.DisplayBySysNo DisplayBySysNoEvent = null;

        //选择系统编号事件
        public delegate void AfterSelect();
        /// <summary>
        /// Raised after every selection change, once the new node has been highlighted; null means
        /// no listener.
        /// </summary>
        public CSystemNo.AfterSelect AfterSelected = null;

        //按照系统编号查询事件
        public delegate void SearchBySysNo(string sysNoid);
        /// <summary>
        /// Receives CurSysnoId when the search menu item is clicked, and must be set before that
        /// item is used.
        /// </summary>
        public CSystemNo.SearchBySysNo SearchBySysNoEvent = null;

        //数据
        private GCLDataSet userData=null;
        
        //专业编码
        private string zyCode = "1";

        //是否变更
        private bool mIsUpdate = false;

        //当前系统编号
        private string mCurSysnoId = "";

        //对外接口
        public GCLDataSet DataSet 
        {  
            // Write-only: assigning a table rebuilds the tree from it, while assigning null stores
            // null but leaves the current nodes on screen.
            set 
            {
                userData = value;
                if (userData != null)
                    LoadSystemNo();
            }
        }

        /// <summary>
        /// Rows are shown only when their ZYCode equals this value, and new or copied rows get it;
        /// changing it does not redraw the tree until LoadSystemNo runs again.
        /// </summary>
        public string ZYCode
        {
            get { return zyCode; }
            set { zyCode = value; }
        }

        public CSystemNo()
        {
            InitializeComponent();

            // The designer fills the tree with four placeholder nodes; clearing them leaves the
            // control empty until a DataSet is assigned.
            tree_SystemNo.Nodes.Clear();
        }

        /// <summary>
        /// Set true by each add, rename, delete or copy; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool IsUpdate { get { return mIsUpdate; } }

        public string CurSysnoId
        {
            get 
            {
                // While the ignore toggle is checked the selection is reported as empty, so hosts
                // see no system number.
                if (!btn_Cancel.Checked)
                {
                    // A node's Name is its row ID as text, so this is the selected row's ID.
                    if (tree_SystemNo.SelectedNode != null)
                        return tree_SystemNo.SelectedNode.Name;
                    else
                        return "";
                }
                else
                    return "";
            }
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            // Adding a sibling means adding under the selected node's parent; with no selection,
            // or with a top-level selection, the parent is null and the entry goes to the top
            // level with PID 0.
            TreeNode curNode = tree_SystemNo.SelectedNode;
            TreeNode par=null;
            if (curNode != null)
                par = curNode.Parent;
            AddSysNo(par);
        }

        private void btn_AddItem_Click(object sender, EventArgs e)
        {

            TreeNode curNode = tree_SystemNo.SelectedNode;
            if (curNode == null)
            {
                MessageBox.Show("请选择父节点！","",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                return;
            }
            AddSysNo(curNode);
        }

        private void btn_Update_Click(object sender, EventArgs e)
        {
            TreeNode curNode = tree_SystemNo.SelectedNode;
            if (curNode == null)
                return;
            UpdateSysNo(curNode);
        }

        private void btn_Del_Click(object sender, EventArgs e)
        {
            TreeNode curNode = tree_SystemNo.SelectedNode;
            if (curNode == null)
                return;
            // With children, the user must confirm deleting the whole branch (OK/Cancel); a leaf
            // gets a plain Yes/No question.
            if (curNode.Nodes.Count > 0)
            {
                DialogResult dlg = MessageBox.Show("当前系统编号[" + curNode.Text + "]包含子节点，确定一起删除?",
                    "提示：",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question);

                if (dlg == DialogResult.Cancel)
                    return;
                DelSysNoList(curNode);
               
            }
            else
            {
                DialogResult dlg = MessageBox.Show("是否删除系统编号[" + curNode.Text + "]",
                    "提示：",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                if (dlg == DialogResult.No)
                    return;
                DelSysNo(curNode);
            }
        }

        private void mbtn_DisplayAll_Click(object sender, EventArgs e)
        {
            DisplayAllEvent();
        }

        //加载系统编号结构
        public void LoadSystemNo()
        {
            // Needs userData to be set, since CreateSysCode queries its SysCode table.
            CreateSysCode(tree_SystemNo);
        }

        //创建系统编号结构
        public void CreateSysCode(TreeView tree)
        {
            // BeginUpdate/EndUpdate keep the tree from repainting for every node added during the
            // rebuild.
            tree.BeginUpdate();
            tree.Nodes.Clear();
            CreateSysCode(tree, null);
            tree.EndUpdate();
        }

        //递归生成目录树图
        private void CreateSysCode(TreeView tree, TreeNode cNode)
        {
            TreeNode tn;
            // A null node stands for the top level, whose rows have PID 0.
            int curpid = 0;
            if (cNode != null)
                curpid = int.Parse(cNode.Name);
            // Selects the children of this parent; for a node named "5" the filter is "PID=5".
            GCLDataSet.SysCodeRow[] rows = (GCLDataSet.SysCodeRow[])userData.SysCode.Select("PID=" + curpid.ToString());
            foreach (GCLDataSet.SysCodeRow scr in rows)
            {
                // Rows of other ZYCodes are skipped, and so is their whole subtree, since
                // recursion only follows nodes that were added.
                if (scr.ZYCode != zyCode)
                    continue;
                if (cNode == null)
                {
                    tn = tree.Nodes.Add(scr.ID.ToString(), scr.Name);
                }
                else
                {
                    tn = cNode.Nodes.Add(scr.ID.ToString(), scr.Name);
                }
                tn.Tag = scr;
            }
            // Recursion starts only after all of this level's nodes exist. Example: rows (ID 5,
            // PID 0) and (ID 7, PID 5) give top node "5"; the call for "5" then adds child "7",
            // whose own call finds no rows.
            if (cNode != null)
            {
                foreach (TreeNode nTn in cNode.Nodes)
                {
                    CreateSysCode(tree, nTn);
                }

            }
            else
            {
                foreach (TreeNode nTn in tree.Nodes)
                {
                    CreateSysCode(tree, nTn);
                }
            }
        }

        #region 编辑系统编号

        //增加系统编号
        private void AddSysNo(TreeNode curNode)
        {
            frmInput inPut = new frmInput();
            inPut.Title = "新增系统编号";
            inPut.Label_Desc = "系统编号";
            // The dialog receives the names of all rows under the same parent, of every ZYCode, as
            // ExistDesc.
            inPut.ExistDesc = GetNameList(curNode);
            inPut.Top = Cursor.Position.Y - inPut.Height;
            // Places the dialog above the cursor, and left of it when it fits; e.g. cursor X 100
            // and width 300 give 100-300 < 0, so Left stays 100.
            inPut.Left = Cursor.Position.X - inPut.Width > 0 ? Cursor.Position.X - inPut.Width : Cursor.Position.X;
            if (inPut.ShowDialog() == DialogResult.Cancel)
                return;
            string nname = inPut.Desc;
            GCLDataSet.SysCodeRow scr=userData.SysCode.NewSysCodeRow();
            // The row is put in the table before its fields are set, and its ID is read afterwards
            // to key the tree node.
            userData.SysCode.Rows.Add(scr);

            scr.Name = nname;
            scr.ZYCode = ZYCode;
            

            //生成界面
            TreeNode tn;
            if (curNode == null)
            {
                tn = tree_SystemNo.Nodes.Add(scr.ID.ToString(),scr.Name.ToString());
                scr.PID = 0;
            }
            else
            {
                tn = curNode.Nodes.Add(scr.ID.ToString(),scr.Name.ToString());
                // PID comes from the parent node's Name, which is the parent row's ID as text.
                scr.PID = int.Parse(curNode.Name);
            }
            tn.Tag = scr;
            // Selecting the new node fires BeforeSelect and AfterSelect, which move the highlight
            // and notify the host.
            tree_SystemNo.SelectedNode = tn;

            inPut.Dispose();
            mIsUpdate = true;
        }
    
        //修改系统编号
        private void UpdateSysNo(TreeNode curNode)
        {
            // Tag holds the row that CreateSysCode, AddSysNo or CopyNode stored there.
            GCLDataSet.SysCodeRow scr = curNode.Tag as GCLDataSet.SysCodeRow;
            frmInput inPut = new frmInput();
            inPut.Title = "修改系统编号";
            inPut.Label_Desc = "系统编号";
            inPut.Desc = scr.Name.ToString();
            // The siblings' names; the entry's own name is left out, so it may be kept.
            List<string> existNames = GetNameList(curNode.Parent);
            existNames.Remove(scr.Name.ToString());
            inPut.ExistDesc = existNames;
            inPut.Top = Cursor.Position.Y - inPut.Height;
            inPut.Left = Cursor.Position.X - inPut.Width > 0 ? Cursor.Position.X - inPut.Width : Cursor.Position.X;
            if (inPut.ShowDialog() == DialogResult.Cancel)
                return;
            string nname = inPut.Desc;

            //修改内容
            scr.BeginEdit();
            // The row and the node text change together so table and tree keep matching; the node
            // key (the ID) stays the same.
            scr.Name = nname;
            scr.EndEdit();

            //修改图形
            curNode.Text = nname;

            inPut.Dispose();
            mIsUpdate = true;
        }

        //删除系统编号
        private void DelSysNo(TreeNode curNode)
        {
            GCLDataSet.SysCodeRow scr = curNode.Tag as GCLDataSet.SysCodeRow;
            // Delete marks the row deleted in the DataSet, so later Select calls no longer find
            // it.
            scr.Delete();
            tree_SystemNo.Nodes.Remove(curNode);
            mIsUpdate = true;
        }
        /// <summary>
        /// Deletes the branch bottom-up: each child's subtree goes before the child, and every
        /// child goes before curNode.
        /// </summary>
        private void DelSysNoList(TreeNode curNode)
        {
            GCLDataSet.SysCodeRow scr = null;
            // Children are copied to an array first, so the loop does not walk a collection that
            // the removals change.
            TreeNode[] sonNodes = new TreeNode[curNode.Nodes.Count];
            curNode.Nodes.CopyTo(sonNodes, 0);
            foreach (TreeNode sonNode in sonNodes)
            {
                DelSysNoList(sonNode);
                
                scr = sonNode.Tag as GCLDataSet.SysCodeRow;
                scr.Delete();
                tree_SystemNo.Nodes.Remove(sonNode);
            }
            scr = curNode.Tag as GCLDataSet.SysCodeRow;
            scr.Delete();
            tree_SystemNo.Nodes.Remove(curNode);
            mIsUpdate = true;
        }

        //获取同级元素清单
        private List<string> GetNameList(TreeNode curNode)
        {
            List<string> nameList = new List<string>();
            GCLDataSet.SysCodeRow[] m_Rows;
            string cpid = "0";
            if (curNode == null)
            {
                cpid = "0";
            }
            else
            {
                cpid = curNode.Name.ToString();
            }
            // GetSysNoRows does not filter by ZYCode, so the names of other ZYCodes under this
            // parent count too.
            m_Rows = GetSysNoRows(cpid);
            foreach (GCLDataSet.SysCodeRow m_row in m_Rows)
            {
                nameList.Add(m_row.Name.ToString());
            }
            return nameList;
        }

        //按照父id获取行数据
        private GCLDataSet.SysCodeRow[] GetSysNoRows(string pid)
        {
            // pid goes straight into the filter text, so it must be a numeric ID string such as
            // "0" or "12".
            GCLDataSet.SysCodeRow[] rows = (GCLDataSet.SysCodeRow[])userData.SysCode.Select("PID=" + pid);
            return rows;
        }
        #endregion

        #region 鼠标右键菜单
        private void mbtn_DisplaySysNo_Click(object sender, EventArgs e)
        {
            DisplayBySysNoEvent(CurSysnoId);
        }

        private void tree_SystemNo_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                // Paints the new selection; BeforeSelect has already restored the previous node,
                // so only one node stays blue.
                e.Node.BackColor = Color.Blue;
                e.Node.ForeColor = Color.White;
            }

            if (AfterSelected != null)
                AfterSelected();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            btn_Cancel.Checked = !btn_Cancel.Checked;
            // The menu item is set to match the toolbar toggle, so both always show the same
            // state.
            mbtn_Cancel.Checked = btn_Cancel.Checked;
        }

        public void ClearMenue()
        {
            // Without the context menu, the display, search and copy items cannot be reached, and
            // hiding the ignore button fixes its current checked state.
            tree_SystemNo.ContextMenuStrip = null;
            this.btn_Cancel.Visible = false;
        }

        #endregion

        private void btn_Copy_Click(object sender, EventArgs e)
        {
            TreeNode curNode = tree_SystemNo.SelectedNode;
            if (curNode == null)
                return;
            Copy(curNode);
        }

        //复制系统编号
        private void Copy(TreeNode curNode)
        {
            // The copy goes beside the original, under the same parent (PID 0 at the top level).
            TreeNode parNode = curNode.Parent;
            string pid = "";
            if (parNode == null)
            {
                pid = "0";
            }
            else
            {
                pid = parNode.Name;
            }
            // Only the top copy is renamed to be unique among its siblings; its descendants keep
            // their names, since they sit under the new parent.
            string sysno = CreateNotRepeatName(curNode.Text, pid);
            TreeNode tn = CopyNode(parNode, sysno);
            // Reads the original's children while adding under tn, a different node, so the
            // collection being walked does not change.
            foreach (TreeNode item in curNode.Nodes)
            {
                CopyItems(tn, item);
            }
            mIsUpdate = true;
        }
        /// <summary>
        /// Copies one node and its subtree under pNode, recursively, and each copy gets a new row.
        /// </summary>
        private void CopyItems(TreeNode pNode, TreeNode curNode)
        {
            TreeNode tn = CopyNode(pNode, curNode.Text.ToString());
            foreach (TreeNode item in curNode.Nodes)
            {
                CopyItems(tn, item);
            }
        }
        /// <summary>
        /// Same row-and-node creation as AddSysNo without the dialog; a null pNode puts the copy at
        /// the top level with PID 0.
        /// </summary>
        private TreeNode CopyNode(TreeNode pNode, string sysno)
        {
            GCLDataSet.SysCodeRow scr = userData.SysCode.NewSysCodeRow();
            userData.SysCode.Rows.Add(scr);

            scr.Name = sysno;
            scr.ZYCode = ZYCode;

            //生成界面
            TreeNode tn;
            if (pNode == null)
            {
                tn = tree_SystemNo.Nodes.Add(scr.ID.ToString(), scr.Name.ToString());
                scr.PID = 0;
            }
            else
            {
                tn = pNode.Nodes.Add(scr.ID.ToString(), scr.Name.ToString());
                scr.PID = int.Parse(pNode.Name);
            }
            tn.Tag = scr;
            return tn;
        }
        /// <summary>
        /// Like CopyNode, but pNode must not be null, since its Name is parsed for PID.
        /// </summary>
        private TreeNode CopyNode2(TreeNode pNode, string sysno)
        {
            GCLDataSet.SysCodeRow scr = userData.SysCode.NewSysCodeRow();
            userData.SysCode.Rows.Add(scr);

            scr.Name = sysno;
            scr.ZYCode = ZYCode;

            //生成界面
            TreeNode tn;

            tn = pNode.Nodes.Add(scr.ID.ToString(), scr.Name.ToString());
            scr.PID = int.Parse(pNode.Name);

            tn.Tag = scr;
            return tn;
        }
        /// <summary>
        /// Tries bName, then bName-1, bName-2 and so on until no row under pid has that name.
        /// Example: if siblings "A" and "A-1" exist, both match and "A-2" is returned.
        /// </summary>
        private string CreateNotRepeatName(string bName,string pid)
        {
            string nName = bName;
            int i=0;
            // Single quotes are doubled so that names containing them do not break the filter
            // expression.
            DataRow[] rows = userData.SysCode.Select("PID='" + pid.Replace("'", "''") + "' and Name='" + nName.Replace("'", "''") + "'");
            while (rows.Length != 0)
            {
                i++;
                nName = bName + "-" + i.ToString();
                rows = userData.SysCode.Select("PID='" + pid.Replace("'", "''") + "' and Name='" + nName.Replace("'", "''") + "'");
            }
            return nName;
        }

        private void tree_SystemNo_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Resets the node losing selection to plain colours before AfterSelect paints the new
            // one.
            if (tree_SystemNo.SelectedNode != null)
            {
                tree_SystemNo.SelectedNode.BackColor = Color.White;
                tree_SystemNo.SelectedNode.ForeColor = Color.Black;
            }
        }

        private void mbtn_SearchSysNO_Click(object sender, EventArgs e)
        {
            // Searches by the selected row ID, or by an empty string when nothing is selected or
            // the ignore toggle is on.
            SearchBySysNoEvent(CurSysnoId);
        }
    }
}
