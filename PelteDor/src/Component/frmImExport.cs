/*
 * Lets the user copy components between the project's data set and a template library kept in
 * CompModals.xml beside the executable. Both data sets are shown as trees of template rows, with
 * component rows hung beneath them. Checked components are copied in either direction, and a name
 * clash is handled as the radio buttons choose. The tree builders share curDataSet and NodesList,
 * so each rebuild must set the data set, clear NodesList, then call CreateCompTree, AddComps and
 * ClearEmptyNode in that order. The library is written back to disk when the form closes.
 */
using System;
using System.Collections.Generic;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Geometry;
using MiviTro.Actions;
using CGCLDataService;
using System.Windows.Forms;
using System.Data;
using WelmeDex;
using MiviTro.Professional.vdCollections;
using System.IO;

namespace PelteDor.Component
{
    public partial class frmImExport : FormBase
    {
        private GCLDataSet userData = null;
        private GCLDataSet modalData = null;//构件模板数据
        private string modalFileName = "";
        /// <summary>
        /// Data set that CreateCompTree and AddComps read from; it is reassigned before each tree
        /// is built.
        /// </summary>
        private GCLDataSet curDataSet = null;
        /// <summary>
        /// Template nodes of the tree being built, keyed by template row ID. It must be cleared
        /// before each rebuild, because Add throws on an ID that is already present.
        /// </summary>
        private SortedList<int, TreeNode> NodesList = new SortedList<int, TreeNode>();
        public frmImExport(GCLDataSet Data)
        {
            InitializeComponent();
            clsIme.SetIme(this);
            userData = Data;
            modalData = new GCLDataSet();
            // If the file exists neither here nor in the template subfolder, modalData stays empty
            // and WriteXml creates the file on close.
            modalFileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\CompModals.xml";
            if (File.Exists(modalFileName))
            {
                modalData.ReadXml(modalFileName);
            }
            else
            {
                string oldFileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\template\\CompModals.xml";
                if (File.Exists(oldFileName))
                {
                    File.Copy(oldFileName, modalFileName);
                    modalData.ReadXml(modalFileName);
                }
            }
            CreateCompTree();
        }
        /// <summary>
        /// Builds both trees in turn. NodesList starts empty for the first tree and is cleared only
        /// before the second.
        /// </summary>
        private void CreateCompTree()
        {
            curDataSet = userData;
            CreateCompTree(tvComps);
            AddComps();
            ClearEmptyNode(tvComps);
            curDataSet = modalData;
            this.NodesList.Clear();
            CreateCompTree(tvModal);
            AddComps();
            ClearEmptyNode(tvModal);
        }
        /// <summary>
        /// The tree is expanded only when it has a single root; ClearEmptyNode later expands it
        /// fully anyway.
        /// </summary>
        private void CreateCompTree(TreeView treeView)
        {
            treeView.BeginUpdate();
            CreateCompTree(treeView, null);
            if (treeView.Nodes.Count == 1)
                treeView.ExpandAll();
            treeView.EndUpdate();
        }
        /// <summary>
        /// Adds the template rows whose PID equals the parent node's ID, sorted by Code, then
        /// recurses into every node it just added. PID 0 marks a root; for example, a row with ID 5
        /// and PID 0 becomes a root, and rows with PID 5 go under it. The node Name holds the ID so
        /// that the next level can parse it back.
        /// </summary>
        private void CreateCompTree(TreeView treeView, TreeNode cNode)
        {
            TreeNode tvNode;
            int pid = 0;
            if (cNode != null)
                pid = int.Parse(cNode.Name);
            DataView dataView = new DataView(curDataSet.CompTemplate, "PID=" + pid.ToString(), "Code", DataViewRowState.CurrentRows);
            
            foreach (DataRowView dr in dataView)
            {
                GCLDataSet.CompTemplateRow typerow = (GCLDataSet.CompTemplateRow)dr.Row;
                if (cNode == null)
                {
                    tvNode = treeView.Nodes.Add(typerow.ID.ToString(), typerow.Name);
                }
                else
                {
                    tvNode = cNode.Nodes.Add(typerow.ID.ToString(), typerow.Name);
                }
                // The row's Type picks the icon. Component nodes use icon 3, which ExchangeComp
                // and btn_Del use to tell components apart from template nodes.
                tvNode.ImageIndex = typerow.Type;
                tvNode.SelectedImageIndex = typerow.Type;
                tvNode.Tag = typerow;
                this.NodesList.Add(typerow.ID, tvNode);
            }
            if (cNode != null)
            {
                foreach (TreeNode n in cNode.Nodes)
                {
                    CreateCompTree(treeView, n);
                }
            }
            else
            {
                foreach (TreeNode n in treeView.Nodes)
                {
                    CreateCompTree(treeView, n);
                }
            }
        }
        /// <summary>
        /// Hangs each template's related UBaseData rows under its node. Only template nodes are in
        /// NodesList, so components get no children.
        /// </summary>
        private void AddComps()
        {
            GCLDataSet.CompTemplateRow crow;
            GCLDataSet.UBaseDataRow[] trows;
            TreeNode tNode;
            foreach (TreeNode sNode in NodesList.Values)
            {
                if (sNode.Tag != null)
                {
                    crow = sNode.Tag as GCLDataSet.CompTemplateRow;
                    trows = crow.GetUBaseDataRows();
                    foreach (GCLDataSet.UBaseDataRow row in trows)
                    {
                        tNode = sNode.Nodes.Add(row.ID.ToString(), row.Name);
                        tNode.Tag = row;
                        tNode.ImageIndex = 3;
                        tNode.SelectedImageIndex = 3;
                    }
                }
            }
        }
        /// <summary>
        /// Each pass walks the template nodes from the highest ID to the lowest and detaches those
        /// with no children. Nodes that were detached stay in NodesList. With root A(ID 3), child
        /// B(ID 2) and grandchild C(ID 1), all without components, pass one detaches C only and
        /// pass two detaches B, so A is left in the tree with no children.
        /// </summary>
        private void ClearEmptyNode(TreeView tree)
        {
            tree.BeginUpdate();
            try
            {
                for (int i = NodesList.Values.Count - 1; i >= 0; i--)
                {
                    if (NodesList.Values[i].Nodes.Count == 0)
                    {
                        NodesList.Values[i].Remove();
                    }
                }
                for (int i = NodesList.Values.Count - 1; i >= 0; i--)
                {
                    if (NodesList.Values[i].Nodes.Count == 0)
                    {
                        NodesList.Values[i].Remove();
                    }
                }
            }
            finally
            {
                tree.EndUpdate();
            }
            tree.ExpandAll();
        }

