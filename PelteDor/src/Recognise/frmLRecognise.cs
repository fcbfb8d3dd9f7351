/*
 * Runs a drawing-recognition tool window that converts selected drawing figures one at a time or
 * all at once through a LineRecognise object. Either selection button fills AllFig, the shared
 * list of figures, and sets NowIndex, the cursor into it. The navigation and recognise buttons
 * then read both. The constructor hands the grid and the elevation box to pClass, so pClass works
 * against these live controls. The grid lists spec strings taken from pClass; clicking a CompName
 * cell offers matching components from userData, and the chosen component's ID is written back to
 * the row's compID column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WelmeDex;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Geometry;
using CGCLDataService;
using MiviTro.Professional.vdCollections;

namespace PelteDor.Recognise
{
    public class frmLRecognise : FormBase
    {
        #region ***** 创建窗体变量 *****

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comb_Distance;
        private System.Windows.Forms.ComboBox comb_Mark;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ComboBox comb_Height;
        private System.Windows.Forms.Label label1;
        private WelmeDex.CGridBase cGridBase_List;
        private System.Windows.Forms.ComboBox comb_compID;
        private DevComponents.DotNetBar.ButtonX btn_SelZone;
        private DevComponents.DotNetBar.ButtonX btn_SelGD;
        private DevComponents.DotNetBar.ButtonX btn_Next;
        private DevComponents.DotNetBar.ButtonX btn_Last;
        private DevComponents.DotNetBar.ButtonX btn_ReplaceAll;
        private DevComponents.DotNetBar.ButtonX btn_SingleReplace;
        private System.Windows.Forms.CheckBox chk_sel;
        private System.Windows.Forms.ComboBox comb_mrcompList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comb_mrcompIDList;

        ///<summary>
        ///私有全局变量, 管道识别客户端的管道识别接口
        ///</summary>
        LineRecognise pClass;

        ///<summary>
        ///私有全局变量,GarlaZa控件
        ///</summary>
        MiviTroBaseControl vDraw;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        /// 
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Data set queried for component property rows whose Value equals a grid spec or starts
        /// with the annotation prefix.
        /// </summary>
        GCLDataSet userData = null;

        /// <summary>
        /// Figures currently being stepped through; null until a selection button has run, and
        /// replaced by each selection.
        /// </summary>
        MiviTro.Professional.vdCollections.vdSelection AllFig = null;

        /// <summary>
        /// Spec strings copied from pClass.pHeads after entity selection, shown one per grid row.
        /// </summary>
        System.Collections.ArrayList Allheads = new System.Collections.ArrayList();

        //计数变量
        int NowIndex = -1;


        #endregion

        #region ***** 设计器生成的代码 *****

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLRecognise));
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comb_Distance = new System.Windows.Forms.ComboBox();
            this.comb_Mark = new System.Windows.Forms.ComboBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.comb_Height = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cGridBase_List = new WelmeDex.CGridBase(this.components);
            this.comb_compID = new System.Windows.Forms.ComboBox();
            this.btn_SelZone = new DevComponents.DotNetBar.ButtonX();
            this.btn_SelGD = new DevComponents.DotNetBar.ButtonX();
            this.btn_Next = new DevComponents.DotNetBar.ButtonX();
            this.btn_Last = new DevComponents.DotNetBar.ButtonX();
            this.btn_ReplaceAll = new DevComponents.DotNetBar.ButtonX();
            this.btn_SingleReplace = new DevComponents.DotNetBar.ButtonX();
            this.chk_sel = new System.Windows.Forms.CheckBox();
            this.comb_mrcompList = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comb_mrcompIDList = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_List)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "标注距离";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "标注前缀";
            // 
            // comb_Distance
            // 
            this.comb_Distance.FormattingEnabled = true;
            this.comb_Distance.Items.AddRange(new object[] {
            "200",
            "300",
            "400",
            "500",
            "600",
            "800"});
            this.comb_Distance.Location = new System.Drawing.Point(58, 29);
            this.comb_Distance.Name = "comb_Distance";
            this.comb_Distance.Size = new System.Drawing.Size(53, 20);
            this.comb_Distance.TabIndex = 7;
            this.comb_Distance.SelectedIndexChanged += new System.EventHandler(this.comb_Distance_SelectedIndexChanged);
            this.comb_Distance.TextChanged += new System.EventHandler(this.comb_Distance_TextChanged);
            // 
            // comb_Mark
            // 
            this.comb_Mark.FormattingEnabled = true;
            this.comb_Mark.Items.AddRange(new object[] {
            "DN",
            "De"});
            this.comb_Mark.Location = new System.Drawing.Point(58, 6);
            this.comb_Mark.Name = "comb_Mark";
            this.comb_Mark.Size = new System.Drawing.Size(53, 20);
            this.comb_Mark.TabIndex = 6;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(26, 253);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 21);
            this.textBox1.TabIndex = 16;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(2, 212);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(309, 14);
            this.progressBar1.TabIndex = 18;
            this.progressBar1.Visible = false;
            // 
            // comb_Height
            // 
            this.comb_Height.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comb_Height.FormattingEnabled = true;
            this.comb_Height.Items.AddRange(new object[] {
            "2500"});
            this.comb_Height.Location = new System.Drawing.Point(58, 52);
            this.comb_Height.Name = "comb_Height";
            this.comb_Height.Size = new System.Drawing.Size(53, 20);
            this.comb_Height.TabIndex = 21;
            this.comb_Height.SelectedIndexChanged += new System.EventHandler(this.comb_Height_SelectedIndexChanged);
            this.comb_Height.TextChanged += new System.EventHandler(this.comb_Height_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 22;
            this.label1.Text = "管线标高";
            // 
            // cGridBase_List
            // 
            this.cGridBase_List.ColumnInfo = resources.GetString("cGridBase_List.ColumnInfo");
            this.cGridBase_List.DoubleValue = 0D;
            this.cGridBase_List.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.cGridBase_List.FixedColSelected = true;
            this.cGridBase_List.HaveGuidCol = false;
            this.cGridBase_List.IsModifyed = true;
            this.cGridBase_List.Location = new System.Drawing.Point(2, 75);
            this.cGridBase_List.Name = "cGridBase_List";
            this.cGridBase_List.Rows.DefaultSize = 18;
            this.cGridBase_List.Rows.MinSize = 21;
            this.cGridBase_List.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.cGridBase_List.Size = new System.Drawing.Size(237, 135);
            this.cGridBase_List.StyleInfo = resources.GetString("cGridBase_List.StyleInfo");
            this.cGridBase_List.TabIndex = 23;
            this.cGridBase_List.Text = "0";
            this.cGridBase_List.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("cGridBase_List.Tree.NodeImageCollapsed")));
            this.cGridBase_List.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("cGridBase_List.Tree.NodeImageExpanded")));
            this.cGridBase_List.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.cGridBase_List_AfterEdit);
            this.cGridBase_List.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cGridBase_List_MouseDown);
            // 
            // comb_compID
            // 
            this.comb_compID.FormattingEnabled = true;
            this.comb_compID.Location = new System.Drawing.Point(189, 254);
            this.comb_compID.Name = "comb_compID";
            this.comb_compID.Size = new System.Drawing.Size(65, 20);
            this.comb_compID.TabIndex = 24;
            // 
            // btn_SelZone
            // 
            this.btn_SelZone.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SelZone.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_SelZone.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_SelZone.Location = new System.Drawing.Point(244, 33);
            this.btn_SelZone.Name = "btn_SelZone";
            this.btn_SelZone.Size = new System.Drawing.Size(67, 23);
            this.btn_SelZone.TabIndex = 26;
            this.btn_SelZone.Text = "选择区域";
            this.btn_SelZone.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_SelZone_MouseDown);
            // 
            // btn_SelGD
            // 
            this.btn_SelGD.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SelGD.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_SelGD.Location = new System.Drawing.Point(245, 7);
            this.btn_SelGD.Name = "btn_SelGD";
            this.btn_SelGD.Size = new System.Drawing.Size(66, 23);
            this.btn_SelGD.TabIndex = 25;
            this.btn_SelGD.Text = "选择实体";
            this.btn_SelGD.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_SelGD_MouseDown);
            // 
            // btn_Next
            // 
            this.btn_Next.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Next.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Next.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Next.Location = new System.Drawing.Point(244, 128);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(67, 23);
            this.btn_Next.TabIndex = 28;
            this.btn_Next.Text = "下一处";
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // btn_Last
            // 
            this.btn_Last.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Last.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Last.Location = new System.Drawing.Point(245, 99);
            this.btn_Last.Name = "btn_Last";
            this.btn_Last.Size = new System.Drawing.Size(66, 23);
            this.btn_Last.TabIndex = 27;
            this.btn_Last.Text = "上一处";
            this.btn_Last.Click += new System.EventHandler(this.btn_Last_Click);
            // 
            // btn_ReplaceAll
            // 
            this.btn_ReplaceAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_ReplaceAll.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_ReplaceAll.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_ReplaceAll.Location = new System.Drawing.Point(245, 185);
            this.btn_ReplaceAll.Name = "btn_ReplaceAll";
            this.btn_ReplaceAll.Size = new System.Drawing.Size(67, 23);
            this.btn_ReplaceAll.TabIndex = 30;
            this.btn_ReplaceAll.Text = "全部识别";
            this.btn_ReplaceAll.Click += new System.EventHandler(this.btn_ReplaceAll_Click);
            // 
            // btn_SingleReplace
            // 
            this.btn_SingleReplace.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SingleReplace.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_SingleReplace.Location = new System.Drawing.Point(245, 157);
            this.btn_SingleReplace.Name = "btn_SingleReplace";
            this.btn_SingleReplace.Size = new System.Drawing.Size(66, 23);
            this.btn_SingleReplace.TabIndex = 29;
            this.btn_SingleReplace.Text = "单个识别";
            this.btn_SingleReplace.Click += new System.EventHandler(this.btn_SingleReplace_Click);
            // 
            // chk_sel
            // 
            this.chk_sel.AutoSize = true;
            this.chk_sel.Checked = true;
            this.chk_sel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_sel.Location = new System.Drawing.Point(5, 0);
            this.chk_sel.Name = "chk_sel";
            this.chk_sel.Size = new System.Drawing.Size(15, 14);
            this.chk_sel.TabIndex = 31;
            this.chk_sel.UseVisualStyleBackColor = true;
            this.chk_sel.CheckedChanged += new System.EventHandler(this.chk_sel_CheckedChanged);
            // 
            // comb_mrcompList
            // 
            this.comb_mrcompList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb_mrcompList.DropDownWidth = 150;
            this.comb_mrcompList.FormattingEnabled = true;
            this.comb_mrcompList.Location = new System.Drawing.Point(7, 36);
            this.comb_mrcompList.Name = "comb_mrcompList";
            this.comb_mrcompList.Size = new System.Drawing.Size(102, 20);
            this.comb_mrcompList.TabIndex = 32;
            this.comb_mrcompList.SelectedIndexChanged += new System.EventHandler(this.comb_mrcompList_SelectedIndexChanged);
            this.comb_mrcompList.DropDown += new System.EventHandler(this.comb_mrcompList_DropDown);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.comb_mrcompList);
            this.groupBox1.Controls.Add(this.chk_sel);
            this.groupBox1.Location = new System.Drawing.Point(116, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(120, 65);
            this.groupBox1.TabIndex = 33;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "  无标注管径";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 33;
            this.label4.Text = "默认规格";
            // 
            // comb_mrcompIDList
            // 
            this.comb_mrcompIDList.FormattingEnabled = true;
            this.comb_mrcompIDList.Location = new System.Drawing.Point(197, 299);
            this.comb_mrcompIDList.Name = "comb_mrcompIDList";
            this.comb_mrcompIDList.Size = new System.Drawing.Size(57, 20);
            this.comb_mrcompIDList.TabIndex = 34;
            // 
            // frmLRecognise
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(314, 229);
            this.Controls.Add(this.comb_mrcompIDList);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_ReplaceAll);
            this.Controls.Add(this.btn_SingleReplace);
            this.Controls.Add(this.btn_Next);
            this.Controls.Add(this.btn_Last);
            this.Controls.Add(this.btn_SelZone);
            this.Controls.Add(this.btn_SelGD);
            this.Controls.Add(this.comb_compID);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comb_Height);
            this.Controls.Add(this.cGridBase_List);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comb_Distance);
            this.Controls.Add(this.comb_Mark);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLRecognise";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "管道识别";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmLRecognise_FormClosed);
            this.Controls.SetChildIndex(this.comb_Mark, 0);
            this.Controls.SetChildIndex(this.comb_Distance, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.textBox1, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.Controls.SetChildIndex(this.cGridBase_List, 0);
            this.Controls.SetChildIndex(this.comb_Height, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.comb_compID, 0);
            this.Controls.SetChildIndex(this.btn_SelGD, 0);
            this.Controls.SetChildIndex(this.btn_SelZone, 0);
            this.Controls.SetChildIndex(this.btn_Last, 0);
            this.Controls.SetChildIndex(this.btn_Next, 0);
            this.Controls.SetChildIndex(this.btn_SingleReplace, 0);
            this.Controls.SetChildIndex(this.btn_ReplaceAll, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.comb_mrcompIDList, 0);
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_List)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region ***** 创建窗体 *****

        /// <summary>
        /// 构造函数
        /// </summary>
        public frmLRecognise(LineRecognise cpClass, MiviTroBaseControl Draw, GCLDataSet data)
        {
            // The collaborators are stored before InitializeComponent, but pClass is only given
            // controls after it, because the controls do not exist until then.
            pClass = cpClass;
            vDraw = Draw;
            userData = data;

            // These coordinates take effect because the designer sets StartPosition to Manual.
            this.Left = 280;
            this.Top = 130;

            //初始化窗体
            InitializeComponent();

            //给管道识别业务类的控件变量赋初值
            pClass.VsfGrid = cGridBase_List;
            // Must follow InitializeComponent; assigning earlier would hand pClass null controls.
            pClass.CombHeight = comb_Height;

            // Selecting defaults raises the TextChanged handlers, but the picked values ("DN",
            // "300", "2500") pass their checks, so no message appears.
            InitForm();

            // Owned by the first open form, so this TopMost tool window stays with that window.
            this.Owner = Application.OpenForms[0];
            clsIme.SetIme(this);

            //初始化Grid
            InitGrid();

        }
         

        private void InitForm()
        {
            // With the six designer items, index 1 selects "300", the same value the distance
            // handler falls back to.
            if (comb_Mark.Items.Count > 0)
                comb_Mark.SelectedIndex = 0;
            if (comb_Distance.Items.Count > 2)
                comb_Distance.SelectedIndex = 1;
            if (comb_Height.Items.Count > 0)
                comb_Height.SelectedIndex = 0;
        }

        /// <summary>
        /// Leaves the grid untouched when there are no specs; otherwise it cuts the grid back to
        /// the header row before adding one row per spec, so repeated selections do not stack rows.
        /// </summary>
        void ListSpec()
        {
            if (Allheads.Count == 0) return;
            cGridBase_List.Rows.Count = 1;
            C1.Win.C1FlexGrid.Row row = null;
            for (int i = 0; i < Allheads.Count; i++)
            {
                row = cGridBase_List.Rows.Add();
                row["Spec"] = (string)Allheads[i];
            }
        }
        private void comb_Distance_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Removes the rectangle pClass drew and cancels any drawing command still waiting for
        /// input, so closing mid-selection leaves no pending pick.
        /// </summary>
        private void frmLRecognise_FormClosed(object sender, FormClosedEventArgs e)
        {
            pClass.RemoveRect();
            vDraw.ActiveDocument.CommandAction.Cancel();
        }

        private void comb_Height_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// An empty or non-numeric entry is reset to "300". That reset raises TextChanged again,
        /// but "300" is numeric, so the handler stops after one pass. This keeps double.Parse(dis)
        /// in the button handlers from failing.
        /// </summary>
        private void comb_Distance_TextChanged(object sender, EventArgs e)
        {
            string str = comb_Distance.Text;
            if (str == "")
            {
                comb_Distance.Text = "300";
            }
            else if (!(CheckIsNumb(str)))
            {
                MessageBox.Show("请输入数字!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                comb_Distance.Text = "300";
            }
            else
            {
 
            }
        }

        /// <summary>
        /// Elevation may be negative, so a lone "-" is let through as a partial entry; typing "-5"
        /// passes through "-" and then "-5", which parses. Anything else non-numeric is reset to
        /// "2500".
        /// </summary>
        private void comb_Height_TextChanged(object sender, EventArgs e)
        {
            string str = comb_Height.Text;
            if (str == "")
            {
                comb_Height.Text = "2500";
            }
            else if (str =="-")
            {
                return;
            }
            else if (!(CheckIsNumb(str)))
            {
                MessageBox.Show("请输入数字!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                comb_Height.Text = "2500";
            }
            else
            {
                
            }
        }

        /// <summary>
        /// Uses double.Parse with the current culture and turns any exception into false; "2500"
        /// and "-1.5" give true, "abc" gives false.
        /// </summary>
        private bool CheckIsNumb(string destring)
        {
            if (destring == "")
            {
                return false;
            }
            else
            {
                try
                {
                    double OK = double.Parse(destring);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Keeps only the header row and assumes the column layout from the resource has at least
        /// five columns; columns 3 and 4 stay in the data but are hidden.
        /// </summary>
        private void InitGrid()
        {
            cGridBase_List.Rows.Count = 1;
            this.cGridBase_List.Cols[0].Width = 10;
            this.cGridBase_List.Cols[1].Width = 60;
            this.cGridBase_List.Cols[2].Width = 150;
            this.cGridBase_List.Cols[3].Width = 60;
            this.cGridBase_List.Cols[4].Width = 60;

            this.cGridBase_List.Cols[3].Visible = false;
            this.cGridBase_List.Cols[4].Visible = false;
        }

        /// <summary>
        /// The row's dropdown and comb_compID are cleared first, so a click on any column other
        /// than CompName leaves the row without choices.
        /// </summary>
        private void cGridBase_List_MouseDown(object sender, MouseEventArgs e)
        {
            int ROW = cGridBase_List.RowSel;
            int COL = cGridBase_List.ColSel;
            if (ROW < 0) return;

            C1.Win.C1FlexGrid.Row row = cGridBase_List.Rows[ROW];
            row.ComboList = "";
            comb_compID.Items.Clear();

            C1.Win.C1FlexGrid.Column col = cGridBase_List.Cols[COL];
            if (col.Name != "CompName")
                return;

            string spec = cGridBase_List.GetDataString(ROW, "Spec");

            // The spec is quoted with doubled single quotes so a spec containing an apostrophe
            // still forms a valid Select filter.
            GCLDataSet.UCompPropertyRow[] UCompPropertyRows = (GCLDataSet.UCompPropertyRow[])userData.UCompProperty.Select("Value='" + (spec ?? "").Replace("'", "''") + "'");
            if (UCompPropertyRows.Length==0)
                return;
            GCLDataSet.UBaseDataRow BaseDataRow = null;
            // The leading "| " gives the cell a blank first choice. Names are appended in the same
            // order as IDs go into comb_compID, so a name's position matches its ID's index. Two
            // matches P1 and P2 give "| |P1|P2" and IDs [id1, id2].
            string comblist = "| ";
            foreach (GCLDataSet.UCompPropertyRow ucprow in UCompPropertyRows)
            {
                BaseDataRow = ucprow.UBaseDataRow;
                if (BaseDataRow == null)
                    continue;
                if (!BaseDataRow.CompTemplateRow.Code.StartsWith("A01"))
                    continue;
                // Only templates whose Code starts with "A01" and whose shapeType is not 1 (the
                // point shape) are offered.
                if (BaseDataRow.CompTemplateRow.shapeType == 1)  //点
                    continue;
                comblist = comblist + "|" + BaseDataRow.Name.ToString();
                comb_compID.Items.Add(BaseDataRow.ID.ToString());
                
            }
            row.ComboList = comblist;

        }

        /// <summary>
        /// Runs only for column 2. It rebuilds the name list from the row's ComboList, dropping
        /// blank pieces, so indexes line up with comb_compID. For "| |P1|P2", splitting gives "", "
        /// ", "P1", "P2"; the blanks are dropped, leaving [P1, P2]. Picking P2 gives index 1, and
        /// id2 is stored in compID. A name not in the list gives -1, so compID is set to empty.
        /// Duplicate names resolve to the first one.
        /// </summary>
        private void cGridBase_List_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Col != 2) return;
            if (comb_compID.Items.Count == 0) return;
            comb_compID.Text = "";
            ComboBox combCom = new ComboBox();
            string compName = cGridBase_List.GetDataString(e.Row, e.Col);
            string list=cGridBase_List.Rows[e.Row].ComboList.ToString() ;
            string[] strlist=list.Split('|');
            foreach (string str in strlist)
            {
                if (str.Trim() != "")
                    combCom.Items.Add(str);
            }
            int index = combCom.Items.IndexOf(compName);
            comb_compID.SelectedIndex =index;
            cGridBase_List.SetData(e.Row, "compID", comb_compID.Text.Trim());
        }

        /// <summary>
        /// Needs a prefix and a distance. NowIndex goes by ref so pClass can reset the cursor.
        /// AllFig, the count shown in textBox1, Allheads and the grid are then refreshed from
        /// pClass.
        /// </summary>
        private void btn_SelGD_MouseDown(object sender, MouseEventArgs e)
        {
            string mark = comb_Mark.Text;
            string dis = comb_Distance.Text;
            if (mark == "" || dis == "")
            {
                MessageBox.Show("请选择标注前缀和标注距离!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            AllFig = null;
            pClass.GetFiguresFromVDraw(mark, double.Parse(dis), ref NowIndex);
            AllFig = pClass.figures;
            if (AllFig != null)
                textBox1.Text = AllFig.Count.ToString();
            Allheads = pClass.pHeads;
            ListSpec();
     
        }

        /// <summary>
        /// The cursor starts at 0 only when the zone yields figures. Otherwise it is -1, which
        /// makes the navigation and single-recognise buttons do nothing.
        /// </summary>
        private void btn_SelZone_MouseDown(object sender, MouseEventArgs e)
        {
            AllFig = null;
            AllFig = pClass.GetFiguresZone();

            if (AllFig == null)
            {
                NowIndex = -1;
            }
            else if (AllFig.Count > 0)
                NowIndex = 0;
            else
                NowIndex = -1;
        }

        /// <summary>
        /// Steps backward and wraps from 0 to the last figure. With three figures, pressing at
        /// index 0 moves to 2 and shows the last-item message.
        /// </summary>
        private void btn_Last_Click(object sender, EventArgs e)
        {
            if (AllFig == null) return;
            if (NowIndex == -1) return;
            if (NowIndex == 0)
                NowIndex = AllFig.Count - 1;
            else
                NowIndex--;
            pClass.MovePoint(AllFig[NowIndex]);
            vDraw.Redraw();

            if (NowIndex == AllFig.Count - 1)
                MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Steps forward and wraps from the last figure to 0. The message appears whenever the new
        /// position is the last one, e.g. moving from 1 to 2 of three.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            if (AllFig == null) return;
            if (NowIndex == -1) return;
            if (NowIndex == AllFig.Count - 1)
                NowIndex = 0;
            else
                NowIndex++;
            pClass.MovePoint(AllFig[NowIndex]);
            vDraw.Redraw();

            if (NowIndex == AllFig.Count - 1)
                MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// Converts the figure under the cursor, then advances it with wraparound. The elevation h
        /// is only checked here; pClass was handed comb_Height directly. With three figures,
        /// converting index 2 sets the cursor to 0 and shows the message instead of moving the
        /// view.
        /// </summary>
        private void btn_SingleReplace_Click(object sender, EventArgs e)
        {
            if (AllFig == null) return;
            if (NowIndex == -1) return;

            string mark = comb_Mark.Text;
            string dis = comb_Distance.Text;
            string h = comb_Height.Text;
            if (mark == "" || dis == "")
            {
                MessageBox.Show("请选择标注前缀和标注距离!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (h == "" || h == "-")
            {
                MessageBox.Show("请输入标高!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            vdFigure fig = AllFig[NowIndex];

            pClass.DrawbyRef(fig, mark, double.Parse(dis));
            
            int drawIndex = NowIndex;
            if (NowIndex == AllFig.Count - 1)
                NowIndex = 0;
            else
                NowIndex++;

            if (drawIndex == AllFig.Count - 1)
                MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                pClass.MovePoint(AllFig[NowIndex]);
            vDraw.Redraw();
        }

        /// <summary>
        /// When chk_sel is checked, a default component must be chosen first. Each figure is
        /// converted in turn, and the progress bar maximum equals the figure count, so it fills
        /// exactly. The Undo begin/end pair inside PushEnable/PopEnable groups all the conversions
        /// into one undo step.
        /// </summary>
        private void btn_ReplaceAll_Click(object sender, EventArgs e)
        {
            if (AllFig == null) 
                return;
            if (AllFig.Count == 0) 
                return;
            string mark = comb_Mark.Text;
            string dis = comb_Distance.Text;
            string h = comb_Height.Text;
            if (mark == "" || dis == "")
            {
                MessageBox.Show("请选择标注前缀和标注距离!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (h == "" || h == "-")
            {
                MessageBox.Show("请输入标高!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (this.chk_sel.Checked)
            {
                if (comb_mrcompList.Text == "")
                {
                    MessageBox.Show("请选择无标记管径默认的构件！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }

            progressBar1.Value = 0;
            progressBar1.Maximum=AllFig.Count;
            progressBar1.Visible = true ;
            vDraw.ActiveDocument.UndoHistory.PushEnable(true);
            vDraw.ActiveDocument.CommandAction.Undo("begin");
            foreach (vdFigure fig in AllFig)
            {
                pClass.DrawbyRef(fig, mark, double.Parse(dis));
                progressBar1.Value += 1;
                progressBar1.Update();
            }
            vDraw.ActiveDocument.CommandAction.Undo("end");
            vDraw.ActiveDocument.UndoHistory.PopEnable();
            progressBar1.Visible = false;
            vDraw.Redraw();
        }

        private void txt_Command_KeyDown(object sender, KeyEventArgs e)
        {
            MessageBox.Show("dfds");
        }


        private void txt_Command_KeyPress(object sender, KeyPressEventArgs e)
        {
            MessageBox.Show("dfds");
        }

        /// <summary>
        /// Unchecking clears and disables the default-component list, which also lifts the
        /// ReplaceAll requirement that it be filled.
        /// </summary>
        private void chk_sel_CheckedChanged(object sender, EventArgs e)
        {
            if (!chk_sel.Checked)
            {
                comb_mrcompList.Text = "";
                comb_mrcompList.Enabled = false;
            }
            else
            {
                comb_mrcompList.Enabled = true;
            }
        }



        /// <summary>
        /// Lets callers outside the form read whether a default component is in use for figures
        /// without an annotation.
        /// </summary>
        public bool MRChk
        {
            get
            {
                return this.chk_sel.Checked;
            }
        }
        /// <summary>
        /// Returns the ID from the list that follows comb_mrcompList by index, not the displayed
        /// name.
        /// </summary>
        public string MRCompID
        {
            get
            {
                return this.comb_mrcompIDList.Text;
            }
        }

        /// <summary>
        /// Rebuilt every time the list opens, which drops any earlier selection. The LIKE filter
        /// matches values that start with the prefix, so "DN" matches "DN100". It uses the same A01
        /// and non-point filters as the grid, and names and IDs are added in lockstep.
        /// </summary>
        private void comb_mrcompList_DropDown(object sender, EventArgs e)
        {
            comb_mrcompList.Items.Clear();
            comb_mrcompIDList.Items.Clear();
            string mark=this.comb_Mark.Text;
            if (mark == "")
            {
                MessageBox.Show("请选择标记！");
                return;
            }
            GCLDataSet.UCompPropertyRow[] UCompPropertyRows=(GCLDataSet.UCompPropertyRow[])userData.UCompProperty.Select("Value  like'" + mark.Replace("'", "''") + "%'");
            if (UCompPropertyRows.Length == 0)
                return; 
            GCLDataSet.UBaseDataRow BaseDataRow = null;
            foreach (GCLDataSet.UCompPropertyRow ucprow in UCompPropertyRows)
            {
                BaseDataRow = ucprow.UBaseDataRow;
                if (BaseDataRow == null)
                    continue;
                if (!BaseDataRow.CompTemplateRow.Code.StartsWith("A01"))
                    continue;
                if (BaseDataRow.CompTemplateRow.shapeType == 1)  //点
                    continue;
                comb_mrcompList.Items.Add(BaseDataRow.Name.ToString());
                comb_mrcompIDList.Items.Add(BaseDataRow.ID.ToString());

            }

        }

        /// <summary>
        /// Mirrors the name selection onto the ID list, which works only because both lists were
        /// filled in the same order.
        /// </summary>
        private void comb_mrcompList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comb_mrcompList.SelectedIndex > -1)
                comb_mrcompIDList.SelectedIndex = comb_mrcompList.SelectedIndex;
        }

        #endregion

    }
}
