/*
 * Shows one discipline's component templates and the user components made from them as a tree, and
 * handles creating, copying, deleting and naming those components in the data set. Setting DataSet
 * or changing Major rebuilds the tree. The tree has template nodes whose icon index is their
 * template Type, and component nodes with icon index 3 placed under their template. The field sl
 * maps each template ID to its node and is shared by the build, filter and restore steps, so
 * template nodes survive being detached while filtering. Selecting a node updates the toolbar and
 * menu and raises OnCurrentComponentChanged. Deletions only mark rows, so nothing is written until
 * the data set is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace PelteDor.Component
{
    public partial class CComponent : UserControl
    {
        public CComponent()
        {
            InitializeComponent();
            // Selecting this item raises cbxMajor_SelectedIndexChanged, which sets Major to 给排水.
            // That already equals curMajor, so the tree is not built here; it is first built when
            // DataSet is set.
            cbxMajor.SelectedItem = cItemShui;
        }

        /// <summary>
        /// Write-only despite its name: true shows both the toolbar and the context-menu delete
        /// commands, false hides both.
        /// </summary>
        public bool SetDelButtonInVisible
        {
            set
            {
                btnDel.Visible = value;
                iDel.Visible = value;
            }
        }


        /// <summary>
        /// Raised with the selected component node, or with null when the selection is not a
        /// component node or the tree has just been rebuilt.
        /// </summary>
        public event CurrentComponentChanged OnCurrentComponentChanged;

        /// <summary>
        /// Raised before a component is deleted; a handler can set the ref flag to true to cancel
        /// the deletion.
        /// </summary>
        public event DelCurrentComponent OnDelCurrentComponent;

        /// <summary>
        /// Must stay in step with the combo item chosen in the constructor, or the constructor
        /// would trigger an extra rebuild.
        /// </summary>
        private WelmeDex.enumMajor curMajor = WelmeDex.enumMajor.给排水;

        public WelmeDex.enumMajor Major
        {
            get
            {
                return curMajor;
            }
            set
            {
                // This guard also ends the loop between the setter and the combo handler: setting
                // SelectedItem raises the handler, which writes the same value back and stops
                // here.
                if (curMajor != value)
                {
                    curMajor = value;
                    switch (curMajor)
                    {
                        case WelmeDex.enumMajor.给排水:
                            cbxMajor.SelectedItem = cItemShui;
                            break;
                        case WelmeDex.enumMajor.强弱电:
                            cbxMajor.SelectedItem = cItemDian;
                            break;
                        case WelmeDex.enumMajor.暖通空调:
                            cbxMajor.SelectedItem = cItemNuan;
                            break;
                    }

                    // Rebuilds the tree for the new discipline and resets the selection.
                    InitComponent();
                }
            }
        }

        private bool filter = false;

        /// <summary>
        /// True hides template nodes that hold no components; false puts them back in place. Both
        /// toolbar and menu toggles are kept in step with the value.
        /// </summary>
        public bool Filter
        {
            get
            {
                return filter;
            }
            set
            {
                if (filter != value)
                {
                    filter = value;
                    if (filter)
                    {
                        //clear empty notes
                        ClearEmptyNode();
                    }
                    else
                    {
                        AddEmptyNode();
                    }
                    // Syncs the toggle that was not clicked, so the two controls never disagree.
                    btnFilter.Checked = filter;
                    iFilter.Checked = filter;
                    tvComp.ExpandAll();
                }
            }
        }

        /// <summary>
        /// Last component row seen through CurUcompRow, or a value assigned through its setter.
        /// </summary>
        private CGCLDataService.GCLDataSet.UBaseDataRow uCompRow = null;

        public CGCLDataService.GCLDataSet.UBaseDataRow CurUcompRow
        {
            get
            {
                // The cache is refreshed only when a component node (icon 3) is selected. With any
                // other selection the getter returns the previous component row, which may no
                // longer be selected.
                TreeNode tn = tvComp.SelectedNode;
                if (tn != null)
                {
                    if (tn.ImageIndex == 3)
                        uCompRow = tn.Tag as CGCLDataService.GCLDataSet.UBaseDataRow;
                }
                return uCompRow;
            }
            set
            {
                uCompRow = value;
            }
        }

        /// <summary>
        /// Returns -1 for no selection, for nodes other than component nodes and for nodes whose
        /// Tag is not a UBaseDataRow. Only those rows give a type here.
        /// </summary>
        public int CurCompType
        {
            get
            {
                TreeNode tn = tvComp.SelectedNode;
                if (tn == null) return -1;
                if (tn.ImageIndex != 3) return -1;
                CGCLDataService.GCLDataSet.UBaseDataRow uRow = tn.Tag as CGCLDataService.GCLDataSet.UBaseDataRow;
                if (uRow == null) return -1;
                return uRow.CompTemplateRow.Type;
            }
        }

        /// <summary>
        /// Returns any selected node, not only component nodes; callers must check ImageIndex
        /// themselves.
        /// </summary>
        public TreeNode CurCompNode
        {
            get
            {
                return tvComp.SelectedNode;
            }
        }

        /// <summary>
        /// Selects the node in this tree that matches tmpNode by Name (the row ID) at the level
        /// given by its icon index: 1 searches roots, 2 the second level, 3 the third. tmpNode may
        /// come from a different tree built from the same data. Other icon indexes select nothing.
        /// </summary>
        public void SetSelectedNode(TreeNode tmpNode)
        {
            bool blnFound = false;
            if (tmpNode == null) return;
            TreeNode newNode = null;
            string cKey = tmpNode.Name;
            tvComp.BeginUpdate();
            switch (tmpNode.ImageIndex)
            {
                // If no root matches, SelectedNode is set to null, which clears the selection.
                case 1:
                    foreach (TreeNode eNode in tvComp.Nodes)
                    {
                        if (eNode.Name == cKey)
                        {
                            newNode = eNode;
                            break;
                        }
                    }
                    tvComp.SelectedNode = newNode;
                    break;
                // Expands everything first, then collapses every root except the one named like
                // tmpNode's parent, so only the branch with the new selection stays open. tmpNode
                // must have a parent.
                case 2:
                    TreeNode pNode = tmpNode.Parent;
                    tvComp.ExpandAll();
                    foreach (TreeNode bNode in tvComp.Nodes)
                    {
                        foreach (TreeNode eNode in bNode.Nodes)
                        {
                            if (eNode.Name == cKey)
                            {
                                newNode = eNode;
                                blnFound = true;
                                break;
                            }
                        }
                        if (blnFound)
                        {
                            break;
                        }
                    }
                    if (newNode != null)
                    {
                        tvComp.SelectedNode = newNode;
                        foreach (TreeNode bNode in tvComp.Nodes)
                        {
                            if (bNode.ImageIndex == 1)
                            {
                                if (bNode.Name != pNode.Name)
                                    bNode.Collapse(false);
                            }
                        }
                    }
                    break;
                // Needs a grandparent on tmpNode; it is read before the search, so a third-level
                // node without one throws here.
                case 3:
                    TreeNode ppNode = tmpNode.Parent.Parent;
                    tvComp.ExpandAll();
                    foreach (TreeNode bNode in tvComp.Nodes)
                    {
                        foreach (TreeNode cNode in bNode.Nodes)
                        {
                            foreach (TreeNode eNode in cNode.Nodes)
                            {
                                if (eNode.Name == cKey)
                                {
                                    newNode = eNode;
                                    blnFound = true;
                                    break;
                                }
                            }
                            if (blnFound)
                            {
                                break;
                            }
                        }
                        if (blnFound)
                        {
                            break;
                        }
                    }
                    if (newNode != null)
                    {
                        tvComp.SelectedNode = newNode;
                        foreach (TreeNode bNode in tvComp.Nodes)
                        {
                            if (bNode.ImageIndex == 1)
                            {
                                if (bNode.Name != ppNode.Name)
                                    bNode.Collapse(false);
                            }
                        }
                    }
                    break;
            }
            tvComp.EndUpdate();
        }

        private CGCLDataService.GCLDataSet dataSet = null;

        /// <summary>
        /// A non-null value rebuilds the tree at once; null only empties it.
        /// </summary>
        public CGCLDataService.GCLDataSet DataSet
        {
            get
            {
                return dataSet;
            }
            set
            {
                dataSet = value;
                if (dataSet != null)
                    InitComponent();
                else
                    tvComp.Nodes.Clear();
            }
        }

        private bool nodesExpand = false;

        /// <summary>
        /// Write-only. Setting true expands every node if the tree has any nodes; setting false
        /// collapses nothing.
        /// </summary>
        public bool NodesExpand
        {
            set
            {
                nodesExpand = value;
                if (nodesExpand && tvComp.Nodes.Count > 0)
                    tvComp.ExpandAll();
            }
        }

        #region 函数

        /// <summary>
        /// Rebuilds the tree, then selects the first root. That raises AfterSelect, then an
        /// explicit null change event. Finally it selects the first grandchild if one exists.
        /// Example: root A with child B holding component C ends with C selected, and listeners see
        /// null and then C.
        /// </summary>
        private void InitComponent()
        {
            // The cursor is reset only if the build returns normally.
            Cursor = Cursors.WaitCursor;

            CreateSystemTree(tvComp);
            if (tvComp.Nodes.Count != 0)
                tvComp.SelectedNode = tvComp.Nodes[0];
            Cursor = Cursors.Default;
            if (OnCurrentComponentChanged != null)
            {
                OnCurrentComponentChanged(null);
            }
            if (tvComp.Nodes.Count > 0)
            {
                if (tvComp.Nodes[0].Nodes.Count > 0)
                {
                    if (tvComp.Nodes[0].Nodes[0].Nodes.Count > 0)
                        tvComp.SelectedNode = tvComp.Nodes[0].Nodes[0].Nodes[0];
                }
            }
        }

        /// <summary>
        /// Template ID to template tree node. It keeps every template node built, even after
        /// ClearEmptyNode detaches some, and a duplicate template ID makes Add throw.
        /// </summary>
        private SortedList<int, TreeNode> sl = new SortedList<int, TreeNode>();

        /// <summary>
        /// Builds template nodes from CompTemplate rows whose Code starts with the discipline
        /// prefix. It then hangs the component rows of each template under that template's node,
        /// and finally applies the filter.
        /// </summary>
        private void CreateSystemTree(TreeView treeView)
        {
            // Clearing before the null check leaves an empty tree and map when there is no data
            // set.
            treeView.Nodes.Clear();
            sl.Clear();
            treeView.BeginUpdate();
            try
            {
                //树的根节点
                TreeNode newNode = null;
                string mCode = "";
                // Any Major value not listed leaves mCode empty, so the pattern becomes '*' and
                // matches every template code.
                switch (curMajor)
                {
                    case WelmeDex.enumMajor.给排水:
                        mCode = "A01";
                        break;
                    case WelmeDex.enumMajor.强弱电:
                        mCode = "A02";
                        break;
                    case WelmeDex.enumMajor.暖通空调:
                        mCode = "A03";
                        break;
                }
                // The return still runs the finally block's EndUpdate, but skips the filter and
                // expand steps below.
                if (dataSet == null) return;
                // Sorting by PID makes siblings contiguous, so a parent is looked up once per
                // group. Within a parent, rows come in ID order; SortID only orders rows with
                // equal PID and ID. A parent is built before its children only if it sorts
                // earlier, which holds when its own PID is smaller than its own ID.
                DataRow[] rows = dataSet.CompTemplate.Select("Code like '" + mCode + "*'", "PID,ID, SortID");
                int curPID = 0;
                foreach (DataRow r in rows)
                {
                    CGCLDataService.GCLDataSet.CompTemplateRow tRow = r as CGCLDataService.GCLDataSet.CompTemplateRow;
                    TreeNode tNode = null;
                    // Rows with PID 0 get no node. Rows whose parent is never found are added as
                    // roots, so the children of those PID 0 rows become the top level.
                    if (tRow.PID == 0)
                    {
                        continue;
                    }
                    // The parent is resolved only when PID changes from the previous row; later
                    // rows of the same group reuse newNode.
                    if (tRow.PID != curPID)
                    {
                        if (!sl.ContainsKey(tRow.PID))
                        {
                            // Searches the whole tree by key, which is the parent's ID string. The
                            // lookup is taken only when exactly one node matches.
                            TreeNode[] pNode = treeView.Nodes.Find(tRow.PID.ToString(), true);
                            if (pNode.Length == 1)
                            {
                                newNode = pNode[0];
                            }
                            curPID = tRow.PID;
                        }
                        else
                        {
                            // Node names are ID strings, so curPID becomes tRow.PID again.
                            newNode = sl[tRow.PID];
                            curPID = int.Parse(newNode.Name);
                        }
                    }
                    if (newNode != null)
                    {
                        tNode = newNode.Nodes.Add(tRow.ID.ToString(), tRow.Name);
                        sl.Add(tRow.ID, tNode);
                    }
                    else
                    {
                        // newNode is still null when no parent has been found yet, so the node
                        // becomes a root.
                        tNode = treeView.Nodes.Add(tRow.ID.ToString(), tRow.Name);
                        sl.Add(tRow.ID, tNode);
                    }

                    tNode.Tag = tRow;
                    tNode.ImageIndex = tRow.Type;
                    tNode.SelectedImageIndex = tRow.Type;
                }

                // The second pass runs after every template node exists, so each template gets its
                // components no matter where it sits in the tree.
                foreach (TreeNode nNode in sl.Values)
                {
                    if (nNode.Tag != null)
                    {
                        CGCLDataService.GCLDataSet.CompTemplateRow eRow = nNode.Tag as CGCLDataService.GCLDataSet.CompTemplateRow;
                        var aRows = eRow.GetUBaseDataRows();
                        foreach (var comRow in aRows)
                        {
                            TreeNode comNode = nNode.Nodes.Add(comRow.ID.ToString(), comRow.Name);
                            comNode.Tag = comRow;
                            comNode.ImageIndex = 3;
                            comNode.SelectedImageIndex = 3;
                        }
                    }
                }
            }
            finally
            {
                treeView.EndUpdate();
            }
            // Filtering runs after EndUpdate; ClearEmptyNode opens its own update block.
            if (filter)
            {
                ClearEmptyNode();
            }
            // A single root is opened so its children are visible at once.
            if (treeView.Nodes.Count == 1)
                treeView.Nodes[0].Expand();

        }

        /// <summary>
        /// Detaches template nodes without children in two passes over sl, from the highest ID
        /// down. The first pass drops templates with no components, and the second drops parents
        /// that were emptied by the first. Nodes stay in sl, so AddEmptyNode can restore them.
        /// </summary>
        private void ClearEmptyNode()
        {
            tvComp.BeginUpdate();
            try
            {
                for (int i = sl.Values.Count - 1; i >= 0; i--)
                {
                    if (sl.Values[i].Nodes.Count == 0)
                    {
                        sl.Values[i].Remove();
                    }
                }
                for (int i = sl.Values.Count - 1; i >= 0; i--)
                {
                    if (sl.Values[i].Nodes.Count == 0)
                    {
                        sl.Values[i].Remove();
                    }
                }
            }
            finally
            {
                tvComp.EndUpdate();
            }
        }

        /// <summary>
        /// Reattaches every detached template node, either under its parent template from sl or at
        /// the root. It uses the node's Index as the position. A child whose parent is also
        /// detached still goes under the parent node object, so the order in which they are
        /// restored does not matter.
        /// </summary>
        private void AddEmptyNode()
        {
            tvComp.BeginUpdate();
            try
            {
                foreach (TreeNode nNode in sl.Values)
                {
                    // A root still in the tree also has a null Parent; the Contains check tells it
                    // apart from a detached node.
                    if (nNode.Parent == null && !tvComp.Nodes.Contains(nNode))
                    {
                        int pID = (nNode.Tag as CGCLDataService.GCLDataSet.CompTemplateRow).PID;
                        if (sl.ContainsKey(pID))
                        {
                            TreeNode pNode = sl[pID];
                            pNode.Nodes.Insert(nNode.Index, nNode);
                        }
                        else
                        {
                            tvComp.Nodes.Insert(nNode.Index, nNode);
                        }
                    }
                }
            }
            finally
            {
                tvComp.EndUpdate();
            }
        }

        /// <summary>
        /// Adds a component only under a template node with icon 2 that has a Tag. For any other
        /// node it returns null and creates no data rows.
        /// </summary>
        private TreeNode NewComponentAddtoTree(TreeNode pNode)
        {
            if (pNode == null) return null;
            if (pNode.Tag != null && pNode.ImageIndex == 2)
            {
                CGCLDataService.GCLDataSet.UBaseDataRow uCompRow = NewComponent(pNode.Tag as CGCLDataService.GCLDataSet.CompTemplateRow);
                TreeNode cNode = pNode.Nodes.Add(uCompRow.ID.ToString(), uCompRow.Name);
                cNode.ImageIndex = 3;
                cNode.SelectedImageIndex = 3;
                cNode.Tag = uCompRow;
                return cNode;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Creates a UBaseData row from the template and copies the template's property and
        /// expression rows into UCompProperty and UCompExpression rows. Each copied row is linked
        /// to the new component by CompID.
        /// </summary>
        private CGCLDataService.GCLDataSet.UBaseDataRow NewComponent(CGCLDataService.GCLDataSet.CompTemplateRow modalRow)
        {
            CGCLDataService.GCLDataSet gclDataSet = modalRow.Table.DataSet as CGCLDataService.GCLDataSet;
            //Create UBaseDataRow
            CGCLDataService.GCLDataSet.UBaseDataRow uBaseRow = gclDataSet.UBaseData.NewUBaseDataRow();
            // The row is added before its fields are set; its ID is then read for the child rows'
            // CompID and the tree node key.
            gclDataSet.UBaseData.Rows.Add(uBaseRow);
            uBaseRow.Type = 1;
            uBaseRow.RefID = modalRow.ID;
            // The name is made unique against existing ppName property values before this
            // component's own properties exist, so it cannot collide with itself.
            string ppName = CreateNotRepeatName(modalRow.Name);
            uBaseRow.Name = ppName;
            uBaseRow.Code = modalRow.Code;
            //Create property.
            CGCLDataService.GCLDataSet.CompPropertyRow[] compPropertyRows = modalRow.GetCompPropertyRows();
            foreach (var prtRow in compPropertyRows)
            {
                CGCLDataService.GCLDataSet.UCompPropertyRow upRow = gclDataSet.UCompProperty.NewUCompPropertyRow();
                gclDataSet.UCompProperty.Rows.Add(upRow);
                upRow.CompID = uBaseRow.ID;
                upRow.Name = prtRow.Name;
                // ppName receives the unique name and ppColor a colour chosen from the code. Every
                // other property gets the template default, or "" when the default is null.
                if (upRow.Name != "ppName" && upRow.Name != "ppColor")
                {
                    upRow.Value = prtRow.IsDefaultValueNull() ? "" : prtRow.DefaultValue;
                }
                else if (upRow.Name == "ppColor")
                {
                    upRow.Value = GetCompDefaultColor(uBaseRow.Code);
                }
                else
                {
                    upRow.Value = ppName;
                }
                upRow.ModalID = prtRow.ID;
            }
            //Create expression
            CGCLDataService.GCLDataSet.CompExpressionRow[] compExpressionRows = modalRow.GetCompExpressionRows();
            foreach (var esnRow in compExpressionRows)
            {
                CGCLDataService.GCLDataSet.UCompExpressionRow ueRow = gclDataSet.UCompExpression.NewUCompExpressionRow();
                gclDataSet.UCompExpression.Rows.Add(ueRow);
                ueRow.CompID = uBaseRow.ID;
                ueRow.Name = esnRow.Name;
                ueRow.Expression = esnRow.Expression;
                ueRow.Unit = esnRow.Unit;
                ueRow.ExpressionVar = esnRow.ExpressionVar;
                ueRow.ModalID = esnRow.ID;
                ueRow.Selected = true; //把模型所带的构件操作计算式设置为选中状态
            }
            return uBaseRow;
        }

        /// <summary>
        /// Copies only component nodes (icon 3). The copy goes under the same template node as the
        /// source and is selected.
        /// </summary>
        private TreeNode CopyComponentToTree(TreeNode mNode)
        {
            if (mNode == null) return null;
            if (mNode.Tag != null && mNode.ImageIndex == 3)
            {
                CGCLDataService.GCLDataSet.UBaseDataRow uCompRow = CopyComponent(mNode.Tag as CGCLDataService.GCLDataSet.UBaseDataRow);
                TreeNode cNode = mNode.Parent.Nodes.Add(uCompRow.ID.ToString(), uCompRow.Name);
                cNode.ImageIndex = 3;
                cNode.SelectedImageIndex = 3;
                cNode.Tag = uCompRow;
                tvComp.SelectedNode = cNode;
                return cNode;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike NewComponent, this copies the source component's current values, ModalID and
        /// Selected flags, not the template defaults.
        /// </summary>
        private CGCLDataService.GCLDataSet.UBaseDataRow CopyComponent(CGCLDataService.GCLDataSet.UBaseDataRow mRow)
        {
            CGCLDataService.GCLDataSet gclDataSet = mRow.Table.DataSet as CGCLDataService.GCLDataSet;
            //Create UBaseDataRow
            CGCLDataService.GCLDataSet.UBaseDataRow uBaseRow = gclDataSet.UBaseData.NewUBaseDataRow();
            gclDataSet.UBaseData.Rows.Add(uBaseRow);
            uBaseRow.Type = 1;
            uBaseRow.RefID = mRow.RefID;
            uBaseRow.Code = mRow.Code;
            // The prefixed name is not checked for uniqueness. Copying the same component twice
            // gives two components with the same name.
            string ppName = "复件" + mRow.Name;
            uBaseRow.Name = ppName;
            //Create property.
            CGCLDataService.GCLDataSet.UCompPropertyRow[] uCompPropertyRows = mRow.GetUCompPropertyRows();
            foreach (var prtRow in uCompPropertyRows)
            {
                CGCLDataService.GCLDataSet.UCompPropertyRow upRow = gclDataSet.UCompProperty.NewUCompPropertyRow();
                gclDataSet.UCompProperty.Rows.Add(upRow);
                upRow.CompID = uBaseRow.ID;
                upRow.Name = prtRow.Name;
                if (upRow.Name != "ppName")
                {
                    upRow.Value = prtRow.Value;
                }
                else
                {
                    upRow.Value = ppName;
                }
                upRow.ModalID = prtRow.ModalID;
            }
            //Create expression
            CGCLDataService.GCLDataSet.UCompExpressionRow[] uCompExpressionRows = mRow.GetUCompExpressionRows();
            foreach (var esnRow in uCompExpressionRows)
            {
                CGCLDataService.GCLDataSet.UCompExpressionRow ueRow = gclDataSet.UCompExpression.NewUCompExpressionRow();
                gclDataSet.UCompExpression.Rows.Add(ueRow);
                ueRow.CompID = uBaseRow.ID;
                ueRow.Name = esnRow.Name;
                ueRow.Expression = esnRow.Expression;
                ueRow.Unit = esnRow.Unit;
                ueRow.ExpressionVar = esnRow.ExpressionVar;
                ueRow.ModalID = esnRow.ModalID;
                ueRow.Selected = esnRow.Selected;
            }
            return uBaseRow;
        }

       
        /// <summary>
        /// 仅处理页面上删除，数据库更新放在最后一起来处理
        /// </summary>
        /// <param name="cNode"></param>
        private void DeleteComponentFromTree(TreeNode cNode)
        {
            if (cNode == null) return;
            if (cNode.Tag != null && cNode.ImageIndex == 3)
            {
                bool isNotDel = false;
                // The flag starts false, so the deletion goes ahead unless a handler sets it to
                // true.
                if (OnDelCurrentComponent != null)
                {
                    OnDelCurrentComponent(cNode, ref isNotDel);
                }
                if (!isNotDel)
                {
                    // DeleteComponent returns true on its only path, so the node is removed
                    // whenever no handler cancels.
                    if (DeleteComponent(cNode.Tag as CGCLDataService.GCLDataSet.UBaseDataRow))
                    {
                        cNode.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Property, output quantity and norm rows are deleted before the component row. Delete
        /// only marks the rows, so the change stays in the DataSet until it is saved.
        /// </summary>
        private bool DeleteComponent(CGCLDataService.GCLDataSet.UBaseDataRow cComp)
        {
            CGCLDataService.GCLDataSet gclDataSet = cComp.Table.DataSet as CGCLDataService.GCLDataSet;
            CGCLDataService.GCLDataSet.UCompPropertyRow[] upRows = cComp.GetUCompPropertyRows();
            // Each Get…Rows call returns an array, so marking rows deleted inside the loop does
            // not disturb the iteration.
            foreach (var upRow in upRows)
            {
                upRow.Delete();
            }
            foreach (var ueRow in cComp.GetUCompExpressionRows())
            {
                ueRow.Delete();
            }
            foreach (var normRow in cComp.GetRelateNormRows())
            {
                normRow.Delete();
            }
            cComp.Delete();
            return true;
        }

        /// <summary>
        /// Opens the output-quantity selection dialog for one component, modally, and disposes it
        /// afterwards. A null component is ignored.
        /// </summary>
        public void SetComponentSCL(CGCLDataService.GCLDataSet.UBaseDataRow curComp)
        {
            if (curComp == null) return;
            frmSCLSelect frm = new frmSCLSelect(curComp);
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// One norm dialog reused across calls; it is recreated only when missing or disposed.
        /// </summary>
        private frmGCLDE tmpfrmGCLDE = null;

        /// <summary>
        /// Passes the component's comma-joined property values to the shared norm dialog and shows
        /// it modally. ShowDialog does not dispose the form on close, so the same instance can be
        /// shown again.
        /// </summary>
        public void SetGCLDE(CGCLDataService.GCLDataSet.UBaseDataRow curComp)
        {
            if (curComp == null) return;
            string ss = GetCompPropertyValueStr(curComp);
            if (tmpfrmGCLDE == null||tmpfrmGCLDE.IsDisposed)
            {
                tmpfrmGCLDE = new frmGCLDE();
            }
            tmpfrmGCLDE.CompRow = curComp;
            tmpfrmGCLDE.InitData(ss);
            tmpfrmGCLDE.ShowDialog();
        }

        /// <summary>
        /// Builds a display name from the component's property values, using a pattern chosen by
        /// the first six characters of its template code. Shorter codes are used as they are and
        /// fall to the default pattern unless they match a case.
        /// </summary>
        private string autoNameIs(CGCLDataService.GCLDataSet.UBaseDataRow compRow)
        {
            string strCode = compRow.CompTemplateRow.Code;
            if (strCode.Length > 6)
                strCode = strCode.Substring(0, 6);
            string BName = "";
            // SortedListed returns "" for a missing property, so patterns can name properties a
            // template lacks. Two properties with the same name make Add throw.
            SortedListed sl = new SortedListed();
            CGCLDataService.GCLDataSet.UCompPropertyRow[] upRows = compRow.GetUCompPropertyRows();
            foreach (var upRow in upRows)
            {
                sl.Add(upRow.Name, upRow.Value);
            }
            // ppName is replaced by the template name, so patterns use the template's name, not
            // the component's current one.
            sl["ppName"] = compRow.CompTemplateRow.Name;
            string[] ss;
            switch (strCode)
            {
                case "A01005":
                case "A02004":
                    BName = sl["ppName"] + sl["ppSpec"] + sl["ppLay"];
                    break;
                case "A01006":
                    BName = sl["ppType"] + sl["ppName"];
                    break;
                case "A01007":
                    BName = sl["ppMat"] + sl["ppName"] + sl["ppSpec"];
                    break;
                case "A01008":
                case "A02005":
                case "A03002":
                    BName = sl["ppName"] + sl["ppSpec"];
                    break;
                case "A01004":
                    // ppHeat "0" adds nothing; any other value adds "δ=" and the value, e.g.
                    // ppName "N", ppSpec "S", ppHeat "30" gives "NSδ=30".
                    BName = sl["ppName"] + sl["ppSpec"] + (sl["ppHeat"] == "0" ? "" : "δ=" + sl["ppHeat"]);
                    break;
                case "A01009":
                case "A01010":
                case "A02006":
                case "A03004":
                case "A03006":
                case "A03007":
                    // An empty ppType falls back to the template name, e.g. ppType "", ppName "N",
                    // ppSpec "S" gives "NS".
                    BName = (sl["ppType"] == "" ? sl["ppName"] : sl["ppType"]) + sl["ppSpec"];
                    break;
                case "A01001":
                case "A01003":
                case "A02013":
                    BName = (sl["ppType"] == "" ? sl["ppName"] : sl["ppType"]) + sl["ppMat"] + sl["ppSpec"];
                    break;
                case "A01002":
                    BName = (sl["ppType"] == "" ? sl["ppName"] : sl["ppType"]) + sl["ppInstall"] + sl["ppSpec"];
                    break;
                case "A02001":
                    BName = sl["ppName"] + sl["ppEqipNo"];
                    break;
                case "A02002":
                    // With ppModal "M" this gives "M-" followed by spec and laying; with an empty
                    // ppModal the template name replaces "M-".
                    BName = (sl["ppModal"] == "" ? sl["ppName"] : sl["ppModal"] + "-") + sl["ppSpec"] + sl["ppLay"];
                    break;
                case "A02003":
                    BName = sl["ppName"] + sl["ppType"] + sl["ppSpec"];
                    break;
                case "A02007":
                    BName = (sl["ppType"] == "" ? sl["ppName"] : sl["ppType"]) + sl["ppSpec"] + sl["ppModal"];
                    break;
                case "A02008":
                    BName = sl["ppName"] + sl["ppMat"] + sl["ppSpec"];
                    break;
                case "A02009":
                case "A02011":
                    BName = (sl["ppType"] == "" ? sl["ppName"] : sl["ppType"]) + sl["ppInstall"];
                    break;
                case "A02010":
                    BName = (sl["ppType"] == "" ? sl["ppName"] : sl["ppType"]);
                    break;
                case "A02012":
                    BName = (sl["ppType"] == "" ? sl["ppName"] : sl["ppType"]) + sl["ppSpec"] + sl["ppWeight"] + sl["ppFloors"];
                    break;
                case "A03001":
                    ss = new string[5];
                    ss[0] = sl["ppType"] == "" ? sl["ppName"] : sl["ppType"];
                    ss[1] = sl["ppEqipNo"];
                    ss[2] = sl["ppModal"];
                    ss[3] = sl["ppSpec"];
                    ss[4] = sl["ppInstall"];
                    BName = string.Concat(ss);
                    break;
                case "A03003":
                    BName = sl["ppType"] + sl["ppName"] + sl["ppSpec"];
                    break;
                case "A03005":
                    BName = sl["ppName"] + sl["ppModal"] + sl["ppSpec"];
                    break;

                default:
                    BName = sl["ppName"];
                    break;
            }
            // An empty result falls back to the template name.
            if (BName == "") BName = sl["ppName"];
            // The remark is appended unless the name already ends with it; an empty remark always
            // counts as a match. Example: "NS" with remark "R" gives "NSR".
            if (!BName.Trim().EndsWith(sl["ppRemark"].Trim())) BName = BName.Trim() + sl["ppRemark"].Trim();
            return BName.Trim();
        }

        /// <summary>
        /// The unique-name check counts every ppName value, including this component's own. A
        /// component already named this way therefore gets a numbered suffix.
        /// </summary>
        public string CreateAutoName(CGCLDataService.GCLDataSet.UBaseDataRow compRow)
        {
            string BName = autoNameIs(compRow);
            return CreateNotRepeatName(BName);
        }

        /// <summary>
        /// Appends "-1", "-2" and so on until no ppName property has the name, e.g. "N" taken and
        /// "N-1" taken gives "N-2". Select skips rows marked deleted, so names of deleted
        /// components can be reused. DataSet must be set.
        /// </summary>
        public string CreateNotRepeatName(string bName)
        {
            string BName = bName;
            int i = 0;
            // The value is quoted in the filter expression, hence the escaping.
            DataRow[] dRows = dataSet.UCompProperty.Select("Name='ppName' and Value='" + EscapeFilterValue(BName) + "'");
            while (dRows.Length != 0)
            {
                i++;
                BName = bName + "-" + i.ToString();
                dRows = dataSet.UCompProperty.Select("Name='ppName' and Value='" + EscapeFilterValue(BName) + "'");
            }
            return BName;
        }

        /// <summary>
        /// Doubles single quotes for a DataTable filter string literal, e.g. a'b becomes a''b. Null
        /// becomes "".
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// First disables every add, delete, copy, table, batch and sort command, then enables
        /// those that suit the selected node's icon index. Indexes 0, 1 and any other value leave
        /// everything disabled, and the filter toggles are never touched.
        /// </summary>
        private void FuncControl(int type)
        {
            //工具栏+右键菜单功能开闭
            btnAdd.Enabled = false;
            btnDel.Enabled = false;
            iAdd.Enabled = false;
            iDel.Enabled = false;
            iCopy.Enabled = false;
            iAddToTable.Enabled = false;
            mbtn_批量设置输出量.Enabled = false;
            mbtn_排序.Enabled = false;
            // 2 enables creating, batch output setting and sorting under a template; 3 enables
            // delete, copy and add-to-table for a component.
            switch (type)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2://构件库节点
                    btnAdd.Enabled = true;
                    iAdd.Enabled = true;
                    mbtn_批量设置输出量.Enabled = true;
                    mbtn_排序.Enabled = true;
                    break;
                case 3://子子节点构件
                    iAddToTable.Enabled = true;
                    btnDel.Enabled = true;
                    iDel.Enabled = true;
                    iCopy.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Joins property values with commas in the order the rows are returned, skipping ppName
        /// and every name found in PropertyCodes. Example: ppSpec "S", ppColor "C", ppMat "M" gives
        /// "S,M".
        /// </summary>
        private string GetCompPropertyValueStr(CGCLDataService.GCLDataSet.UBaseDataRow baseRow)
        {
            string jChrs = "";
            CGCLDataService.GCLDataSet.UCompPropertyRow[] upRows = baseRow.GetUCompPropertyRows();
            foreach (var upRow in upRows)
            {
                if (upRow.Name == "ppName")
                {
                    continue;
                }
                // This is a substring search in the caret-separated list, so any name that appears
                // inside that text is skipped too.
                if (PropertyCodes.IndexOf(upRow.Name.ToString()) < 0)
                {
                    if (jChrs == "")
                        jChrs = upRow.Value.ToString();
                    else
                        jChrs = jChrs + "," + upRow.Value.ToString();
                }
            }
            return jChrs;
        }  
        #endregion

        /// <summary>
        /// Property names kept out of GetCompPropertyValueStr; it is searched only with IndexOf.
        /// </summary>
        private string PropertyCodes = "propLength^propLenExp^propEdit^propEditExp^ppLineWidth^ppSize^ppColor";

        /// <summary>
        /// Picks a colour value by the fourth character from the end of the code: digits 1 to 4 and
        /// 6 to 9 pair up, anything else gets the default. Example: "A01002001" has '2' there and
        /// returns "16776960". A code shorter than four characters throws.
        /// </summary>
        private string GetCompDefaultColor(string ppCode)
        {
            switch (ppCode[ppCode.Length - 4])
            {
                case '1':
                case '6':
                    return "65408";
                case '2':
                case '7':
                    return "16776960";
                case '3':
                case '8':
                    return "16711935";
                case '4':
                case '9':
                    return "33023";
                default:
                    return "255";
            }
        }


        #region C快捷操作

        /// <summary>
        /// Items not in the list leave Major unchanged.
        /// </summary>
        private void cbxMajor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxMajor.SelectedItem == cItemDian)
            {
                Major = WelmeDex.enumMajor.强弱电;
            }
            else if (cbxMajor.SelectedItem == cItemShui)
            {
                Major = WelmeDex.enumMajor.给排水;
            }
            else if (cbxMajor.SelectedItem == cItemNuan)
            {
                Major = WelmeDex.enumMajor.暖通空调;
            }
        }

        private void tvComp_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Commands are updated before listeners run, so a handler sees the toolbar already
            // matching the new selection.
            FuncControl(e.Node.ImageIndex);
            if (OnCurrentComponentChanged != null)
            {
                if (e.Node.ImageIndex == 3)
                {
                    OnCurrentComponentChanged(e.Node);
                }
                else
                {
                    OnCurrentComponentChanged(null);
                }
            }
        }

        /// <summary>
        /// The result is assigned even when no component was created, i.e. when the selection was
        /// not a template node.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            TreeNode addNode = NewComponentAddtoTree(tvComp.SelectedNode);
            tvComp.SelectedNode = addNode;
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            DeleteComponentFromTree(tvComp.SelectedNode);
        }

        /// <summary>
        /// Uses the checked state the button has after the click and routes it through Filter,
        /// which also syncs the menu item.
        /// </summary>
        private void btnFilter_Click(object sender, EventArgs e)
        {
            Filter = btnFilter.Checked;
        }

        /// <summary>
        /// CheckOnClick toggles Checked before Click is raised, so this reads the new state.
        /// </summary>
        private void iFilter_Click(object sender, EventArgs e)
        {
            Filter = iFilter.Checked;
        }

        private void iAdd_Click(object sender, EventArgs e)
        {
            TreeNode addNode = NewComponentAddtoTree(tvComp.SelectedNode);
            tvComp.SelectedNode = addNode;
        }

        private void iDel_Click(object sender, EventArgs e)
        {
            DeleteComponentFromTree(tvComp.SelectedNode);
        }

        private void iCopy_Click(object sender, EventArgs e)
        {
            CopyComponentToTree(tvComp.SelectedNode);
        }

        #endregion

        /// <summary>
        /// A right click selects the node before the context menu opens, so menu commands act on
        /// the clicked node and are enabled for it.
        /// </summary>
        private void tvComp_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                tvComp.SelectedNode = e.Node;
            }
        }

        /// <summary>
        /// Receives the UBaseData ID of the selected component.
        /// </summary>
        public delegate void OnAddToTable(int id);

        public event OnAddToTable OnAddToTableEvent;

        /// <summary>
        /// The item is hidden, and FuncControl enables it only for component nodes, whose Tag is a
        /// UBaseDataRow.
        /// </summary>
        private void iAddToTable_Click(object sender, EventArgs e)
        {
            if (OnAddToTableEvent != null && tvComp.SelectedNode != null)
            {
                OnAddToTableEvent((tvComp.SelectedNode.Tag as CGCLDataService.GCLDataSet.UBaseDataRow).ID);
            }
        }

        /// <summary>
        /// Works only for a template node (icon 2) with a CompTemplateRow tag, and opens the batch
        /// output-quantity dialog for that template.
        /// </summary>
        private void mbtn_批量设置输出量_Click(object sender, EventArgs e)
        {
            TreeNode tn = tvComp.SelectedNode;
            if (tn == null) return;
            if (tn.ImageIndex != 2)
                return;

            CGCLDataService.GCLDataSet.CompTemplateRow ctRow = tn.Tag as CGCLDataService.GCLDataSet.CompTemplateRow;
            if (ctRow == null) return;

            frmSetSCL niFrm = new frmSetSCL(dataSet, ctRow);
            niFrm.ShowDialog();
            niFrm.Dispose();
        }


        private void mbtn_排序_Click(object sender, EventArgs e)
        {
            TreeNode tn = tvComp.SelectedNode;
            if (tn == null) return;
            if (tn.ImageIndex != 2)
                return;
            SetNodeSort(tn);
        }

        /// <summary>
        /// Replaces a template node's children with its components sorted by Name, read from
        /// UBaseData rows whose RefID is the template ID. If there are none, the node is left
        /// untouched. The rebuilt children lose their selection and expansion.
        /// </summary>
        private void SetNodeSort(TreeNode pNode)
        {
            CGCLDataService.GCLDataSet.CompTemplateRow tRow = pNode.Tag as CGCLDataService.GCLDataSet.CompTemplateRow;
            if (tRow == null) return;
            string tid = tRow.ID.ToString();
            CGCLDataService.GCLDataSet.UBaseDataRow[] rs = (CGCLDataService.GCLDataSet.UBaseDataRow[])dataSet.UBaseData.Select("RefID=" + tid, "Name");
            if (rs.Length == 0) return;
            pNode.Nodes.Clear();
            foreach (var uBaseRow in rs)
            {
                TreeNode tvNode = pNode.Nodes.Add(uBaseRow.ID.ToString(), uBaseRow.Name);
                tvNode.ImageIndex = 3;
                tvNode.SelectedImageIndex = 3;
                tvNode.Tag = uBaseRow;
            }
        }

        /// <summary>
        /// Sorted string map whose indexer returns "" instead of throwing for a missing key. The
        /// hiding indexer applies only when the object is used as SortedListed.
        /// </summary>
        private class SortedListed : SortedList<string, string>
        {
            public new string this[string key]
            {
                get
                {
                    if (this.Keys.Contains(key))
                        return base[key];
                    else
                        return "";
                }
                // Adds the key or replaces its value.
                set
                {
                    base[key] = value;
                }
            }
        }
    }
}
