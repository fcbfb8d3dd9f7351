/*
 * Lets the user pair parts from two systems and then replace each system 1 part with its paired
 * system 2 part in one batch. The find buttons ask the SysAllReplace object passed to the
 * constructor to fill the left grid (side flag 1) and the right grid (side flag 0). InitGrid sets
 * the column names that every later step reads by. The "<<" button copies the selected right-hand
 * row's name, group ID, part ID and row number into hidden columns of the selected left-hand row,
 * and ">>" blanks them again. The replace button counts the paired rows, asks for confirmation,
 * passes both grids to Replace and then empties them, so the order is: fill both grids, pair,
 * replace.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WelmeDex;
using CGCLDataService;
using C1.Win.C1FlexGrid;
using DevComponents.DotNetBar;
using PelteDor.Replace;

namespace PelteDor.Story
{
    public class frmSysAllReplace : FormBase
    {
        /// <summary>
        /// Does both the grid filling and the replacement. Only the two-argument constructor sets
        /// it, so the find and replace buttons need a form built that way.
        /// </summary>
        private SysAllReplace ReplaceBySys;     
        private GroupBox groupBox1;
        /// <summary>
        /// The left-hand list of system 1 parts, which also holds each row's pairing in hidden
        /// columns.
        /// </summary>
        private CGridBase cGridBase_Source;
        private GroupBox groupBox2;
        /// <summary>
        /// The right-hand list of system 2 parts that can be picked as replacements.
        /// </summary>
        private CGridBase cGridBase_Replace;
        private ButtonX btn_FindSour;
        private ButtonX btn_FindReplace;
        private ButtonX btn_Replace;
        private ButtonX btn_Close;
        /// <summary>
        /// Read-only by designer setting, and passed to GetCollection together with the grid and
        /// label for the same side.
        /// </summary>
        private DevComponents.DotNetBar.Controls.TextBoxX txt_SysNo1;
        private DevComponents.DotNetBar.Controls.TextBoxX txt_SysNo2;
        private ButtonX btn_Move;
        private ButtonX btn_ReMove;
        /// <summary>
        /// Placed at y = 301, below the 233-pixel-high client area, so it is not seen in the
        /// dialog; it is still passed to GetCollection.
        /// </summary>
        private Label label_sysNoId1;
        private Label label_sysNoId2;
        private Label label1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer 需要此构造函数
        /// </summary>
        public frmSysAllReplace()
        {
            // This constructor leaves ReplaceBySys null.
            InitializeComponent();
        }

        GCLDataSet userData = null;
        /// <summary>
        /// 构造函数（初始化）
        /// </summary>
        public frmSysAllReplace(SysAllReplace fgrec,GCLDataSet ds)
        {
            // Must run before InitGrid, because the grids that InitGrid configures are created
            // here.
            InitializeComponent();

            this.ReplaceBySys = fgrec;
            // The first open form is used as the owner, so this dialog stays above the main
            // window.
            this.Owner = Application.OpenForms[0];

            clsIme.SetIme(this);

            // These coordinates hold because the designer sets StartPosition to Manual; with
            // another start position Windows would pick the location.
            this.Left = 290;
            this.Top = 150;
            this.InitGrid();    //初始化grid列定义

            // userData is set after InitGrid, so InitGrid must not use it.
            this.userData = ds;
        }

        /// <summary>
        /// Rebuilds both grids as empty tables with named columns, dropping any rows they already
        /// held.
        /// </summary>
        private void InitGrid()
        {
            // The handlers are removed first and attached again at the end, so resizing the grids
            // does not fire selection events. The designer has already attached them once.
            this.cGridBase_Source.AfterSelChange -= new C1.Win.C1FlexGrid.RangeEventHandler(cGridBase_Source_AfterSelChange);
            this.cGridBase_Replace.AfterSelChange -= new C1.Win.C1FlexGrid.RangeEventHandler(cGridBase_Replace_AfterSelChange);

            #region 构件列表
            // Only the header row is kept; all data rows come from GetCollection. The "RComp" to
            // "rIndex" columns start empty and are filled by the "<<" button.
            this.cGridBase_Source.Rows.Count = 1;
            // Of the 10 columns, only 1 (part) and 2 (replacement part) stay visible; their widths
            // of 105 + 105 = 210 fit inside the 215-pixel grid.
            this.cGridBase_Source.Cols.Count = 10;

            this.cGridBase_Source.Cols[0].Width = 20;
            this.cGridBase_Source.Cols[1].Width = 105;
            this.cGridBase_Source.Cols[2].Width = 105;
            this.cGridBase_Source.Cols[3].Width = 20;
            this.cGridBase_Source.Cols[4].Width = 20;
            this.cGridBase_Source.Cols[5].Width = 20;
            this.cGridBase_Source.Cols[6].Width = 20;
            this.cGridBase_Source.Cols[7].Width = 20;
            this.cGridBase_Source.Cols[8].Width = 20;
            this.cGridBase_Source.Cols[9].Width = 20;

            this.cGridBase_Source.Cols[0].Visible = false;
            this.cGridBase_Source.Cols[3].Visible = false;
            this.cGridBase_Source.Cols[4].Visible = false;
            this.cGridBase_Source.Cols[5].Visible = false;
            this.cGridBase_Source.Cols[6].Visible = false;
            this.cGridBase_Source.Cols[7].Visible = false;
            this.cGridBase_Source.Cols[8].Visible = false;
            this.cGridBase_Source.Cols[9].Visible = false;

            // These column names are the keys that the pairing, unpairing and replace code read
            // and write. Renaming any of them breaks those lookups.
            this.cGridBase_Source.Cols[0].Name = "SCompType";
            this.cGridBase_Source.Cols[1].Name = "SComp";
            this.cGridBase_Source.Cols[2].Name = "RComp";
            this.cGridBase_Source.Cols[3].Name = "SGroupID";
            this.cGridBase_Source.Cols[4].Name = "RGroupID";
            this.cGridBase_Source.Cols[5].Name = "SCompID";
            this.cGridBase_Source.Cols[6].Name = "RCompID";
            this.cGridBase_Source.Cols[7].Name = "Replaced";
            this.cGridBase_Source.Cols[8].Name = "IDStr";
            this.cGridBase_Source.Cols[9].Name = "rIndex";

            // Captions are separate from the column names. Columns 3 and 4 show
            // "SIsGroup"/"RIsGroup", but the code looks them up as "SGroupID"/"RGroupID".
            this.cGridBase_Source.SetData(0, 0, "SCompType");
            this.cGridBase_Source.SetData(0, 1, "构件");
            this.cGridBase_Source.SetData(0, 2, "替换构件");
            this.cGridBase_Source.SetData(0, 3, "SIsGroup");
            this.cGridBase_Source.SetData(0, 4, "RIsGroup");
            this.cGridBase_Source.SetData(0, 5, "SCompID");
            this.cGridBase_Source.SetData(0, 6, "RCompID");
            this.cGridBase_Source.SetData(0, 7, "Replaced");
            this.cGridBase_Source.SetData(0, 8, "IDStr");
            this.cGridBase_Source.SetData(0, 9, "rIndex");
            #endregion

            #region 构件明细
            // The target grid has no pairing columns. Each row holds only one system 2 part, which
            // the "<<" button copies into the selected source row.
            this.cGridBase_Replace.Rows.Count = 1;
            // Only column 1 ("Comp") is visible, at 120 pixels inside the 131-pixel grid. The
            // hidden columns supply the values that "<<" copies.
            this.cGridBase_Replace.Cols.Count = 5;

            this.cGridBase_Replace.Cols[0].Width = 20;
            this.cGridBase_Replace.Cols[1].Width = 120;
            this.cGridBase_Replace.Cols[2].Width = 20;
            this.cGridBase_Replace.Cols[3].Width = 20;
            this.cGridBase_Replace.Cols[4].Width = 20;

            this.cGridBase_Replace.Cols[0].Visible = false;
            this.cGridBase_Replace.Cols[2].Visible = false;
            this.cGridBase_Replace.Cols[3].Visible = false;
            this.cGridBase_Replace.Cols[4].Visible = false;

            this.cGridBase_Replace.Cols[0].Name = "CompType";
            this.cGridBase_Replace.Cols[1].Name = "Comp";
            this.cGridBase_Replace.Cols[2].Name = "GroupID";
            this.cGridBase_Replace.Cols[3].Name = "CompID";
            this.cGridBase_Replace.Cols[4].Name = "IDStr";

            this.cGridBase_Replace.SetData(0, 0, "CompType");
            this.cGridBase_Replace.SetData(0, 1, "构件");
            this.cGridBase_Replace.SetData(0, 2, "GroupID");
            this.cGridBase_Replace.SetData(0, 3, "CompID");
            this.cGridBase_Replace.SetData(0, 4, "IDStr");
            #endregion

            // Reattached here only after both grids have been rebuilt, so these handlers are
            // attached once at the end of InitGrid.
            this.cGridBase_Source.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(cGridBase_Source_AfterSelChange);
            this.cGridBase_Replace.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(cGridBase_Replace_AfterSelChange);
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Pairs one source row with one target row by copying the target's visible name and hidden
        /// IDs. Pairing a row again overwrites its earlier pairing. Nothing stops two source rows
        /// from pairing with the same target row.
        /// </summary>
        private void btn_Move_Click(object sender, EventArgs e)
        {
            // RowSel is below 0 when no row is selected. Selecting only the header row still
            // passes this check.
            int indxSour = this.cGridBase_Source.RowSel;
            if (indxSour < 0)
            {
                MessageBox.Show("请选择系统1列表中的构件！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The right grid uses RowRange selection; when several rows are selected, only the row
            // in RowSel is used.
            int indxObj = this.cGridBase_Replace.RowSel;
            if (indxObj < 0)
            {
                MessageBox.Show("请选择系统2列表中的构件！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The hidden type columns in both grids are read with ToString(), so both cells must
            // hold values; an empty cell throws here.
            string SCompType = this.cGridBase_Source.GetData(indxSour, "SCompType").ToString();
            string ObjCompType = this.cGridBase_Replace.GetData(indxObj, "CompType").ToString();
            string ObjComp = this.cGridBase_Replace.GetData(indxObj, "Comp").ToString();
            string ObjGroupID = this.cGridBase_Replace.GetData(indxObj, "GroupID").ToString();
            string ObjCompID = this.cGridBase_Replace.GetData(indxObj, "CompID").ToString();
            // A source part may only be paired with a target part of the same type. Any other
            // pairing leaves the row unchanged.
            if (ObjCompType != SCompType)
            {
                MessageBox.Show("请选择与系统1所选构件类型相同的构件！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only the R-prefixed columns and rIndex change; SCompType, SComp, SGroupID, SCompID,
            // Replaced and IDStr keep what GetCollection wrote.
            this.cGridBase_Source.SetData(indxSour, "RComp", ObjComp);
            this.cGridBase_Source.SetData(indxSour, "RGroupID", ObjGroupID);
            this.cGridBase_Source.SetData(indxSour, "RCompID", ObjCompID);
            // This stores the target row number so that the replace step can find the paired row
            // in the system 2 grid. It stays valid only while that grid keeps its row order.
            this.cGridBase_Source.SetData(indxSour, "rIndex", indxObj);
        }

        /// <summary>
        /// Undoes a pairing for the selected source row. Unlike "&lt;&lt;", it returns silently
        /// when no row is selected.
        /// </summary>
        private void btn_ReMove_Click(object sender, EventArgs e)
        {
            int indxSour = this.cGridBase_Source.RowSel;
            if (indxSour < 0)
                return;

            // Clearing the four target columns to "" makes this row count as unpaired in the
            // replace step, which tests for empty strings.
            this.cGridBase_Source.SetData(indxSour, "RComp", "");
            this.cGridBase_Source.SetData(indxSour, "RGroupID", "");
            this.cGridBase_Source.SetData(indxSour, "RCompID", "");
            // rIndex is cleared with the rest so that an unpaired row keeps no row number pointing
            // into the right grid.
            this.cGridBase_Source.SetData(indxSour, "rIndex", "");
        }

        /// <summary>
        /// Wired to MouseDown rather than Click, so it runs as soon as any mouse button is pressed
        /// on it.
        /// </summary>
        private void btn_FindSour_MouseDown(object sender, MouseEventArgs e)
        {
            // The selection handler is detached while the grid is refilled, so rows added by
            // GetCollection do not fire AfterSelChange. It is attached again afterwards.
            this.cGridBase_Source.AfterSelChange -= new C1.Win.C1FlexGrid.RangeEventHandler(cGridBase_Source_AfterSelChange);
            // The last argument is 1 for the source side and 0 for the target side. The grid
            // layout set in InitGrid must match what GetCollection writes on each side.
            ReplaceBySys.GetCollection(txt_SysNo1, this.cGridBase_Source, this.label_sysNoId1, 1);
            this.cGridBase_Source.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(cGridBase_Source_AfterSelChange);
        }

        private void btn_FindReplace_MouseDown(object sender, MouseEventArgs e)
        {            
            this.cGridBase_Replace.AfterSelChange -= new C1.Win.C1FlexGrid.RangeEventHandler(cGridBase_Replace_AfterSelChange);
            // Flag 0 selects the target-side layout, which matches the five columns InitGrid set
            // on this grid.
            ReplaceBySys.GetCollection(txt_SysNo2, this.cGridBase_Replace, this.label_sysNoId2, 0);
            this.cGridBase_Replace.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(cGridBase_Replace_AfterSelChange);
        }

        /// <summary>
        /// Checks that at least one pairing exists, asks for confirmation, hands both grids to
        /// Replace, then clears them. Like the find buttons, it runs on MouseDown.
        /// </summary>
        private void btn_Replace_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the header row is left, so no source parts have been picked yet and nothing can
            // be replaced.
            if (this.cGridBase_Source.Rows.Count == 1)
                return;

            // Example: with three data rows where row 1 has RCompID "12", row 2 has only RGroupID
            // "5", and row 3 has both empty, the loop ends with ChangeNum = 2.
            int ChangeNum = 0;
            string RCompID = "";
            string RGroupID = "";
            // Row 0 is the fixed header row, so pairs are counted from row 1. A row counts as
            // paired when either its target part ID or its target group ID is non-empty.
            for (int i = 1; i < this.cGridBase_Source.Rows.Count; i++)
            {
                RCompID = this.cGridBase_Source.GetData(i, "RCompID").ToString();
                RGroupID = this.cGridBase_Source.GetData(i, "RGroupID").ToString();

                // A group-only pairing (empty part ID) also counts as a change.
                if (RCompID != "" || RGroupID != "")
                {
                    ChangeNum++;
                }
            }
            // ChangeNum is used only as a yes/no test here; the count itself is not shown or
            // passed on.
            if (ChangeNum == 0)
            {
                MessageBox.Show("请选择替换构件！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Cancel returns before any change, leaving all pairings in the grids as they were.
            if (MessageBox.Show("是否将系统1列表中的构件替换成所选构件？\r\n请确认！", "提示： ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;

            // Both grids are handed over whole. The source grid carries each pair's target IDs and
            // its "rIndex" row number into the target grid, so neither grid may be re-sorted or
            // refilled between pairing and this call.
            ReplaceBySys.Replace(this.cGridBase_Source, this.cGridBase_Replace);

            // Shown once Replace returns, without any check on the result; an exception from
            // Replace would skip this message and the grid clearing.
            MessageBox.Show("批量替换完成！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Both grids are cut back to the header row after replacement. Their IDs no longer
            // describe the drawing, and a second replace on them would act on stale pairs.
            this.cGridBase_Source.Rows.Count = 1;
            this.cGridBase_Replace.Rows.Count = 1;
        }

        private void cGridBase_Replace_AfterSelChange(object sender, RangeEventArgs e)
        {
        }

        private void cGridBase_Source_AfterSelChange(object sender, RangeEventArgs e)
        {
        }
        #region 系统生成代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the container built in InitializeComponent, which both grids were
            // created with; it is disposed only when called with disposing true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSysAllReplace));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txt_SysNo1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btn_FindSour = new DevComponents.DotNetBar.ButtonX();
            this.cGridBase_Source = new WelmeDex.CGridBase(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txt_SysNo2 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btn_FindReplace = new DevComponents.DotNetBar.ButtonX();
            this.cGridBase_Replace = new WelmeDex.CGridBase(this.components);
            this.btn_Replace = new DevComponents.DotNetBar.ButtonX();
            this.btn_Close = new DevComponents.DotNetBar.ButtonX();
            this.btn_Move = new DevComponents.DotNetBar.ButtonX();
            this.btn_ReMove = new DevComponents.DotNetBar.ButtonX();
            this.label_sysNoId1 = new System.Windows.Forms.Label();
            this.label_sysNoId2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_Source)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_Replace)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txt_SysNo1);
            this.groupBox1.Controls.Add(this.btn_FindSour);
            this.groupBox1.Controls.Add(this.cGridBase_Source);
            this.groupBox1.Location = new System.Drawing.Point(5, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(219, 193);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "系统1";
            // 
            // txt_SysNo1
            // 
            this.txt_SysNo1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txt_SysNo1.Border.Class = "TextBoxBorder";
            this.txt_SysNo1.Location = new System.Drawing.Point(7, 13);
            this.txt_SysNo1.Name = "txt_SysNo1";
            this.txt_SysNo1.ReadOnly = true;
            this.txt_SysNo1.Size = new System.Drawing.Size(72, 21);
            this.txt_SysNo1.TabIndex = 17;
            this.txt_SysNo1.WatermarkText = "系统编号1";
            // 
            // btn_FindSour
            // 
            this.btn_FindSour.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_FindSour.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_FindSour.Location = new System.Drawing.Point(85, 13);
            this.btn_FindSour.Name = "btn_FindSour";
            this.btn_FindSour.Size = new System.Drawing.Size(23, 20);
            this.btn_FindSour.TabIndex = 16;
            this.btn_FindSour.Text = "...";
            this.btn_FindSour.Tooltip = "选择图中构件";
            this.btn_FindSour.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_FindSour_MouseDown);
            // 
            // cGridBase_Source
            // 
            this.cGridBase_Source.ColumnInfo = "10,1,1,0,0,0,Columns:0{Width:15;}\t1{Width:100;}\t2{Width:100;}\t3{Width:100;}\t4{Wi" +
                "dth:100;}\t5{Width:100;}\t6{Width:100;}\t7{Width:100;}\t8{Width:100;}\t9{Width:100" +
                ";}\t";
            this.cGridBase_Source.DoubleValue = 0;
            this.cGridBase_Source.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.cGridBase_Source.FixedColSelected = true;
            this.cGridBase_Source.HaveGuidCol = false;
            this.cGridBase_Source.IsModifyed = false;
            this.cGridBase_Source.Location = new System.Drawing.Point(2, 40);
            this.cGridBase_Source.Name = "cGridBase_Source";
            this.cGridBase_Source.Rows.DefaultSize = 18;
            this.cGridBase_Source.Rows.MinSize = 18;
            this.cGridBase_Source.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.cGridBase_Source.Size = new System.Drawing.Size(215, 149);
            this.cGridBase_Source.StyleInfo = resources.GetString("cGridBase_Source.StyleInfo");
            this.cGridBase_Source.TabIndex = 0;
            this.cGridBase_Source.Text = "0";
            this.cGridBase_Source.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("cGridBase_Source.Tree.NodeImageCollapsed")));
            this.cGridBase_Source.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("cGridBase_Source.Tree.NodeImageExpanded")));
            this.cGridBase_Source.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.cGridBase_Source_AfterSelChange);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txt_SysNo2);
            this.groupBox2.Controls.Add(this.btn_FindReplace);
            this.groupBox2.Controls.Add(this.cGridBase_Replace);
            this.groupBox2.Location = new System.Drawing.Point(260, 1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(136, 194);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "系统2";
            // 
            // txt_SysNo2
            // 
            this.txt_SysNo2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txt_SysNo2.Border.Class = "TextBoxBorder";
            this.txt_SysNo2.Location = new System.Drawing.Point(6, 13);
            this.txt_SysNo2.Name = "txt_SysNo2";
            this.txt_SysNo2.ReadOnly = true;
            this.txt_SysNo2.Size = new System.Drawing.Size(72, 21);
            this.txt_SysNo2.TabIndex = 17;
            this.txt_SysNo2.WatermarkText = "系统编号2";
            // 
            // btn_FindReplace
            // 
            this.btn_FindReplace.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_FindReplace.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_FindReplace.Location = new System.Drawing.Point(84, 13);
            this.btn_FindReplace.Name = "btn_FindReplace";
            this.btn_FindReplace.Size = new System.Drawing.Size(23, 20);
            this.btn_FindReplace.TabIndex = 16;
            this.btn_FindReplace.Text = "...";
            this.btn_FindReplace.Tooltip = "选择图中构件";
            this.btn_FindReplace.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_FindReplace_MouseDown);
            // 
            // cGridBase_Replace
            // 
            this.cGridBase_Replace.ColumnInfo = "10,1,0,0,0,0,Columns:0{Width:15;AllowEditing:False;}\t1{Width:100;}\t2{Width:100;}" +
                "\t3{Width:100;}\t4{Width:100;}\t5{Width:100;}\t6{Width:100;}\t7{Width:100;}\t8{Widt" +
                "h:100;}\t9{Width:100;}\t";
            this.cGridBase_Replace.DoubleValue = 0;
            this.cGridBase_Replace.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.cGridBase_Replace.FixedColSelected = true;
            this.cGridBase_Replace.HaveGuidCol = false;
            this.cGridBase_Replace.IsModifyed = false;
            this.cGridBase_Replace.Location = new System.Drawing.Point(3, 40);
            this.cGridBase_Replace.Name = "cGridBase_Replace";
            this.cGridBase_Replace.Rows.DefaultSize = 18;
            this.cGridBase_Replace.Rows.MinSize = 18;
            this.cGridBase_Replace.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.cGridBase_Replace.Size = new System.Drawing.Size(131, 151);
            this.cGridBase_Replace.StyleInfo = resources.GetString("cGridBase_Replace.StyleInfo");
            this.cGridBase_Replace.TabIndex = 0;
            this.cGridBase_Replace.Text = "0";
            this.cGridBase_Replace.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("cGridBase_Replace.Tree.NodeImageCollapsed")));
            this.cGridBase_Replace.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("cGridBase_Replace.Tree.NodeImageExpanded")));
            this.cGridBase_Replace.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.cGridBase_Replace_AfterSelChange);
            // 
            // btn_Replace
            // 
            this.btn_Replace.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Replace.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_Replace.Location = new System.Drawing.Point(229, 201);
            this.btn_Replace.Name = "btn_Replace";
            this.btn_Replace.Size = new System.Drawing.Size(75, 23);
            this.btn_Replace.TabIndex = 15;
            this.btn_Replace.Text = "批量替换";
            this.btn_Replace.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_Replace_MouseDown);
            // 
            // btn_Close
            // 
            this.btn_Close.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Close.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_Close.Location = new System.Drawing.Point(314, 201);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 16;
            this.btn_Close.Text = "关闭";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // btn_Move
            // 
            this.btn_Move.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Move.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_Move.Location = new System.Drawing.Point(229, 84);
            this.btn_Move.Name = "btn_Move";
            this.btn_Move.Size = new System.Drawing.Size(25, 21);
            this.btn_Move.TabIndex = 17;
            this.btn_Move.Text = "<<";
            this.btn_Move.Click += new System.EventHandler(this.btn_Move_Click);
            // 
            // btn_ReMove
            // 
            this.btn_ReMove.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_ReMove.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_ReMove.Location = new System.Drawing.Point(229, 127);
            this.btn_ReMove.Name = "btn_ReMove";
            this.btn_ReMove.Size = new System.Drawing.Size(25, 21);
            this.btn_ReMove.TabIndex = 18;
            this.btn_ReMove.Text = ">>";
            this.btn_ReMove.Click += new System.EventHandler(this.btn_ReMove_Click);
            // 
            // label_sysNoId1
            // 
            this.label_sysNoId1.AutoSize = true;
            this.label_sysNoId1.Location = new System.Drawing.Point(79, 301);
            this.label_sysNoId1.Name = "label_sysNoId1";
            this.label_sysNoId1.Size = new System.Drawing.Size(89, 12);
            this.label_sysNoId1.TabIndex = 19;
            this.label_sysNoId1.Text = "label_sysNoId1";
            // 
            // label_sysNoId2
            // 
            this.label_sysNoId2.AutoSize = true;
            this.label_sysNoId2.Location = new System.Drawing.Point(327, 301);
            this.label_sysNoId2.Name = "label_sysNoId2";
            this.label_sysNoId2.Size = new System.Drawing.Size(89, 12);
            this.label_sysNoId2.TabIndex = 20;
            this.label_sysNoId2.Text = "label_sysNoId2";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(237, 303);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 10);
            this.label1.TabIndex = 21;
            this.label1.Text = "label1";
            // 
            // frmSysAllReplace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 233);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_sysNoId2);
            this.Controls.Add(this.label_sysNoId1);
            this.Controls.Add(this.btn_ReMove);
            this.Controls.Add(this.btn_Move);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_Replace);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSysAllReplace";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "系统批量替换";

            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.btn_Replace, 0);
            this.Controls.SetChildIndex(this.btn_Close, 0);
            this.Controls.SetChildIndex(this.btn_Move, 0);
            this.Controls.SetChildIndex(this.btn_ReMove, 0);
            this.Controls.SetChildIndex(this.label_sysNoId1, 0);
            this.Controls.SetChildIndex(this.label_sysNoId2, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_Source)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_Replace)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        } 
        #endregion
    }
}