        /// <summary>
        /// Runs on every kind of close, so exports and deletions in the library are saved even when
        /// the window is closed by its title bar.
        /// </summary>
        private void frmImExport_FormClosed(object sender, FormClosedEventArgs e)
        {
            modalData.WriteXml(modalFileName);
        }
        /// <summary>
        /// Setting a child's Checked raises AfterCheck for that child too, so the check spreads
        /// down the whole subtree. Both trees use this handler.
        /// </summary>
        private void tvComps_AfterCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode n in e.Node.Nodes)
                n.Checked = e.Node.Checked;
        }
        /// <summary>
        /// Returns the kind code used by the switch in ExchangeComp: 0 ignore, 1 overwrite, 2
        /// rename. It falls back to 0.
        /// </summary>
        private int GetKind()
        {
            if (rbIgnore.Checked)
                return 0;
            else if (rbOver.Checked)
                return 1;
            else if (rbRename.Checked)
                return 2;
            return 0;
        }
        /// <summary>
        /// Copies from every root of the source tree, then rebuilds only the target tree from
        /// targetDataSet; the source tree is left unchanged.
        /// </summary>
        private void ExchangeComp(TreeView source, TreeView target, GCLDataSet targetDataSet, int kind)
        {
            foreach (TreeNode sNode in source.Nodes)
            {
                ExchangeComp(sNode, targetDataSet, kind);
            }
            target.Nodes.Clear();
            curDataSet = targetDataSet;
            NodesList.Clear();
            CreateCompTree(target);
            AddComps();
            ClearEmptyNode(target);
        }
        /// <summary>
        /// A checked component node is copied. Any other node, including a checked template node,
        /// is recursed into, and its children were already checked by AfterCheck.
        /// </summary>
        private void ExchangeComp(TreeNode sNode,GCLDataSet targetDataSet,int kind)
        {
            if (sNode.ImageIndex == 3 && sNode.Checked)
            {
                GCLDataSet.UBaseDataRow sbaseRow = (GCLDataSet.UBaseDataRow)sNode.Tag;
                // Single quotes are doubled for the filter syntax, so the name O'Brien becomes
                // 'O''Brien'.
                DataRow[] rows = targetDataSet.UBaseData.Select("Name='" + sbaseRow.Name.ToString().Replace("'", "''") + "'");
                GCLDataSet.UBaseDataRow targebaseRow;
                string rname;
                if (rows.Length > 0)
                {
                    rname = sbaseRow.Name.ToString();
                    int j = 0;
                    switch (kind)
                    {
                        case 0://忽略
                            
                            break;
                        case 1://覆盖
                            // The matching row's columns are overwritten and its property and
                            // expression rows are replaced. ID is kept so that rows already
                            // pointing at it stay linked.
                            targebaseRow = (GCLDataSet.UBaseDataRow)rows[0];
                            foreach (DataColumn t1 in targebaseRow.Table.Columns)
                            {
                                string fi = t1.ColumnName;
                                if (fi != "ID")
                                {
                                    targebaseRow[fi] = sbaseRow[fi];
                                }
                            }
                            // The name is the same one that was matched, so this keeps the match
                            // even if the column copy changed it.
                            targebaseRow.Name = rname;
                            foreach (GCLDataSet.UCompPropertyRow oldProw in targebaseRow.GetUCompPropertyRows())
                                oldProw.Delete();
                            foreach (GCLDataSet.UCompExpressionRow oldCrow in targebaseRow.GetUCompExpressionRows())
                                oldCrow.Delete();
                            CopyPropertys(sbaseRow, targebaseRow);
                            break;
                        case 2://重名,不考虑输入回车的情形：名称里面有换行什么的.

                            
                            

                            // Tries suffixes from 1 upward until one is unused. If "Beam" and
                            // "Beam-1" exist, "Beam-1" is found and "Beam-2" is used.
                            do
                            {
                                j++;
                                rows = targetDataSet.UBaseData.Select("Name='" + (sbaseRow.Name + "-" + j.ToString()).Replace("'", "''") + "'");
                            } while (rows.Length != 0);

                            rname = sbaseRow.Name + "-" + j.ToString();
                            targebaseRow = targetDataSet.UBaseData.NewUBaseDataRow();
                            // Both sides are GCLDataSet with the same schema, so each column name
                            // exists in the source row. ID is skipped so the new row keeps the ID
                            // that NewUBaseDataRow gave it.
                            foreach (DataColumn t1 in targebaseRow.Table.Columns)
                            {
                                string fi = t1.ColumnName;
                                if (fi != "ID")
                                {
                                    targebaseRow[fi] = sbaseRow[fi];
                                }
                            }
                            targebaseRow.Name = rname;
                            // The row is added before CopyPropertys so the child rows' CompID
                            // refers to a row that is already in the table.
                            targetDataSet.UBaseData.Rows.Add(targebaseRow);
                            CopyPropertys(sbaseRow, targebaseRow);
                            break;
                    }
                }
                else
                {
                    //不存在，则添加
                    targebaseRow = targetDataSet.UBaseData.NewUBaseDataRow();
                    foreach (DataColumn t1 in targebaseRow.Table.Columns)
                    {
                        string fi = t1.ColumnName;
                        if (fi != "ID")
                        {
                            targebaseRow[fi] = sbaseRow[fi];
                        }
                    }
                    targetDataSet.UBaseData.Rows.Add(targebaseRow);
                    CopyPropertys(sbaseRow, targebaseRow);
                }
            }
            else
            {
                foreach (TreeNode n in sNode.Nodes)
                {
                    ExchangeComp(n,targetDataSet,kind);
                }
            }
        }
        /// <summary>
        /// Creates child rows in the target row's own data set and points them at the target ID.
        /// ModalID is copied as it stands.
        /// </summary>
        private void CopyPropertys(GCLDataSet.UBaseDataRow sbaseRow, GCLDataSet.UBaseDataRow targebaseRow)
        {
            GCLDataSet t = targebaseRow.Table.DataSet as GCLDataSet;
            GCLDataSet.UCompPropertyRow[] prows = sbaseRow.GetUCompPropertyRows();
            foreach (GCLDataSet.UCompPropertyRow prow1 in prows)
            {
                GCLDataSet.UCompPropertyRow prow = t.UCompProperty.NewUCompPropertyRow();
                prow.CompID = targebaseRow.ID;
                prow.Name = prow1.Name;
                prow.Value = prow1.Value;
                prow.ModalID = prow1.ModalID;

                t.UCompProperty.Rows.Add(prow);
            }
            GCLDataSet.UCompExpressionRow[] crows = sbaseRow.GetUCompExpressionRows();
            foreach (GCLDataSet.UCompExpressionRow crow1 in crows)
            {
                GCLDataSet.UCompExpressionRow crow = t.UCompExpression.NewUCompExpressionRow();
                crow.CompID = targebaseRow.ID;
                crow.Name = crow1.Name;
                crow.Expression = crow1.Expression;
                crow.Unit = crow1.Unit;
                crow.ExpressionVar = crow1.ExpressionVar;
                crow.ModalID = crow1.ModalID;
                crow.Selected = crow1.Selected;
                t.UCompExpression.Rows.Add(crow);
            }
        }

        private void btn_Del_Click(object sender, EventArgs e)
        {
            // Only component nodes (icon 3) can be deleted, and only from the library.
            if ( tvModal.SelectedNode != null && tvModal.SelectedNode.ImageIndex ==3)
            {
                if (MessageBox.Show("确定要从模板库中删除构件["+tvModal.SelectedNode.Text+"]吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // Changes only the in-memory library; it reaches CompModals.xml when the form
                    // closes.
                    modalData.UBaseData.Rows.Remove((GCLDataSet.UBaseDataRow)tvModal.SelectedNode.Tag);
                    tvModal.SelectedNode.Remove();
                }
            }
        }

        private void btn_Export_Click(object sender, EventArgs e)
        {
            // Export copies checked project components into the library data set.
            ExchangeComp(tvComps, tvModal, modalData,GetKind());
        }

        private void btn_Import_Click(object sender, EventArgs e)
        {
            // Import copies checked library components into the project's data set.
            ExchangeComp(tvModal, tvComps, userData, GetKind());
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosed, which saves the library.
            this.Close();
        }
    }
}
