/*
 * Lets the user attach bill (清单) and norm (定额) entries to one component row and edit their
 * formulas, keeping grid rows and GCLDataSet.RelateNorm rows in step. The caller first sets
 * CompRow, which records the row, its owning dataset and the default expression, and then calls
 * InitData, which rebuilds the grid from RelateNorm. The 查看清单/定额 button builds the chapter trees
 * once through BillNorm and toggles their panel. Selecting a norm chapter fills the list, and
 * double clicks add a new RelateNorm row together with its grid row. Delete removes both, and the
 * formula button edits both. Each grid row carries its RelateNorm row in "DERow" and its parent in
 * "QDRow".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;


using WelmeDex;
using CGCLDataService;
using PelteDor.Component;
using C1.Win.C1FlexGrid;


namespace PelteDor.Component
{
    public partial class frmGCLDE : FormBase
    {

        #region 数据定义
        /// <summary>
        /// Same meaning as the literal 1 and 2 written into and filtered on RelateNorm.Type
        /// throughout this class.
        /// </summary>
        const int m_bill = 1;//清单
        const int m_norm = 2;//定额
        /// <summary>
        /// Builds the chapter trees, their lazily expanded children and the norm list; created once
        /// in the constructor.
        /// </summary>
        BillNorm bnTree = null;
        /// <summary>
        /// Set by GetDEData after a complete load, so the trees are built at most once per form
        /// instance.
        /// </summary>
        bool IsShowDE = false;//是否已经显示DE数据
        /// <summary>
        /// Filled by GetExpressVar from the component's first expression; copied into the Formula
        /// of every entry added here.
        /// </summary>
        private string m_defaultExpress=""; //缺省工程表达式

        //读取后的数据
        GCLDataSet userData = null;
        //当前GCL
        GCLDataSet.UBaseDataRow m_baseRow = null;

        /// <summary>
        /// Read from the global flag on each access. True gives a flat list of norms (Type 2, PID
        /// 0); false gives bills at level 0 with their norms as level-1 children.
        /// </summary>
        bool IsDEModel
        {
            get
            {
                return GGlobal.IsDeModal;//定额为核心
            }
        }

        //当前项目GCL
        public GCLDataSet.UBaseDataRow CompRow
        {
            // Must be set before InitData or any add or delete, because those read m_baseRow and
            // userData; userData is the dataset that owns the given row.
            set
            {
                m_baseRow = value;
                userData = m_baseRow.Table.DataSet as GCLDataSet;
                 
                GetExpressVar();
            }
        }
        #endregion

        #region 页面初始化
        /// <summary>
        /// The chapter panel starts collapsed and both chapter tabs hidden; InitFrom shows the tabs
        /// and btn_ReadDE loads and shows the trees.
        /// </summary>
        public frmGCLDE()
        {            
            InitializeComponent();
            InitGrid();
            bnTree = new BillNorm();
            //初始页面配置
            splitContainer1.Panel1Collapsed = true;
            progressBar.Visible = false;
            label_Property.Text = "";
            tabItem_DE.Visible = false;
            tabItem_QD.Visible = false;
        }
        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitFrom()
        {
            //清空栏目数据           
            listView_Item.Items.Clear();
            // Collapses without clearing, so nodes already built by BeforeExpand stay loaded
            // between calls.
            treeView_DE.CollapseAll();
            treeView_QD.CollapseAll(); 
            //根据设计定额或者清单定额显示树
            if (IsDEModel)
            {
                //设计定额
                tabItem_DE.Visible = true;
                // Norm mode shows only the norm chapter tab.
                tabItem_QD.Visible = false;
            }
            else
            {
                //设计清单
                tabItem_DE.Visible = true;
                // Bill mode shows both tabs; bills are added from the bill tree, norms from the
                // list filled by the norm tree.
                tabItem_QD.Visible = true;
            }
             
        }
        /// <summary>
        /// Shows the property text, resets the chapter UI and rebuilds the grid from RelateNorm
        /// rows with CompID equal to the current component. Calling it again clears the grid first,
        /// so rows are not duplicated.
        /// </summary>
        public void InitData(string propertyStr)
        {
            //设置构件的特征属性字符串           
            label_Property.Text = "特征属性："+propertyStr;

            //初始化
            InitFrom();  

            //显示当前工程表达式列表
            cGridBase_Item.Rows.Count = 1;

            // Only top-level norms (Type 2, PID 0) are loaded, each as a level-0 node.
            if (IsDEModel)
            {
                //定额模式
                GCLDataSet.RelateNormRow[] rows1 = (GCLDataSet.RelateNormRow[])userData.RelateNorm.Select("CompID =" + m_baseRow.ID.ToString() + " and Type=2 and PID=0");
                foreach (GCLDataSet.RelateNormRow rr in rows1)
                {
                    Row row1 = cGridBase_Item.Rows.Add();
                    cGridBase_Item.SetData(row1.Index, "Desc", rr.IsDescNull() ? "" : rr.Desc);
                    cGridBase_Item.SetData(row1.Index, "No", rr.IsModalNoNull() ? "" : rr.ModalNo);
                    cGridBase_Item.SetData(row1.Index, "Unit", rr.IsUnitNull() ? "" : rr.Unit);
                    cGridBase_Item.SetData(row1.Index, "Formula", rr.IsFormulaNull()?"" :rr.Formula); 
                    row1.IsNode = true;
                    row1.Node.Level = 0;
                    cGridBase_Item.SetData(row1.Index, "DERow", rr);
                }
            }
            else
            {
                //清单定额都显示
                GCLDataSet.RelateNormRow[] rows1 = (GCLDataSet.RelateNormRow[])userData.RelateNorm.Select("CompID =" + m_baseRow.ID.ToString() + " and Type=1");
                // Each bill (Type 1) becomes a level-0 node followed by its norms selected by PID
                // equal to the bill ID. For example, bill ID 7 with two rows of PID 7 yields one
                // level-0 row and two level-1 rows under it.
                foreach (GCLDataSet.RelateNormRow r in rows1)
                {
                    Row row1 = cGridBase_Item.Rows.Add();
                    cGridBase_Item.SetData(row1.Index, "Desc", r.IsDescNull() ? "" : r.Desc);
                    cGridBase_Item.SetData(row1.Index, "No", r.IsModalNoNull() ? "" : r.ModalNo);
                    cGridBase_Item.SetData(row1.Index, "Unit", r.IsUnitNull() ? "" : r.Unit);
                    cGridBase_Item.SetData(row1.Index, "Formula", r.IsFormulaNull() ? "" : r.Formula);
                    row1.IsNode = true;
                    row1.Node.Level = 0;
                    cGridBase_Item.SetData(row1.Index, "DERow", r);

                    //判断定额序号
                    GCLDataSet.RelateNormRow[] rows2 = (GCLDataSet.RelateNormRow[])userData.RelateNorm.Select("PID=" + r.ID.ToString());
                    foreach (GCLDataSet.RelateNormRow rr in rows2)
                    {
                        Row row = row1.Node.AddNode(NodeTypeEnum.LastChild, "").Row;
                        cGridBase_Item.SetData(row.Index, "Desc", rr.IsDescNull() ? "" : rr.Desc);
                        cGridBase_Item.SetData(row.Index, "No", rr.IsModalNoNull() ? "" : rr.ModalNo);
                        cGridBase_Item.SetData(row.Index, "Unit", rr.IsUnitNull() ? "" : rr.Unit);
                        cGridBase_Item.SetData(row.Index, "Formula", rr.IsFormulaNull() ? "" : rr.Formula);
                        row.IsNode = true;
                        row.Node.Level = 1;
                        cGridBase_Item.SetData(row.Index, "DERow", rr);
                        // In bill mode QDRow holds the parent bill's RelateNorm row; AddBillNorm
                        // reads its ID as the PID of a new sibling.
                        cGridBase_Item.SetData(row.Index, "QDRow", r);
                    }
  
                }
            }
           
        }

        /// <summary>
        /// 初始化grid
        /// </summary>
        private void InitGrid()
        {
            // A count of 1 keeps only the header row, so data rows start at index 1; DeleteItem
            // relies on this.
            cGridBase_Item.Rows.Count = 1;
            cGridBase_Item.Cols[1].Width = 120;
            cGridBase_Item.Cols[2].Width = 400;
            cGridBase_Item.Cols[3].Width = 60;
            // Column 4 holds the formula; the "..." combo list gives it a cell button that raises
            // CellButtonClick.
            cGridBase_Item.Cols[4].Width = 100;
            //工程表达式是按钮
            cGridBase_Item.Cols[4].ComboList = "...";
            //不显示行
            cGridBase_Item.Cols[5].Visible = false;
            cGridBase_Item.Cols[6].Visible = false;

        }
        #endregion

        #region 清单定额模式
         
        /// <summary>
        /// Children are created only when a node is first expanded, which keeps the initial load to
        /// the top level.
        /// </summary>
        private void treeView_QD_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            //创建子结点
            bnTree.CreateBillSecTreeSubNode(e.Node); 
        }

        /// <summary>
        /// The node Name must parse as an integer chapter ID; the list is refilled with that
        /// chapter's items.
        /// </summary>
        private void treeView_DE_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //分支结点显示 清单 或 定额内容
            bnTree.GetNormList(listView_Item,int.Parse( e.Node.Name));
        }

        private void treeView_DE_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            //创建子结点
            bnTree.CreateNormSecTreeSubNode(e.Node);
        }

        /// <summary>
        /// Fills both chapter trees with a progress bar that moves in fixed steps (60, 70, 90,
        /// 100).
        /// </summary>
        private void GetDEData()
        {
            // The chapter trees are built once per form instance; later calls only toggle the
            // panel, because closing does not dispose the form.
            if (IsShowDE) return;

            // Removes any nodes already in the trees, such as the placeholder nodes added by
            // InitializeComponent.
            this.treeView_QD.Nodes.Clear();
            this.treeView_DE.Nodes.Clear();

            this.progressBar.Visible = true;
            this.label1.Visible = true;
            // Paints the progress bar and label before the synchronous tree loading blocks the UI
            // thread.
            this.Refresh();


            progressBar.Value = 60;
            
            //加载树
            this.treeView_QD.BeginUpdate();

            //初始化定额节点
            bnTree.CreateNormSecTreeSpeed(this.treeView_DE, null);
            progressBar.Value = 70;
            //初始化清单结点
            bnTree.CreateBillSecTree(this.treeView_QD, null);

            progressBar.Value = 90;
            //加载清单项
            bnTree.AddBillItem(this.treeView_QD);

            // Closes the BeginUpdate on the bill tree; only that tree has its redraw suspended.
            this.treeView_QD.EndUpdate();

            progressBar.Value = 100; 

            progressBar.Visible = false;
            this.label1.Visible = false;            
            this.tabControl1.Refresh();
  
            // Set only when every step above completes, so a load that throws is retried on the
            // next click.
            IsShowDE = true;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
          
        /// <summary>
        /// Nothing is added without a focused list item; the mode decides how the item joins the
        /// grid.
        /// </summary>
        private void listView_Item_DoubleClick(object sender, EventArgs e)
        {
            if (listView_Item.FocusedItem == null) return;
            if (IsDEModel)
            {
                AddNorm();
            }
            else
            {
                AddBillNorm();
            }
        }
        /// <summary>
        /// Adds the focused list item as a norm (Type 2) under a bill. With no grid row selected,
        /// or with the header row selected (it has no Node), nothing is added to the table.
        /// </summary>
        private void AddBillNorm()
        {
            Row newRow = null;
            Row qdRow = null;
            GCLDataSet.RelateNormRow drr = userData.RelateNorm.NewRelateNormRow();
            //清单与定额对应

            if (cGridBase_Item.Row < 0)
            {
                //选择当前行 
            }
            else
            {
                //获取当前结点
                Row r = cGridBase_Item.Rows[cGridBase_Item.Row];

                //不是根节点
                if (r.Node == null) return;

                // On a selected norm, the new norm becomes its last sibling under the same bill,
                // whose ID comes from the selected row's QDRow. On a selected bill, it becomes the
                // bill's last child.
                if (((GCLDataSet.RelateNormRow)cGridBase_Item.Rows[cGridBase_Item.Row]["DERow"]).Type == 2)
                {
                    //添加定额
                    qdRow = cGridBase_Item.Rows[cGridBase_Item.Row];
                    //添加同级定额结点
                    newRow = r.Node.AddNode(NodeTypeEnum.LastSibling, "").Row;
                    drr.Type = 2;
                    drr.PID = ((GCLDataSet.RelateNormRow)r["QDRow"]).ID;
                    newRow["QDRow"] = qdRow["QDRow"];
                }
                else
                {
                    //添加新结点 
                    newRow = r.Node.AddNode(NodeTypeEnum.LastChild, "").Row;
                    drr.Type = 2;
                    drr.PID = ((GCLDataSet.RelateNormRow)r["DERow"]).ID;
                    newRow["QDRow"] = r["DERow"];
                }
                //设置结点值
                newRow["No"] = listView_Item.FocusedItem.Text;
                newRow["Desc"] = listView_Item.FocusedItem.SubItems[1].Text;
                newRow["Unit"] = listView_Item.FocusedItem.SubItems[2].Text;
                newRow["formula"] = m_defaultExpress;
                newRow.IsNode = true;
                //结点级数为1
                newRow.Node.Level = 1;
                //保存到数据集中


                drr.CompID = m_baseRow.ID;
                drr.ModalNo = listView_Item.FocusedItem.Text;
                drr.Desc = listView_Item.FocusedItem.SubItems[1].Text;
                drr.Unit = listView_Item.FocusedItem.SubItems[2].Text;
                drr.Formula = m_defaultExpress;
                // The fourth list column (width 0) carries the item ID; the item must have it,
                // since a non-integer there makes int.Parse throw.
                drr.ItemID = int.Parse(listView_Item.FocusedItem.SubItems[3].Text);
                newRow["DERow"] = drr;
                // The data row is added to the table after the grid row is built; the changes stay
                // in the dataset and are not saved here.
                userData.RelateNorm.Rows.Add(drr); 
            }
        }
        /// <summary>
        /// Adds the focused list item in norm mode. With no grid row selected it becomes a new
        /// top-level norm. Otherwise the type of the selected row's DERow decides where the node
        /// goes and which Type it gets.
        /// </summary>
        private void AddNorm()
        {
            Row newRow = null;
            Row qdRow = null;
            GCLDataSet.RelateNormRow drr = userData.RelateNorm.NewRelateNormRow();
            //清单与定额对应

            if (cGridBase_Item.Row < 0)
            {
                //没有选择行 添加一级节点
                newRow = cGridBase_Item.Rows.Add();
                newRow.IsNode = true;
                qdRow = newRow;
                //结点级数为0
                newRow.Node.Level = 0;

                drr.Type = 2;
            }
            else
            {
                //获取当前结点
                Row r = cGridBase_Item.Rows[cGridBase_Item.Row];

                //不是根节点
                if (r.Node == null) return;


                if (((GCLDataSet.RelateNormRow)cGridBase_Item.Rows[cGridBase_Item.Row]["DERow"]).Type == 2)
                {
                    //添加定额节点
                    qdRow = cGridBase_Item.Rows[cGridBase_Item.Row];
                    //添加新结点 
                    newRow = r.Node.AddNode(NodeTypeEnum.LastChild, "").Row;
                    //结点级数为0
                    newRow.Node.Level = 0;
                    drr.Type = 2;
                }
                else
                {
                    // In this mode QDRow holds a grid Row, not a RelateNorm row as in bill mode.
                    qdRow = (Row)r["QDRow"];
                    //添加新结点 
                    newRow = r.Node.AddNode(NodeTypeEnum.PrevSibling, "").Row;
                    //结点级数为1
                    newRow.Node.Level = 1;
                    drr.Type = 1;
                }
            }
            //设置结点值
            newRow["No"] = listView_Item.FocusedItem.Text;
            newRow["Desc"] = listView_Item.FocusedItem.SubItems[1].Text;
            newRow["Unit"] = listView_Item.FocusedItem.SubItems[2].Text;
            newRow["formula"] =m_defaultExpress;
            newRow.IsNode = true;

            //结点对应数据行
            newRow["QDRow"] = qdRow;

            //保存到数据集中


            drr.CompID = m_baseRow.ID;
            drr.ModalNo = listView_Item.FocusedItem.Text;
            drr.Desc = listView_Item.FocusedItem.SubItems[1].Text;
            drr.Unit = listView_Item.FocusedItem.SubItems[2].Text;
            drr.Formula = m_defaultExpress;
            // PID is always 0 here, so InitData's PID=0 filter reloads these rows when their Type
            // is 2.
            drr.PID = 0;
            drr.ItemID = int.Parse(listView_Item.FocusedItem.SubItems[3].Text);
            newRow["DERow"] = drr;
            userData.RelateNorm.Rows.Add(drr);
        }

        
        private void btn_Delete_Click(object sender, EventArgs e)
        {
            DeleteItem();
        }
        /// <summary>
        /// Row below 1 means no selection or the header row. A level-0 bill in bill mode is deleted
        /// together with every norm under it. For example, with rows 1 (bill), 2 and 3 (norms), 4
        /// (bill) and row 1 selected, rows 1 to 3 are marked and then removed from 3 down to 1.
        /// </summary>
        private void DeleteItem()
        {
            if (cGridBase_Item.Row < 1) return;

            Row row = cGridBase_Item.Rows[cGridBase_Item.Row];
            GCLDataSet.RelateNormRow rr = null;
            if (IsDEModel)
            {
                //删除当前行
                rr = (GCLDataSet.RelateNormRow)cGridBase_Item.Rows[cGridBase_Item.Row]["DERow"];
                rr.Delete();
                cGridBase_Item.Rows.Remove(cGridBase_Item.Row);
            }
            else
            {
                //清单定额模式
                if (row.Node.Level == 0)
                {
                    //清单模式要删除所有子结点
                    int index = GetLastIndex(cGridBase_Item.Row);
                    // GetLastIndex gives -1 only when the selected bill is the last grid row; then
                    // only that row is removed.
                    if (index > 0)
                    {
                        //删除当前行（和下级下级）
                        for (int i = cGridBase_Item.Row; i <= index; i++)
                        {
                            cGridBase_Item.SetData(i, "QDRow", "Del");//标记删除
                        }
                        // Walking backward means removing a row never shifts the indices of rows
                        // not yet visited.
                        for (int i = cGridBase_Item.Rows.Count-1; i > 0; i--)
                        {
                            if (cGridBase_Item.GetDataString(i, "QDRow") == "Del")
                            {
                                rr = (GCLDataSet.RelateNormRow)cGridBase_Item.Rows[i]["DERow"];
                                rr.Delete();
                                cGridBase_Item.Rows.Remove(i);
                            }
                        }
                    }
                    else
                    {
                        rr = (GCLDataSet.RelateNormRow)cGridBase_Item.Rows[cGridBase_Item.Row]["DERow"];
                        rr.Delete();
                        cGridBase_Item.Rows.Remove(cGridBase_Item.Row);
                    }
                }
                else
                {
                    //删除当前行
                    rr = (GCLDataSet.RelateNormRow)cGridBase_Item.Rows[cGridBase_Item.Row]["DERow"];
                    rr.Delete();
                    cGridBase_Item.Rows.Remove(cGridBase_Item.Row);
                } 
            }
        }

        /// <summary>
        /// Opens the formula editor seeded with the cell's text. On OK the new expression is
        /// written both to the grid cell and, inside BeginEdit/EndEdit, to the row's RelateNorm
        /// Formula. The editor is disposed after either result.
        /// </summary>
        private void cGridBase_Item_CellButtonClick(object sender, RowColEventArgs e)
        {
            GCLDataSet.RelateNormRow drr = null;
            frmFormulaEdit frm = new frmFormulaEdit(userData,m_baseRow);
            frm.Express = cGridBase_Item.GetDataString(e.Row, "Formula");
            if (frm.ShowDialog() == DialogResult.OK)
            {
                cGridBase_Item.Rows[e.Row]["Formula"] = frm.Express;
                //工程表达式也要修改
                drr = (GCLDataSet.RelateNormRow)cGridBase_Item.Rows[e.Row]["DERow"];
                drr.BeginEdit();
                drr.Formula = frm.Express;
                drr.EndEdit();
            }
            frm.Dispose();
        }
          
        /// <summary>
        /// 得到工程量表达式
        /// </summary>
        private void GetExpressVar()
        {
            // Takes the first expression row of the component; a component with no expression rows
            // makes expres[0] throw.
            GCLDataSet.UCompExpressionRow[] expres = m_baseRow.GetUCompExpressionRows();
            m_defaultExpress = expres[0].ExpressionVar.ToString();
        }

        /// <summary>
        /// Adds the selected bill item in bill mode only. Nodes with ImageIndex -1 are treated as
        /// bill items; their Name is the bill ID used to look up the bill and stored as ItemID.
        /// </summary>
        private void treeView_QD_DoubleClick(object sender, EventArgs e)
        {
            string newBillNo = "";

            if (this.treeView_QD.SelectedNode == null) return;

            //清单模式
            if (!IsDEModel)
            {
                //选择清单项目，并且不是挂接子章节模式
                if (this.treeView_QD.SelectedNode.ImageIndex == -1)
                {
                    //清单模式
                    DataRow r = bnTree.GetBillRowByID(this.treeView_QD.SelectedNode.Name);
                    if (r == null) return;

                    //生成清单统一编号
                    newBillNo = GetBillNo(r["BillCode"].ToString());
                    // An empty number means the numbering dialog was cancelled, so nothing is
                    // added.
                    if (newBillNo == "") return;


                    Row newRow = null;


                    //新添结点，没有定额随便建个节点
                    //结点对应数据行
                    GCLDataSet.RelateNormRow drr = userData.RelateNorm.NewRelateNormRow();

                    drr.Type = 1;
                    drr.CompID = m_baseRow.ID;
                    drr.ModalNo = newBillNo;
                    drr.Desc = r["BillName"].ToString();
                    drr.Unit = r["BillUnit"].ToString();
                    drr.Formula = m_defaultExpress;
                    drr.PID = 0;
                    drr.ItemID = int.Parse(this.treeView_QD.SelectedNode.Name);
                    // The new bill is stored as Type 1 with PID 0 and starts with no norms. Its
                    // grid row gets DERow but no QDRow.
                    userData.RelateNorm.Rows.Add(drr);


                    //添加新行
                    newRow = cGridBase_Item.Rows.Add();
                    newRow.IsNode = true;
                    //结点级数为0
                    newRow.Node.Level = 0;
                    newRow["No"] = newBillNo;
                    newRow["Desc"] = drr.Desc;
                    newRow["Unit"] = drr.IsUnitNull() ? "" : drr.Unit;
                    newRow["Formula"] = m_defaultExpress;
                    
                    newRow["DERow"] = drr;

                }

            }
        }

        /// <summary>
        /// If no RelateNorm ModalNo in the whole table (no CompID filter) starts with the code,
        /// "001" is appended; for example, code "0101" gives "0101001". Otherwise frmCreatQD picks
        /// the number, and a cancel returns "". Single quotes are doubled so the code stays a valid
        /// Select filter literal.
        /// </summary>
        private string GetBillNo(string billNo)
        {
            string newBillNo = "";


            frmCreatQD frm = new frmCreatQD(userData);
            GCLDataSet.RelateNormRow[] rr = (GCLDataSet.RelateNormRow[])userData.RelateNorm.Select("ModalNo like '" + billNo.Replace("'", "''") + "%'");
            if (rr.Length == 0) newBillNo = billNo + "001";
            else
            {
                frm.BillNo = billNo;
                frm.Init();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    newBillNo = frm.BillNo;
                }
                frm.Dispose();
            }
            return newBillNo;
        } 
        #endregion


        /// <summary>
        /// The first click loads the trees; every click toggles the chapter panel, so a second
        /// click hides it again.
        /// </summary>
        private void btn_ReadDE_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            GetDEData();

            //显示定额
            splitContainer1.Panel1Collapsed = !splitContainer1.Panel1Collapsed;
            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// Returns the last row index of the subtree that starts at sIndex: the row before the next
        /// level-0 row, or the last row. For example, with levels 0,1,1,0,1 in rows 1 to 5, sIndex
        /// 1 gives 3 and sIndex 4 gives 5; sIndex 5, the last row, gives -1.
        /// </summary>
        private int GetLastIndex(int sIndex)
        {
            if (cGridBase_Item.Rows.Count - 1 == sIndex) return -1;
            for (int i = sIndex + 1; i < cGridBase_Item.Rows.Count; i++)
            {
                Row row = cGridBase_Item.Rows[i];
                 
                if (row.Node.Level == 0) return i-1;
            }
            return cGridBase_Item.Rows.Count - 1;
        }

        #region frmGCLDE_FormClosing

        private void frmGCLDE_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close of a modeless form is turned into Hide so the instance and its loaded
            // trees are reused; the close of a modal form ends its ShowDialog and goes through
            // (the form is not disposed), as do closes from other reasons, such as the
            // application exiting.
            if (e.CloseReason == CloseReason.UserClosing && !this.Modal)
            {
                e.Cancel = true;
                this.Hide();
            } 
        } 
        #endregion
    }
}
