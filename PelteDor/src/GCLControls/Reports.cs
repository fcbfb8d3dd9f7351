/*
 * Shows quantity reports in a hosted AxCell spreadsheet control. A report-type tree on the left
 * drives everything. Selecting a node rebuilds the detail tree (floors with their pictures, or the
 * system-code hierarchy) and resets the layout options in comb_Parame when the report type
 * changes. It then opens the matching .cll template from the program's report folder and
 * dispatches by node text to a per-report fill method. Fill methods read the typed GCLDataSet
 * tables or run grouped SQL through GetDataSetBySql against the project file, append rows at the
 * bottom of the sheet, merge repeated cells and write a title into row 3. The DataSet setter must
 * run before any report is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using CGCLDataService;
using System.IO;
using CProjectManage;

namespace GCLControls
{
    /// <summary>
    /// Left side is an expandable panel holding tree_Floors (report types) above a collapsible tab
    /// with tree_Detail. Right side is the toolbar bar1 over panel1, which hosts the cell control
    /// created in the constructor.
    /// </summary>
    public class Reports : UserControl
    {
        /// <summary>
        /// Builds the designer layout first, because panel1 must exist before the cell control can
        /// be added to it and docked to fill it. The ISupportInitialize Begin/EndInit pair brackets
        /// the ActiveX setup in the same way the designer does for its own controls.
        /// </summary>
        public Reports()
        {
            InitializeComponent();
            // Starts as an empty conversion table, so GetUnitConVal returns 1 for every unit until
            // InitTree calls ReadUnitConverXml and replaces it.
            unitConvert = new PelteDor.Reports.UnitConvert.UnitConvertDataTable();
            m_ReportCell = new AxCELL50Lib.AxCell();
            ((System.ComponentModel.ISupportInitialize)(m_ReportCell)).BeginInit();            
            this.panel1.Controls.Add(m_ReportCell);
            m_ReportCell.Dock   = System.Windows.Forms.DockStyle.Fill;
            ((System.ComponentModel.ISupportInitialize)(m_ReportCell)).EndInit();

            // The cell is logged in and localized right after creation, before any template is
            // opened or written to. Both calls pass fixed values.
            m_ReportCell.Login("LICENSE_USER", "LICENSE_ID", "LICENSE_SERIAL");
            m_ReportCell.LocalizeControl(2052);
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Only the designer container is disposed here. The cell control is a child of panel1, so
        /// it is disposed with the rest of the control tree by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. The report-type nodes it adds to tree_Floors are placeholders
        /// that InitTree clears and replaces. It also sets the start state the rest of the class
        /// relies on. The detail pane (splitContainer2.Panel2) starts collapsed until
        /// InitTreeDetail opens it, and comb_Parame starts hidden until InitSQLParame fills it. The
        /// print-settings, regenerate and settings buttons stay hidden. All event handlers are
        /// first attached here; InitSQLParame later detaches and reattaches the combo handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("地下二层");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("首层");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("二层");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("工程量明细表", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3});
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("节点8");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("节点9");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("节点10");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("节点11");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("工程量汇总表", new System.Windows.Forms.TreeNode[] {
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8});
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("节点12");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("节点13");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("节点14");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("节点15");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("工程类汇总明细表", new System.Windows.Forms.TreeNode[] {
            treeNode10,
            treeNode11,
            treeNode12,
            treeNode13});
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("节点16");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("节点17");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("节点18");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("楼层工程量汇总表", new System.Windows.Forms.TreeNode[] {
            treeNode15,
            treeNode16,
            treeNode17});
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("节点19");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("节点20");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("节点21");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("节点22");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("系统工程类汇总表", new System.Windows.Forms.TreeNode[] {
            treeNode19,
            treeNode20,
            treeNode21,
            treeNode22});
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("节点2");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("节点3");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("定额工程量明细表", new System.Windows.Forms.TreeNode[] {
            treeNode24,
            treeNode25});
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("节点4");
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("节点5");
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("定额工程量汇总表", new System.Windows.Forms.TreeNode[] {
            treeNode27,
            treeNode28});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Reports));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.expandablePanel1 = new DevComponents.DotNetBar.ExpandablePanel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tree_Floors = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabControl2 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.tree_Detail = new System.Windows.Forms.TreeView();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.tabItem_Detail = new DevComponents.DotNetBar.TabItem(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btn_Open = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Save = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Print = new DevComponents.DotNetBar.ButtonItem();
            this.btn_PrintSet = new DevComponents.DotNetBar.ButtonItem();
            this.btn_ExportExcel = new DevComponents.DotNetBar.ButtonItem();
            this.btn_XYLocation = new DevComponents.DotNetBar.ButtonItem();
            this.btn_ReQuery = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
            this.comb_Parame = new DevComponents.DotNetBar.ComboBoxItem();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label_CombRemark = new DevComponents.DotNetBar.LabelItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.expandablePanel1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl2)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.expandablePanel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.bar1);
            this.splitContainer1.Size = new System.Drawing.Size(875, 638);
            this.splitContainer1.SplitterDistance = 233;
            this.splitContainer1.TabIndex = 0;
            // 
            // expandablePanel1
            // 
            this.expandablePanel1.CanvasColor = System.Drawing.SystemColors.Control;
            this.expandablePanel1.CollapseDirection = DevComponents.DotNetBar.eCollapseDirection.LeftToRight;
            this.expandablePanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expandablePanel1.Controls.Add(this.splitContainer2);
            this.expandablePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expandablePanel1.Location = new System.Drawing.Point(0, 0);
            this.expandablePanel1.Name = "expandablePanel1";
            this.expandablePanel1.Size = new System.Drawing.Size(233, 638);
            this.expandablePanel1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expandablePanel1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanel1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expandablePanel1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expandablePanel1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandablePanel1.Style.GradientAngle = 90;
            this.expandablePanel1.TabIndex = 1;
            this.expandablePanel1.TitleHeight = 24;
            this.expandablePanel1.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
            this.expandablePanel1.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanel1.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanel1.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expandablePanel1.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandablePanel1.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expandablePanel1.TitleStyle.GradientAngle = 90;
            this.expandablePanel1.TitleText = "报表汇总";
            this.expandablePanel1.ExpandedChanging += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandablePanel1_ExpandedChanging);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 24);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tree_Floors);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.tabControl2);
            this.splitContainer2.Panel2Collapsed = true;
            this.splitContainer2.Size = new System.Drawing.Size(233, 614);
            this.splitContainer2.SplitterDistance = 307;
            this.splitContainer2.TabIndex = 1;
            // 
            // tree_Floors
            // 
            this.tree_Floors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tree_Floors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree_Floors.FullRowSelect = true;
            this.tree_Floors.HideSelection = false;
            this.tree_Floors.ImageIndex = 0;
            this.tree_Floors.ImageList = this.imageList1;
            this.tree_Floors.Location = new System.Drawing.Point(0, 0);
            this.tree_Floors.Name = "tree_Floors";
            treeNode1.Name = "节点5";
            treeNode1.Text = "地下二层";
            treeNode2.Name = "节点6";
            treeNode2.Text = "首层";
            treeNode3.Name = "节点7";
            treeNode3.Text = "二层";
            treeNode4.Name = "节点0";
            treeNode4.Text = "工程量明细表";
            treeNode5.Name = "节点8";
            treeNode5.Text = "节点8";
            treeNode6.Name = "节点9";
            treeNode6.Text = "节点9";
            treeNode7.Name = "节点10";
            treeNode7.Text = "节点10";
            treeNode8.Name = "节点11";
            treeNode8.Text = "节点11";
            treeNode9.Name = "节点1";
            treeNode9.Text = "工程量汇总表";
            treeNode10.Name = "节点12";
            treeNode10.Text = "节点12";
            treeNode11.Name = "节点13";
            treeNode11.Text = "节点13";
            treeNode12.Name = "节点14";
            treeNode12.Text = "节点14";
            treeNode13.Name = "节点15";
            treeNode13.Text = "节点15";
            treeNode14.Name = "节点2";
            treeNode14.Text = "工程类汇总明细表";
            treeNode15.Name = "节点16";
            treeNode15.Text = "节点16";
            treeNode16.Name = "节点17";
            treeNode16.Text = "节点17";
            treeNode17.Name = "节点18";
            treeNode17.Text = "节点18";
            treeNode18.Name = "节点3";
            treeNode18.Text = "楼层工程量汇总表";
            treeNode19.Name = "节点19";
            treeNode19.Text = "节点19";
            treeNode20.Name = "节点20";
            treeNode20.Text = "节点20";
            treeNode21.Name = "节点21";
            treeNode21.Text = "节点21";
            treeNode22.Name = "节点22";
            treeNode22.Text = "节点22";
            treeNode23.Name = "节点4";
            treeNode23.Text = "系统工程类汇总表";
            treeNode24.Name = "节点2";
            treeNode24.Text = "节点2";
            treeNode25.Name = "节点3";
            treeNode25.Text = "节点3";
            treeNode26.Name = "节点0";
            treeNode26.Text = "定额工程量明细表";
            treeNode27.Name = "节点4";
            treeNode27.Text = "节点4";
            treeNode28.Name = "节点5";
            treeNode28.Text = "节点5";
            treeNode29.Name = "节点1";
            treeNode29.Text = "定额工程量汇总表";
            this.tree_Floors.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode4,
            treeNode9,
            treeNode14,
            treeNode18,
            treeNode23,
            treeNode26,
            treeNode29});
            this.tree_Floors.SelectedImageIndex = 0;
            this.tree_Floors.Size = new System.Drawing.Size(233, 614);
            this.tree_Floors.TabIndex = 2;
            this.tree_Floors.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_Floors_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "图标-1.ico");
            this.imageList1.Images.SetKeyName(1, "A045.ico");
            // 
            // tabControl2
            // 
            this.tabControl2.BackColor = System.Drawing.Color.Transparent;
            this.tabControl2.CanReorderTabs = true;
            this.tabControl2.Controls.Add(this.tabControlPanel3);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedTabFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
            this.tabControl2.SelectedTabIndex = 1;
            this.tabControl2.Size = new System.Drawing.Size(150, 46);
            this.tabControl2.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Dock;
            this.tabControl2.TabIndex = 4;
            this.tabControl2.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.Fixed;
            this.tabControl2.Tabs.Add(this.tabItem_Detail);
            this.tabControl2.Text = "tabControl2";
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.tree_Detail);
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(0, 3);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel3.Size = new System.Drawing.Size(150, 43);
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(147)))), ((int)(((byte)(160)))));
            this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                        | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel3.Style.GradientAngle = 90;
            this.tabControlPanel3.TabIndex = 2;
            this.tabControlPanel3.TabItem = this.tabItem_Detail;
            // 
            // tree_Detail
            // 
            this.tree_Detail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree_Detail.FullRowSelect = true;
            this.tree_Detail.HideSelection = false;
            this.tree_Detail.ImageIndex = 0;
            this.tree_Detail.ImageList = this.imageList2;
            this.tree_Detail.Location = new System.Drawing.Point(1, 1);
            this.tree_Detail.Name = "tree_Detail";
            this.tree_Detail.SelectedImageIndex = 0;
            this.tree_Detail.Size = new System.Drawing.Size(148, 41);
            this.tree_Detail.TabIndex = 0;
            this.tree_Detail.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_Detail_AfterSelect);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "构件图标-2.ICO");
            this.imageList2.Images.SetKeyName(1, "A045.ico");
            // 
            // tabItem_Detail
            // 
            this.tabItem_Detail.AttachedControl = this.tabControlPanel3;
            this.tabItem_Detail.Name = "tabItem_Detail";
            this.tabItem_Detail.Text = "楼层属性";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(638, 612);
            this.panel1.TabIndex = 4;
            // 
            // bar1
            // 
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btn_Open,
            this.btn_Save,
            this.btn_Print,
            this.btn_PrintSet,
            this.btn_ExportExcel,
            this.btn_XYLocation,
            this.btn_ReQuery,
            this.buttonItem4,
            this.comb_Parame,
            this.label_CombRemark});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(638, 26);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 2;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // btn_Open
            // 
            this.btn_Open.ImagePaddingHorizontal = 8;
            this.btn_Open.Name = "btn_Open";
            this.btn_Open.Text = "打开";
            this.btn_Open.Tooltip = "打开";
            this.btn_Open.Click += new System.EventHandler(this.btn_Open_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.ImagePaddingHorizontal = 8;
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Text = "保存";
            this.btn_Save.Tooltip = "保存";
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Print
            // 
            this.btn_Print.BeginGroup = true;
            this.btn_Print.ImagePaddingHorizontal = 8;
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Text = "打印";
            this.btn_Print.Tooltip = "打印";
            this.btn_Print.Click += new System.EventHandler(this.btn_Print_Click);
            // 
            // btn_PrintSet
            // 
            this.btn_PrintSet.ImagePaddingHorizontal = 8;
            this.btn_PrintSet.Name = "btn_PrintSet";
            this.btn_PrintSet.Text = "打印设置";
            this.btn_PrintSet.Tooltip = "打印设置";
            this.btn_PrintSet.Visible = false;
            this.btn_PrintSet.Click += new System.EventHandler(this.btn_PrintSet_Click);
            // 
            // btn_ExportExcel
            // 
            this.btn_ExportExcel.BeginGroup = true;
            this.btn_ExportExcel.ImagePaddingHorizontal = 8;
            this.btn_ExportExcel.Name = "btn_ExportExcel";
            this.btn_ExportExcel.Text = "导出到EXCEL";
            this.btn_ExportExcel.Tooltip = "导出到EXCEL";
            this.btn_ExportExcel.Click += new System.EventHandler(this.btn_ExportExcel_Click);
            // 
            // btn_XYLocation
            // 
            this.btn_XYLocation.ImagePaddingHorizontal = 8;
            this.btn_XYLocation.Name = "btn_XYLocation";
            this.btn_XYLocation.Text = "显示行列标";
            this.btn_XYLocation.Tooltip = "显示行列标";
            this.btn_XYLocation.Click += new System.EventHandler(this.btn_XYLocation_Click);
            // 
            // btn_ReQuery
            // 
            this.btn_ReQuery.ImagePaddingHorizontal = 8;
            this.btn_ReQuery.Name = "btn_ReQuery";
            this.btn_ReQuery.Text = "重新生成";
            this.btn_ReQuery.Tooltip = "重新生成";
            this.btn_ReQuery.Visible = false;
            this.btn_ReQuery.Click += new System.EventHandler(this.btn_ReQuery_Click);
            // 
            // buttonItem4
            // 
            this.buttonItem4.ImagePaddingHorizontal = 8;
            this.buttonItem4.Name = "buttonItem4";
            this.buttonItem4.Text = "设置";
            this.buttonItem4.Visible = false;
            // 
            // comb_Parame
            // 
            this.comb_Parame.BeginGroup = true;
            this.comb_Parame.Caption = "comboBoxItem1";
            this.comb_Parame.ComboWidth = 160;
            this.comb_Parame.DropDownHeight = 106;
            this.comb_Parame.Items.AddRange(new object[] {
            this.comboItem1,
            this.comboItem2});
            this.comb_Parame.Name = "comb_Parame";
            this.comb_Parame.Visible = false;
            this.comb_Parame.SelectedIndexChanged += new System.EventHandler(this.comb_Parame_SelectedIndexChanged);
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "comboItem1";
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "comboItem2";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // label_CombRemark
            // 
            this.label_CombRemark.Name = "label_CombRemark";
            // 
            // Reports
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "Reports";
            this.Size = new System.Drawing.Size(875, 638);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.expandablePanel1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl2)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tabControlPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer fields. tree_Floors lists report types, and tree_Detail lists the floors,
        /// pictures or system codes of the chosen report. comb_Parame picks the layout variant, and
        /// its SelectedIndex is read by ReportName and most fill methods.
        /// </summary>
        private SplitContainer splitContainer1;
        private TreeView tree_Floors;
        private DevComponents.DotNetBar.ExpandablePanel expandablePanel1;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem btn_Open;
        private DevComponents.DotNetBar.ButtonItem btn_Save;
        private DevComponents.DotNetBar.ButtonItem btn_ExportExcel;
        private DevComponents.DotNetBar.ButtonItem btn_PrintSet;
        private DevComponents.DotNetBar.ButtonItem btn_Print;
        private DevComponents.DotNetBar.ButtonItem btn_ReQuery;
        private DevComponents.DotNetBar.ButtonItem btn_XYLocation;
        private DevComponents.DotNetBar.ButtonItem buttonItem4;
        private DevComponents.DotNetBar.ComboBoxItem comb_Parame;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;        
        /// <summary>
        /// Container that the constructor fills with the cell control.
        /// </summary>
        private Panel panel1;
        private ImageList imageList1;
        private SaveFileDialog saveFileDialog1;
        private OpenFileDialog openFileDialog1;
        private SplitContainer splitContainer2;
        private TreeView tree_Detail;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem tabItem_Detail;
        private ImageList imageList2;
        private DevComponents.DotNetBar.LabelItem label_CombRemark;


        /// <summary>
        /// Write-only. Stores the project's typed data set, which every tree builder and fill
        /// method reads. Nothing here checks it for null, so it has to be set before a report or
        /// detail node is selected.
        /// </summary>
        public GCLDataSet DataSet
        {
            set
            {
                userData = value;
            }
        }

        private GCLDataSet userData = null;
        /// <summary>
        /// Name of the report-type node last selected in tree_Floors. tree_Floors_AfterSelect
        /// compares against it so the layout options are rebuilt only when the report type changes.
        /// LoadCellTemplate passes it to ReportName. It starts empty, so the first selection always
        /// rebuilds the options.
        /// </summary>
        private string m_curReport = "";
        private string CurReport
        {
            set { m_curReport = value; }
            get { return m_curReport; }
        }

        private AxCELL50Lib.AxCell m_ReportCell = null;
        /// <summary>
        /// Exposes the cell control that all load, fill, print, save and export methods write to.
        /// </summary>
        public AxCELL50Lib.AxCell ReportCell
        {
            set { m_ReportCell = value; }
            get { return m_ReportCell; }
        }

        private bool m_ShowHLB = false;
        /// <summary>
        /// Setting the value applies it at once through SetHLBVisible, which also syncs the toolbar
        /// button's checked state.
        /// </summary>
        public bool ShowHLB
        {
            set 
            {
                m_ShowHLB = value;
                SetHLBVisible();
            }
            get { return m_ShowHLB; }
        }

        /// <summary>
        /// Reads a global flag. InitTree uses it to choose between the 定额 pair and the 清单 pair of
        /// report types.
        /// </summary>
        private bool IsDeModual
        {
            get
            {
                return WelmeDex.GGlobal.IsDeModal;
            }
        }
        /// <summary>
        /// BaseUnit-to-ConvertVars table that GetUnitConVal searches. Every InitTree call reloads
        /// it from UnitConvert.xml.
        /// </summary>
        private PelteDor.Reports.UnitConvert.UnitConvertDataTable unitConvert = null;

        /// <summary>
        /// 生成系统树
        /// </summary>
        public void InitTree()
        {
            // Reloads unit conversions first, so changes to UnitConvert.xml are picked up each
            // time the report tree is rebuilt.
            ReadUnitConverXml();
            tree_Floors.Nodes.Clear();

            TreeNode tmpNode ;
            // Each node is added with its text as both key and text, so Name and Text are equal.
            // tree_Floors_AfterSelect feeds Name to InitSQLParame and ReportName, and Text to
            // FillReportData and InitTreeDetail. All four switch on these exact strings, so
            // renaming a node means renaming it in every switch.
            tmpNode = tree_Floors.Nodes.Add("工程量明细表", "工程量明细表");
            tmpNode = tree_Floors.Nodes.Add("工程量汇总表", "工程量汇总表");
            tmpNode = tree_Floors.Nodes.Add("工程量汇总明细表", "工程量汇总明细表");
            tmpNode = tree_Floors.Nodes.Add("楼层汇总工程量表", "楼层汇总工程量表");
            tmpNode = tree_Floors.Nodes.Add("系统汇总工程量表", "系统汇总工程量表");
            // Exactly two more report types follow, chosen by the global flag: the 定额 pair or the
            // 清单 pair.
            if (IsDeModual)
            {
                tmpNode = tree_Floors.Nodes.Add("定额工程量明细表", "定额工程量明细表");
                tmpNode = tree_Floors.Nodes.Add("定额工程量汇总表", "定额工程量汇总表");
            }
            else
            {
                tmpNode = tree_Floors.Nodes.Add("清单工程量明细表", "清单工程量明细表");
                tmpNode = tree_Floors.Nodes.Add("清单工程量汇总表", "清单工程量汇总表");
            }

            tree_Floors.ExpandAll();
            // Clears the sheet so nothing from a previously shown report stays visible until a
            // node is picked.
            m_ReportCell.ResetContent();
        }

        /// <summary>
        /// Fills a whole tree with one node per floor, sorted by SortId. Node Name is the floor ID
        /// as text, which InitPics reuses as its filter value. Tag holds the FloorRow, and
        /// ImageIndex 0 marks a floor; tree_Detail_AfterSelect uses that index to tell floors from
        /// pictures.
        /// </summary>
        private void InitFloors(TreeView tree, bool isDetail)
        {
            tree.Nodes.Clear();

            // An empty filter selects every row, and the second argument sorts them by SortId. The
            // typed table hands back typed rows, so the array cast holds.
            GCLDataSet.FloorRow[] floors = (GCLDataSet.FloorRow[])userData.Floor.Select("","SortId");

            foreach (GCLDataSet.FloorRow floor in floors)
            {
                TreeNode tmpNode = tree.Nodes.Add(floor.ID.ToString(), floor.Name);
                tmpNode.Tag = floor;
                tmpNode.ImageIndex = 0;
                tmpNode.SelectedImageIndex = 0;
                // With isDetail set, each floor node gets its pictures as children.
                if (isDetail)
                    InitPics(tmpNode);
            }
        }

        /// <summary>
        /// Same as the TreeView overload, but it adds the floors under an existing node and clears
        /// nothing first.
        /// </summary>
        private void InitFloors(TreeNode pNode, bool isDetail)
        {
            GCLDataSet.FloorRow[] floorRows = (GCLDataSet.FloorRow[])userData.Floor.Select("", "SortId");

            foreach (GCLDataSet.FloorRow floorRow in floorRows)
            {
                TreeNode tmpNode = pNode.Nodes.Add(floorRow.ID.ToString(), floorRow.Name);
                tmpNode.Tag = floorRow;
                tmpNode.ImageIndex = 0;
                tmpNode.SelectedImageIndex = 0;
                if (isDetail)
                    InitPics(tmpNode);
            }
        }

        /// <summary>
        /// Adds one child per PicInfo row whose FloorId equals the floor node's Name, which is the
        /// floor ID. ImageIndex 1 marks a picture node, and Tag holds the PicInfoRow.
        /// </summary>
        private void InitPics(TreeNode floorNode)
        {
            // The filter is built from the node Name; for example, a floor node named 3 gives
            // FloorId=3.
            GCLDataSet.PicInfoRow[] picInfos = (GCLDataSet.PicInfoRow[])userData.PicInfo.Select("FloorId=" + floorNode.Name.ToString());
            foreach (GCLDataSet.PicInfoRow picInfo in picInfos)
            {
                TreeNode tmpNode = floorNode.Nodes.Add(picInfo.ID.ToString(), picInfo.Name.ToString());
                tmpNode.Tag = picInfo;
                tmpNode.ImageIndex = 1;
                tmpNode.SelectedImageIndex = 1;
            }
        }
        /// <summary>
        /// Rebuilds tree_Detail from the SysCode table for the 系统汇总工程量表 report.
        /// </summary>
        private void InitSysCode(TreeView tree)
        {
            CreateSysCode(tree);
        }

        private void CreateSysCode(TreeView tree)
        {
            tree.Nodes.Clear();
            CreateSysCode(tree, null);
        }

        /// <summary>
        /// Recursive builder. With cNode null, it adds the SysCode rows whose PID is 0 as roots and
        /// then recurses into each root. With a node, it adds the rows whose PID equals that node's
        /// Name and recurses into each new child. Example: rows (ID 1, PID 0), (ID 2, PID 1) and
        /// (ID 3, PID 1) give root 1 with children 2 and 3. Recursion ends at nodes with no
        /// children, so the PID links must form a tree; a cycle would recurse without end.
        /// </summary>
        private void CreateSysCode(TreeView pNode, TreeNode cNode)
        {
            TreeNode treeNode;
            int id = 0;
            if (cNode != null)
                id = int.Parse(cNode.Name);
            // Node names carry the row ID as text, so the next level can parse it back into its
            // PID filter.
            GCLDataSet.SysCodeRow[] sysCodeRows = (GCLDataSet.SysCodeRow[])userData.SysCode.Select("PID=" + id.ToString());

            foreach (GCLDataSet.SysCodeRow tmpRow in sysCodeRows)
            {
                if (cNode == null)
                {
                    treeNode = pNode.Nodes.Add(tmpRow.ID.ToString(), tmpRow.Name);
                }
                else
                {
                    treeNode = cNode.Nodes.Add(tmpRow.ID.ToString(), tmpRow.Name);
                }
                treeNode.Tag = tmpRow;
            }

            // Descends into the nodes just added at this level.
            if (cNode != null)
            {
                TreeNode tmpNode;
                foreach (object o in cNode.Nodes)
                {
                    tmpNode = (TreeNode)o;
                    CreateSysCode(pNode, tmpNode);
                }
            }
            else
            {
                TreeNode tmpNode;
                foreach (object o in pNode.Nodes)
                {
                    tmpNode = (TreeNode)o;
                    CreateSysCode(pNode, tmpNode);
                }
            }
        }
        /// <summary>
        /// 生成查询条件
        /// </summary>
        /// <param name="sType">报表类型</param>
        private void InitSQLParame(string sType)
        {
            // Fills comb_Parame with the layout options for one report type and selects the first.
            // The change handler is detached meanwhile, so clearing the list and setting
            // SelectedIndex do not trigger a template reload and fill; the caller does that once
            // afterwards. Detaching before reattaching also keeps the handler from being attached
            // twice.
            comb_Parame.SelectedIndexChanged -= new EventHandler(comb_Parame_SelectedIndexChanged);
            comb_Parame.Items.Clear();
            // Shown by default. The three report types with a single layout hide it again below
            // and leave the list empty; ReportName does not read the index for those types.
            comb_Parame.Visible = true;
            switch (sType)
            {
                // Index 0 selects the template that puts formula and result in one column. Any
                // other index selects the template with a separate amount column.
                case "工程量明细表":
                    comb_Parame.Items.Add("计算式及工程量一列显示");
                    comb_Parame.Items.Add("计算式及工程量分列显示");
                    comb_Parame.SelectedIndex = 0;
                    break;
                // Three options. Index 2 reuses the second template but runs 工程量汇总表3 and shows a
                // remark label (see ReportName).
                case "工程量汇总表":
                    comb_Parame.Items.Add("按特征属性汇总");
                    comb_Parame.Items.Add("按构件名称+特征属性汇总");
                    comb_Parame.Items.Add("按材质厚度汇总");
                    comb_Parame.SelectedIndex = 0;
                    break;
                case "工程量汇总明细表":
                case "楼层汇总工程量表":
                case "系统汇总工程量表":
                    comb_Parame.Items.Add("按特征属性汇总");
                    comb_Parame.Items.Add("按构件名称+特征属性汇总");
                    comb_Parame.SelectedIndex = 0;
                    break;
                case "定额工程量明细表":
                    comb_Parame.Visible = false;
                    break;
                case "定额工程量汇总表":
                    comb_Parame.Items.Add("按定额编号汇总");
                    comb_Parame.Items.Add("按定额编号和特征属性汇总");
                    comb_Parame.SelectedIndex = 0;
                    break;
                case "清单工程量汇总表":
                    comb_Parame.Visible = false;
                    break;
                case "清单工程量明细表":
                    comb_Parame.Visible = false;
                    break;
                default:
                    break;
            }
            // Lets the toolbar lay itself out again after the combo's visibility and items change.
            bar1.RecalcLayout();
            comb_Parame.SelectedIndexChanged += new EventHandler(comb_Parame_SelectedIndexChanged);
        }

        /// <summary>
        /// Maps a report-type name and the current comb_Parame index to a template file name. Index
        /// 0 gives the plain file, and other indexes give the file with a 2 suffix. For example,
        /// 系统汇总工程量表 with index 1 gives 系统汇总工程量表2.cll. An unknown name gives an empty string, which
        /// LoadCellTemplate reports as a missing template.
        /// </summary>
        private string ReportName(string name)
        {
            string reportFile = "";
            // Cleared on every call, so the remark set for one option does not linger when another
            // option or report is chosen.
            label_CombRemark.Text = "";
            switch (name)
            {
                case "工程量明细表":
                    if (comb_Parame.SelectedIndex == 0)
                        reportFile = "工程量明细表.cll";
                    else 
                        reportFile = "工程量明细表2.cll";
                    break;
                case "工程量汇总表":
                    if (comb_Parame.SelectedIndex == 0)
                        reportFile = "工程量汇总表.cll";
                    else if (comb_Parame.SelectedIndex == 1)
                        reportFile = "工程量汇总表2.cll";
                    else
                    {
                        // Index 2 shares the second template with index 1. Only the label and the
                        // fill method (工程量汇总表3) differ.
                        reportFile = "工程量汇总表2.cll";
                        label_CombRemark.Text = "说明：只统计通风管道";
                    }
                    break;
                case "工程量汇总明细表":
                    if (comb_Parame.SelectedIndex == 0)
                        reportFile = "工程量汇总明细表.cll";
                    else 
                        reportFile = "工程量汇总明细表2.cll";
                    break;
                case "楼层汇总工程量表":
                    if (comb_Parame.SelectedIndex == 0)
                        reportFile = "楼层汇总工程量表.cll";
                    else
                        reportFile = "楼层汇总工程量表2.cll";
                    break;
                case "系统汇总工程量表":
                    if (comb_Parame.SelectedIndex == 0)
                        reportFile = "系统汇总工程量表.cll";
                    else
                        reportFile = "系统汇总工程量表2.cll";
                    break;
                case "定额工程量明细表":
                    reportFile = "定额工程量明细表.cll";                    
                    break;
                case "定额工程量汇总表":
                    if (comb_Parame.SelectedIndex == 0) 
                        reportFile = "定额工程量汇总表.cll";
                    else
                        reportFile = "定额工程量汇总表2.cll";
                    break;
                case "清单工程量汇总表":
                    reportFile = "清单工程量汇总表.cll";
                    break;
                case "清单工程量明细表":
                    reportFile = "清单工程量明细表.cll";
                    break;
                default:
                    break;
            }
            return reportFile; ;
        }

        /// <summary>
        /// Opens a fresh copy of the template for m_curReport and applies fixed sheet-label and
        /// print settings. Every fill appends rows at the bottom of the sheet, so this must run
        /// before each fill, or rows from the previous fill would remain. When the name maps to no
        /// file, or the file is absent, it shows a message, clears the sheet and returns false.
        /// </summary>
        private bool LoadCellTemplate()
        {
            string reportFile = ReportName( m_curReport);
            if (reportFile == "")
            {
                MessageBox.Show("报表模板丢失!");
                m_ReportCell.ResetContent();
                return false;
            }

            // Templates sit in a report folder under the program directory, for example ExePath +
            // \report\工程量汇总表2.cll.
            string reportfilename = CProjectManage.ProjectManage.ExePath + "\\report\\" + reportFile;

            if (!System.IO.File.Exists(reportfilename))
            {
                MessageBox.Show("报表模板丢失!");
                m_ReportCell.ResetContent();
                return false;
            }

            m_ReportCell.OpenFile(reportfilename,"");
            m_ReportCell.ShowSheetLabel(0, 0);
            
            m_ReportCell.PrintPara(1, 1, 0, 0);
            return true;
        }

        /// <summary>
        /// Dispatches by report-type text to the method that fills the already opened template.
        /// Unknown names leave the template empty.
        /// </summary>
        private void FillReportData(string reportName)
        {
            switch (reportName)
            {
                case "工程量明细表":
                    工程量明细表();
                    break;
                case "工程量汇总表":
                    工程量汇总表();
                    break;
                case "工程量汇总明细表":
                    工程量汇总明细表();
                    break;
                case "楼层汇总工程量表":
                    楼层汇总工程量表();
                    break;
                case "系统汇总工程量表":
                    系统汇总工程量表();
                    break;
                case "定额工程量明细表":
                    定额工程量明细表();
                    break;
                case "定额工程量汇总表":
                    定额工程量汇总表();
                    break;
                case "清单工程量汇总表":
                    清单工程量汇总表();
                    break;
                case "清单工程量明细表":
                    清单工程量明细表();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Sets the detail tab caption to the node text with every 表 removed, so 楼层汇总工程量表 becomes
        /// 楼层汇总工程量. It then opens the detail pane and fills it: floors with their pictures for the
        /// two per-floor reports, and the system-code tree for the system report. The other report
        /// types collapse the pane again; tree_Detail keeps its old nodes, only hidden.
        /// </summary>
        private void InitTreeDetail(TreeNode curNode)
        {
            string tmp = curNode.Text;
            string tt = tmp.Replace("表", "");
            tabItem_Detail.Text = tt.Trim();
            splitContainer2.Panel2Collapsed = false;
            switch (tmp)
            {
                case "工程量明细表":
                    InitFloors(tree_Detail, true);
                    break;
                case "工程量汇总表":
                case "工程量汇总明细表":
                    splitContainer2.Panel2Collapsed = true;
                    break;
                case "楼层汇总工程量表":
                    InitFloors(tree_Detail, true);
                    break;
                case "系统汇总工程量表":
                    InitSysCode(tree_Detail);
                    break;
                case "定额工程量明细表":
                case "定额工程量汇总表":
                case "清单工程量汇总表":
                case "清单工程量明细表":
                    splitContainer2.Panel2Collapsed = true;
                    break;
                default:
                    break;
            }
            tree_Detail.ExpandAll();
        }
        /// <summary>
        /// Main entry when a report type is picked, and the order matters. The detail tree is
        /// rebuilt first, and the layout options only when the report type changes, so a chosen
        /// option survives reselecting the same type. Then a fresh template is opened and filled.
        /// Rebuilding tree_Detail clears its selection, so the floor and system reports, which read
        /// tree_Detail.SelectedNode, show only the empty template until a detail node is chosen.
        /// </summary>
        private void tree_Floors_AfterSelect(object sender, TreeViewEventArgs e)
        {
            InitTreeDetail(e.Node);

            TreeNode curNode=e.Node;
            TreeNode pNode=null;
            // A child node stands for its parent report type, so options and template follow the
            // top-level node.
            if (curNode.Level != 0)
                pNode = curNode.Parent;
            else
                pNode = curNode;

            if (pNode.Name != m_curReport)
            {
                InitSQLParame(pNode.Name);
                m_curReport = pNode.Name;
            }

            // Stops here when the template is missing; LoadCellTemplate has already shown the
            // message.
            if (!LoadCellTemplate())
                return;

            FillReportData(e.Node.Text.ToString());
        }

        /// <summary>
        /// Lets the user open any saved .cll file straight into the cell, bypassing the report
        /// templates; cancelling does nothing. The dialog settings are reset on every call, so the
        /// previous file name is not offered again.
        /// </summary>
        public void OpenReportDialog()
        {
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.DefaultExt = "cll";
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = "报表文件 (*.cll)|*.cll";

            DialogResult result;
            result = openFileDialog1.ShowDialog(this);
            if(result == DialogResult.OK)
            {
                string filename = "";
                filename = openFileDialog1.FileName;
                OpenReport(filename);
            }
            else
            {
                return;
            }
        }

        public void OpenReport(string strReportName)
        {
            m_ReportCell.OpenFile(strReportName,"");
        }

        /// <summary>
        /// Saves the current sheet to a .cll file the user chooses. CheckFileExists is off so a new
        /// file name can be typed; cancelling does nothing.
        /// </summary>
        public void SaveReportDialog()
        {
            saveFileDialog1.CheckFileExists = false;
            saveFileDialog1.DefaultExt = "cll";
            saveFileDialog1.FileName = "";
            saveFileDialog1.Filter = "报表文件 (*.cll)|*.cll";

            DialogResult result;
            result = saveFileDialog1.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                string filename = "";
                filename = saveFileDialog1.FileName;
                SaveReport(filename);
            }
            else
            {
                return;
            }
        }

        public void SaveReport(string strReportName)
        {
            m_ReportCell.SaveFile(strReportName, 0);
        }

        /// <summary>
        /// Prints the sheet that is current in the cell.
        /// </summary>
        public void PrintReport()
        {
            m_ReportCell.PrintSheet(1, m_ReportCell.GetCurSheet());
        }

        /// <summary>
        /// Shows or hides row 0 and column 0 of the sheet according to ShowHLB, and mirrors the
        /// flag on the toolbar button.
        /// </summary>
        public void SetHLBVisible()
        {
            btn_XYLocation.Checked = ShowHLB;
            if (ShowHLB)
            {
                m_ReportCell.SetRowUnhidden(0, 0);
                m_ReportCell.SetColUnhidden(0, 0);
            }
            else
            {
                m_ReportCell.SetRowHidden(0, 0);
                m_ReportCell.SetColHidden(0, 0);

            }
        }
        private void btn_Open_Click(object sender, EventArgs e)
        {
            OpenReportDialog();
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            SaveReportDialog();
        }

        private void btn_Print_Click(object sender, EventArgs e)
        {
            PrintReport();
        }

        private void btn_ExportExcel_Click(object sender, EventArgs e)
        {
            m_ReportCell.ExportExcelDlg();
        }

        /// <summary>
        /// Flips the check mark and pushes the new state through ShowHLB. Its setter applies the
        /// state to the sheet and sets the same check state again.
        /// </summary>
        private void btn_XYLocation_Click(object sender, EventArgs e)
        {
            btn_XYLocation.Checked = !btn_XYLocation.Checked;
            ShowHLB = btn_XYLocation.Checked;
        }

        private void btn_PrintSet_Click(object sender, EventArgs e)
        {

        }

        private void btn_ReQuery_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A new layout option needs a different template, because ReportName reads the index. So
        /// the template is reopened and refilled for the selected report type. With no report node
        /// selected, only the empty template is left. For the floor and system reports, the fill
        /// again depends on the tree_Detail selection.
        /// </summary>
        private void comb_Parame_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!LoadCellTemplate())
                return;

            if(tree_Floors.SelectedNode!=null)
                FillReportData(tree_Floors.SelectedNode.Text);
        }

        /// <summary>
        /// Detail report for the whole project. It covers every floor and each of its pictures, and
        /// for each picture the type 1 and type 2 component blocks (the second labelled 表格). With
        /// no floors it returns before showing progress, leaving the empty template. The progress
        /// form only jumps to 60 and then to 100; it does not track the loop.
        /// </summary>
        private void 工程量明细表()
        {            
            // Select() with no arguments takes all floors in table order, not sorted by SortId as
            // the trees are.
            GCLDataSet.FloorRow[] floorRows = (GCLDataSet.FloorRow[])userData.Floor.Select();
            if (floorRows.Length == 0)
                return;

            // A wait cursor and the progress form bracket the fill; both are reset after the sheet
            // is locked.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            Processfrm frm = new Processfrm();
            frm.Show();
            frm.pBar.Value = 0;
            frm.pBar.Maximum = 100;
            frm.pBar.Value = 60;

            foreach (GCLDataSet.FloorRow floorRow in floorRows)
            {
                工程量明细表2(floorRow);
            }

            // The title uses the project file name without folder or extension: a project file
            // named ABC plus an extension gives 工程名称：ABC. Row 5 is deleted before the title is
            // written. Every full fill in this class removes that template row after appending its
            // data; the two 汇总明细 reports remove row 6 instead.
            string projectName = "工程名称：" + Path.GetFileNameWithoutExtension(CProjectManage.ProjectManage.ProjectName);
            m_ReportCell.DeleteRow(5, 1,0);
            m_ReportCell.S(1, 3, 0, projectName);

            // Locks the finished sheet against editing in the cell.
            m_ReportCell.WorkbookReadonly = true;
 
            frm.pBar.Value = 100;
            frm.Dispose();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs the per-picture block for each PicInfo row linked to this floor. It is also used
        /// when a floor is picked in tree_Detail.
        /// </summary>
        private void 工程量明细表2(GCLDataSet.FloorRow floorRow)
        {
            GCLDataSet.PicInfoRow[] picInfoRows = floorRow.GetPicInfoRows();
            foreach (GCLDataSet.PicInfoRow picInfoRow in picInfoRows)
            {
                工程量明细表3(picInfoRow);
            }
        }

        /// <summary>
        /// Type 1 block first, then type 2, so each picture shows its two blocks in that order.
        /// </summary>
        private void 工程量明细表3(GCLDataSet.PicInfoRow picRow)
        {
            工程量明细表4(picRow,1);
            工程量明细表4(picRow,2);
        }

        /// <summary>
        /// Appends one block for a picture and component type. The block is a shaded header row
        /// naming floor and picture, then one row per UCompAmount under each matching
        /// UCompPrivateProperty, numbered from 1 within the block. Nothing, not even the header, is
        /// added when the block has no amounts. Afterwards, consecutive equal values in column 2 of
        /// this block are merged.
        /// </summary>
        private void 工程量明细表4(GCLDataSet.PicInfoRow picRow,int type)
        {            
            int ndex = 0;
            // Row count before the block is appended. It is the first row MergeCell looks at, so
            // merging stays inside this block.
            int msg = m_ReportCell.GetRows(0);

            int picId = picRow.ID;

            string compId = "";
            string ppName = "";
            string sysNoStr = "";

            int Floor = 1;
            Floor = picRow.FloorRow.Numb;
            string floorname = picRow.FloorRow.Name.ToString();
            string picname = picRow.Name.ToString();
            // Type 2 blocks are headed with the picture name plus \表格.
            if (type == 2) picname+="\\表格";

            // Private properties of this picture and type, read from the in-memory table rather
            // than through SQL.
            GCLDataSet.UCompPrivatePropertyRow[] ucompPrivateProperyRows
                            = (GCLDataSet.UCompPrivatePropertyRow[])userData.UCompPrivateProperty.Select("PicID=" + picId.ToString() + "and Type=" + type.ToString());
            foreach (GCLDataSet.UCompPrivatePropertyRow privateProp in ucompPrivateProperyRows)
            {
                compId = privateProp.CompID.ToString();
                ppName = privateProp.UBaseDataRow == null ? "" : privateProp.UBaseDataRow.Name.ToString();
                // Text for the last column is the full path of the component's system code, root
                // first, such as A/B/C (see GetSysNoStr).
                sysNoStr = GetSysNoStr(privateProp.SysNoID.ToString(), "");

                GCLDataSet.UCompAmountRow[] ucompAmountRows = privateProp.GetUCompAmountRows();
                foreach (GCLDataSet.UCompAmountRow amountRow in ucompAmountRows)
                {
                    string property = amountRow.Property.ToString();
                    string expression = amountRow.ResultExp.ToString();
                    double result = amountRow.Result;
                    string unit = amountRow.Unit.ToString();
                    string numb = amountRow.Numb.ToString();
                    string name = amountRow.Name.ToString();
                    // Amount is Result times the floor's Numb; amountRow.Numb appears only in the
                    // displayed formula. Example: Result 4, Numb 2 and floor Numb 3 give amount
                    // 12. In layout 0 the text reads ((E)*2)*3 = 12 for expression E.
                    double amount = result * Floor;

                    ndex++;
                    // The header row is added only on the first amount, so empty blocks leave no
                    // header.
                    if (ndex == 1)
                    {
                        m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, 0);
                        // The header is merged from column 1 to column GetCols(0)-1 on the new
                        // last row, then shaded with a fixed color index.
                        m_ReportCell.MergeCells(1, m_ReportCell.GetRows(0) - 1, m_ReportCell.GetCols(0) - 1, m_ReportCell.GetRows(0) - 1);
                        m_ReportCell.SetCellAlign(1, m_ReportCell.GetRows(0) - 1, 0, 33);
                        m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, "楼层："+floorname+"\\"+picname);
                        RowBestHeight(1, m_ReportCell.GetRows(0) - 1);

                        m_ReportCell.SetCellBackColor(1, m_ReportCell.GetRows(0) - 1, 0, m_ReportCell.FindColorIndex(16767411, 1));
                    }

                    m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, 0);
                    m_ReportCell.SetCellAlign(1, m_ReportCell.GetRows(0) - 1, 0, 36);

                    // Layout 0 (one-column template) puts formula and result as text in column 5,
                    // unit in 6 and system path in 7. Otherwise the second template has an extra
                    // column: formula in 5, numeric amount in 6, unit in 7 and system path in 8.
                    if (comb_Parame.SelectedIndex == 0)
                    {
                        m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, ndex.ToString());
                        m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, ppName);
                        m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, name);
                        m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, property);
                        m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, "((" + expression + ")*" + numb + ")*" + Floor.ToString() + " = " + amount.ToString());
                        m_ReportCell.S(6, m_ReportCell.GetRows(0) - 1, 0, unit);
                        m_ReportCell.S(7, m_ReportCell.GetRows(0) - 1, 0, sysNoStr);

                        RowBestHeight(7, m_ReportCell.GetRows(0) - 1);
                    }
                    else
                    {
                        m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, ndex.ToString());
                        m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, ppName);
                        m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, name);
                        m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, property);
                        m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, "((" + expression + ")*" + numb.ToString() + ")*" + Floor.ToString());
                        m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0, amount);
                        m_ReportCell.S(7, m_ReportCell.GetRows(0) - 1, 0, unit);
                        m_ReportCell.S(8, m_ReportCell.GetRows(0) - 1, 0, sysNoStr);

                        RowBestHeight(8, m_ReportCell.GetRows(0) - 1);
                    }
                }
            }

            // Merges runs of equal component names in column 2 among the rows from msg to the end.
            MergeCell(m_ReportCell,msg,2);
        }

        /// <summary>
        /// Returns the Name of the SysCode row with the given ID. It returns an empty string when
        /// there is no such row or any exception is raised.
        /// </summary>
        private string GetSysDesc(string sysid)
        {
            string desc = "";
            try
            {
                GCLDataSet.SysCodeRow[] sysCodeRows = (GCLDataSet.SysCodeRow[])userData.SysCode.Select("ID=" + sysid);
                if (sysCodeRows.Length == 0)
                    return desc;
                GCLDataSet.SysCodeRow sysCodeRow = sysCodeRows[0];
                if (sysCodeRow != null)
                    desc = sysCodeRow.Name.ToString();
            }
            catch
            {
            }
            return desc;
        }

        /// <summary>
        /// Asks the cell for the best height of the row and applies it when non-zero. It is called
        /// after cell writes so the row grows to fit its text.
        /// </summary>
        private void RowBestHeight(int StartCol, int StartRow)
        {
            int bestHeigth = 0;
            bestHeigth = m_ReportCell.GetRowBestHeight(StartRow);
            if (bestHeigth != 0)
            {
                m_ReportCell.SetRowHeight(1, bestHeigth, StartRow, m_ReportCell.GetCurSheet());
            }
        }
        /// <summary>
        /// Merges each run of two or more consecutive equal strings in column MCol, from BeginRow
        /// to the last row. Example with EndRow 9 and rows 5-8 holding A, A, B, B: at i=7 the value
        /// differs, so rows 5-6 merge and a new run starts at 7. At i=8 the run reaches the last
        /// row, so rows 7-8 merge inside the loop. Single rows are never merged.
        /// </summary>
        private void MergeCell(AxCELL50Lib.AxCell Cell,int BeginRow,int MCol)
        {
            int EndRow = Cell.GetRows(0);
            int StartRow=BeginRow;
            int StopRow=BeginRow;
            string OldStr = Cell.GetCellString(MCol, StartRow,0);
            string CmpStr;

            for (int i = BeginRow; i < EndRow; i++)
            {
                CmpStr = Cell.GetCellString(MCol, i, 0);
                if (OldStr == CmpStr)
                {
                    StopRow=i;
                }
                else
                {
                    if(StartRow!=StopRow)
                        Cell.MergeCells(MCol, StartRow, MCol, StopRow);
                    StartRow = i;
                    StopRow = i;
                    OldStr=CmpStr;
                }

                // The last run has no following different value to close it, so it is merged as
                // soon as it reaches the final row.
                if (StopRow == EndRow-1 && StartRow != StopRow)
                {
                    Cell.MergeCells(MCol, StartRow, MCol, StopRow);
                }
            }
        }
        /// <summary>
        /// Refills the report for the picked floor, picture or system node. The report type comes
        /// from tree_Floors, and a fresh template is opened first so only the chosen part appears.
        /// Floor nodes have ImageIndex 0 and picture nodes 1 (set by InitFloors and InitPics),
        /// which decides whether Tag is read as a FloorRow or a PicInfoRow. Report types without a
        /// case here leave the empty template.
        /// </summary>
        private void tree_Detail_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode selNode = tree_Floors.SelectedNode;
            if (selNode == null)
                return;
            if (!LoadCellTemplate())
                return;
            TreeNode nd = e.Node;
            this.Cursor = Cursors.WaitCursor;
            switch (selNode.Text)
            {
                case "工程量明细表":
                    if (nd.ImageIndex == 0)
                    {
                        工程量明细表2(nd.Tag as GCLDataSet.FloorRow);
                    }
                    else
                    {
                        工程量明细表3(nd.Tag as GCLDataSet.PicInfoRow);
                    }
 
                    // Same title step as the full detail report, but the sheet is not locked and
                    // no progress form is shown.
                    string projectName = "工程名称：" + Path.GetFileNameWithoutExtension(CProjectManage.ProjectManage.ProjectName);
                    m_ReportCell.DeleteRow(5, 1,0);
                    m_ReportCell.S(1, 3, 0, projectName);                    
                    break;
                case "楼层汇总工程量表":
                    if (nd.ImageIndex == 0)
                        楼层汇总工程量表(nd.Tag as GCLDataSet.FloorRow);
                    else
                        楼层汇总工程量表按图形(nd.Tag as GCLDataSet.PicInfoRow);
                    break;
                // 系统汇总工程量表 reads tree_Detail.SelectedNode itself, which already equals e.Node in
                // AfterSelect.
                case "系统汇总工程量表":
                    系统汇总工程量表();
                    break;
                default:
                    break;
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs one of three summaries by comb_Parame index (0, 1 or anything else), then titles
        /// and locks the sheet.
        /// </summary>
        private void 工程量汇总表()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            Processfrm frm = new Processfrm();
            frm.Show();
            frm.pBar.Value = 0;
            frm.pBar.Maximum = 100;
            frm.pBar.Value = 60;

            if (comb_Parame.SelectedIndex == 0)
            {
                工程量汇总表1();
            }
            else if (comb_Parame.SelectedIndex == 1)
            {
                工程量汇总表2();
            }
            else
            {
                工程量汇总表3();
            }

            string projectName = "工程名称：" + Path.GetFileNameWithoutExtension(CProjectManage.ProjectManage.ProjectName);
            m_ReportCell.DeleteRow(5, 1, 0);
            m_ReportCell.S(1, 3, 0, projectName);

            m_ReportCell.WorkbookReadonly = true;

            frm.pBar.Value = 100;
            frm.Dispose();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Project-wide summary grouped by amount property, amount name and unit. The query runs
        /// against the project file, not the in-memory tables. It joins each UCompAmount to its
        /// picture, floor, private property and base data, sums Result × Floor.Numb per group, and
        /// sorts by the group's highest base-data code. cstr(iif(isnull(Unit),'',Unit)) turns a
        /// null unit into an empty string, so null and empty units fall into one group. Example:
        /// results 2 and 3 on floors with Numb 1 and 4 sum to 14.
        /// </summary>
        private void 工程量汇总表1()
        {   
            DataSet ds;
            int i=0;

            string sql = "SELECT Max(UBaseData.Code) as compCode,UCompAmount.Property, UCompAmount.Name, "+
                         "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) as unit, "+
                         "Max(UCompAmount.ModalID) as Mod_expID  "+
                         "FROM  UCompAmount, PicInfo, UCompPrivateProperty,UBaseData,Floor  "+
                         "where UCompAmount.PicID=PicInfo.ID  "+
                         "and UCompAmount.PPID=UCompPrivateProperty.ID "+
                         "and UCompPrivateProperty.CompID=UBaseData.ID "+
                         "and PicInfo.FloorId=Floor.ID "+
                         "GROUP BY UCompAmount.Property, UCompAmount.Name,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) "+
                         "order by  Max(UBaseData.Code),UCompAmount.Property,Max(UCompAmount.ModalID)";
            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            // GetDataSetBySql runs the query against the project file at ProjectNameWithPath; the
            // first table holds the groups.
            ds=userData.GetDataSetBySql(sql,fileName);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                // The serial number comes from the row count: with six rows before filling, the
                // first appended row gets 7 − 6 = 1. Other fills use the same -6 offset. The two
                // 汇总明细 reports use -7 because their templates have one more header row.
                i=m_ReportCell.GetRows(0)-6;
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, i.ToString());
                m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row["Name"] == System.DBNull.Value ? "" : row["Name"].ToString());
                m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString());
                m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                double amount = row["Amount"] == System.DBNull.Value ? 1 : double.Parse(row["Amount"].ToString());
                m_ReportCell.D(5, m_ReportCell.GetRows(0) - 1, 0, amount);
                RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
            }
        }

        /// <summary>
        /// Like 工程量汇总表1, but it also groups by base-data code, base-data name and ModalID. The same
        /// amount name is therefore listed separately per component, with the component name in
        /// column 2. Consecutive equal component names are merged afterwards.
        /// </summary>
        private void 工程量汇总表2()
        {
            DataSet ds;
            int i = 0;

            string sql = "SELECT UBaseData.Code,UBaseData.Name as ppName, UCompAmount.Property, UCompAmount.Name, " +
                        "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) as unit,UCompAmount.ModalID "+
                        "FROM  UCompAmount,PicInfo ,Floor, UCompPrivateProperty,UBaseData "+
                        "where UCompAmount.PicID=PicInfo.ID and UCompAmount.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.CompID=UBaseData.ID "+
                        "and PicInfo.FloorId=Floor.ID "+
                        "GROUP BY UBaseData.Code,UBaseData.Name, UCompAmount.Property, UCompAmount.Name,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)),UCompAmount.ModalID "+
                        " order by UBaseData.Code,UBaseData.Name, UCompAmount.Property,UCompAmount.ModalID";
            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            ds = userData.GetDataSetBySql(sql, fileName);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                i = m_ReportCell.GetRows(0) - 6;
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, i.ToString());
                m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row["ppName"] == System.DBNull.Value ? "" : row["ppName"].ToString());
                m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, row["Name"] == System.DBNull.Value ? "" : row["Name"].ToString());
                m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString());
                m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                double amount = row["Amount"] == System.DBNull.Value ? 1 : double.Parse(row["Amount"].ToString());
                m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0, amount);
                RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
            }

            //合并图形名称
            MergeCell(m_ReportCell, 5, 2);
        }
        /// <summary>
        /// Thickness summary limited to two fixed base-data codes. It groups by MatThickness,
        /// property, amount name, unit, ModalID and base-data name, and sorts by thickness. Rows
        /// sharing a thickness share a serial number. Columns 2 (thickness), 3 (amount name) and 1
        /// (serial) are merged over equal runs.
        /// </summary>
        private void 工程量汇总表3()
        {
            DataSet ds;
            int i = 0;

            string sql = "SELECT  UBaseData.Name,UcompAmount.MatThickness, UCompAmount.Name as amountName, "+
                         "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull (UCompAmount.Unit),'',UCompAmount.Unit)) as unit,UCompAmount.ModalID,UCompAmount.Property "+
                         "FROM  UCompAmount,PicInfo ,Floor, UCompPrivateProperty,UBaseData "+
                         "where UCompAmount.PicID=PicInfo.ID and UCompAmount.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.CompID=UBaseData.ID "+
                         "and PicInfo.FloorId=Floor.ID "+
                         "and (UBaseData.Code='A03002001' or UBaseData.Code='A03002002') " +
                         "GROUP BY UCompAmount.MatThickness, UCompAmount.Property,UCompAmount.Name,cstr(iif(isnull (UCompAmount.Unit),'',UCompAmount.Unit)),UCompAmount.ModalID,UBaseData.Name "+
                         "order by UCompAmount.MatThickness,UCompAmount.ModalID";
            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            ds = userData.GetDataSetBySql(sql, fileName);


            // oldStr holds the thickness of the previous row, and ii is the serial number,
            // increased only when the thickness changes. Example: thicknesses 0.5, 0.5 and 0.75
            // give serials 1, 1 and 2.
            string oldStr="";

            string tmpMatThickness;
            string tmpMateName;
            int ii = 1;
            int count = 0;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                i = m_ReportCell.GetRows(0) - 6;
                // Column 4 text joins the base-data name and the property with a comma.
                // row["Name"] is the base-data name here because the amount name is aliased
                // amountName.
                tmpMateName = (row["Name"] == System.DBNull.Value ? "" : row["Name"].ToString())+","+(row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString());
                tmpMatThickness = row["MatThickness"] == System.DBNull.Value ? "" : row["MatThickness"].ToString();
                // The first row seeds oldStr, so it keeps serial 1.
                if (count == 0)
                        oldStr = tmpMatThickness;

                if (tmpMatThickness != oldStr)
                {
                    oldStr = tmpMatThickness;
                    ii++;           
                }

                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, ii.ToString());
                m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, tmpMateName);
                m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row["MatThickness"] == System.DBNull.Value ? "" : row["MatThickness"].ToString());
                m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, row["amountName"] == System.DBNull.Value ? "" : row["amountName"].ToString());
                m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                double amount = row["Amount"] == System.DBNull.Value ? 1 : double.Parse(row["Amount"].ToString());
                m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0, amount);
                RowBestHeight(5, m_ReportCell.GetRows(0) - 1);

                count++;
            }

            MergeCell(m_ReportCell, 5, 2);
            MergeCell(m_ReportCell, 5, 3);
            //合并序号
            MergeCell(m_ReportCell, 5, 1);
        }
        /// <summary>
        /// Summary with one amount column per floor. Its template has one more header row than the
        /// others, so it deletes row 6 instead of row 5 and numbers rows with -7.
        /// </summary>
        private void 工程量汇总明细表()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            Processfrm frm = new Processfrm();
            frm.Show();
            frm.pBar.Value = 0;
            frm.pBar.Maximum = 100;
            frm.pBar.Value = 60;

            if (comb_Parame.SelectedIndex == 0)
                工程量汇总明细表1();
            else
                工程量汇总明细表2();

            string projectName = "工程名称：" + Path.GetFileNameWithoutExtension(CProjectManage.ProjectManage.ProjectName);
            m_ReportCell.DeleteRow(6,1, 0);
            m_ReportCell.S(1, 3, 0, projectName);

            m_ReportCell.WorkbookReadonly = true;

            frm.pBar.Value = 100;
            frm.Dispose();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// 分类求汇总
        /// </summary>
        private void 工程量汇总明细表1()
        {   
            // Works in two passes. First it appends the project-wide totals, one row per amount
            // name, property and unit, as in 工程量汇总表1. Then each floor gets a column headed with
            // the floor name in row 5. Each data row from 6 down is filled with that floor's
            // amount where the floor's grouped name and property match columns 2 and 3 of the row;
            // rows with no match stay blank. Finally the last column is deleted.
            DataSet ds;
            int i=0;
            int j=0;
            //工程量汇总
            string sql = "SELECT Max(UBaseData.Code) as compCode,UCompAmount.Property, UCompAmount.Name, "+
                         "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) as unit, "+
                         "Max(UCompAmount.ModalID) as Mod_expID  "+
                         "FROM  UCompAmount, Floor, PicInfo,UCompPrivateProperty,UBaseData "+
                         "where UCompAmount.PicID=PicInfo.ID  "+
                         "and PicInfo.FloorId=Floor.ID "+
                         "and UCompAmount.PPID=UCompPrivateProperty.ID " +
                         "and UCompPrivateProperty.CompID=UBaseData.ID "+
                         "GROUP BY UCompAmount.Property, UCompAmount.Name,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) "+
                         "order by Max(UBaseData.Code),UCompAmount.Property,Max(UCompAmount.ModalID)";
            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            ds=userData.GetDataSetBySql(sql, fileName);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                i=m_ReportCell.GetRows(0)-7;
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, i.ToString());
                m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row["Name"] == System.DBNull.Value ? "" : row["Name"].ToString());
                m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString());
                m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                double amount = row["Amount"] == System.DBNull.Value ? 1 : double.Parse(row["Amount"].ToString());
                m_ReportCell.D(5, m_ReportCell.GetRows(0) - 1, 0, amount);
                RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
            }

            // Floors in table order; each one becomes a column.
            GCLDataSet.FloorRow[] floorRows = (GCLDataSet.FloorRow[])userData.Floor.Select();
            for (i = 0; i < floorRows.Length; i++)
            {
                // The first floor writes into the existing column GetCols-2. Each later floor
                // inserts a column before the last one, so floors run left to right. Example: with
                // 8 columns the first floor goes to column 6. Inserting at 7 makes 9 columns, and
                // the second floor goes to column 7. The final DeleteCol then removes column 8.
                if(i!=0)
                    m_ReportCell.InsertCol(m_ReportCell.GetCols(0)-1, 1, 0);
                int col = m_ReportCell.GetCols(0) - 2;
                m_ReportCell.S(col, 5, 0, floorRows[i].Name.ToString());
                m_ReportCell.SetCellBorder(col, 5, 0, 2,2);
                // Data rows start at row 6, below the floor-name header in row 5.
                for (int k = 6; k < m_ReportCell.GetRows(0); k++)
                {
                    // The IN list starts with j, which stays 0, followed by the floor's picture
                    // IDs. Pictures 4 and 7 give (0,4,7), and no pictures give (0).
                    string picIdList = GetPicIdStr(floorRows[i]);
                    if (picIdList == "")
                    {
                        picIdList="("+j.ToString()+")";
                    }
                    else
                    {
                        picIdList ="("+ j.ToString() + picIdList +")";
                    }
                    sql = "SELECT Max(UBaseData.Code) as compCode,UCompAmount.Property, UCompAmount.Name, "+
                         "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) as unit,Max(UCompAmount.ModalID) as Mod_expID "+
                         "FROM  UCompAmount, Floor,PicInfo, UCompPrivateProperty,UBaseData "+
                         "where UCompAmount.PicID=PicInfo.ID  and PicInfo.FloorId=Floor.ID "+
                         "and UCompAmount.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.CompID=UBaseData.ID  "+
                         "and PicInfo.ID in "+picIdList+
                         " GROUP BY UCompAmount.Property, UCompAmount.Name,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit))  "+
                         "order by Max(UBaseData.Code),UCompAmount.Property,Max(UCompAmount.ModalID)";
                    ds=userData.GetDataSetBySql(sql, fileName);
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Matches on name and property only; the unit column is not compared.
                        if (m_ReportCell.GetCellString(2, k, 0) == (row["Name"] == System.DBNull.Value ? "" : row["Name"].ToString()) &&
                            m_ReportCell.GetCellString(3,k,0)==(row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString()))
                        {
                            m_ReportCell.D(col, k, 0, row["Amount"] == System.DBNull.Value ? 0 : (double)row["Amount"]);
                            RowBestHeight(2, k);
                        }
                    }
                }        
            }

            // Removes the column that stayed to the right of all floor columns.
            m_ReportCell.DeleteCol(m_ReportCell.GetCols(0)-1,1,0);
 
        }

        /// <summary>
        /// Component-level variant of 工程量汇总明细表1. Totals are also grouped by base-data code, name
        /// and ModalID. Per-floor matching uses component name, amount name and property (columns
        /// 2-4). At the end, equal component names in column 2 are merged from row 6.
        /// </summary>
        private void 工程量汇总明细表2()
        {
            DataSet ds;
            int i = 0;
            int j = 0;
            //工程量汇总
            string sql = "SELECT UBaseData.Code,UBaseData.Name as ppName, UCompAmount.Property, UCompAmount.Name, " +
                        "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) as unit,UCompAmount.ModalID "+
                        "FROM  UCompAmount, Floor, PicInfo,UCompPrivateProperty,UBaseData "+
                        "where UCompAmount.PicID=PicInfo.ID  and PicInfo.FloorId=Floor.ID "+
                        "and UCompAmount.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.CompID=UBaseData.ID "+
                        "GROUP BY UBaseData.Code,UBaseData.Name, UCompAmount.Property, UCompAmount.Name,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)),UCompAmount.ModalID "+
                        " order by UBaseData.Code,UBaseData.Name, UCompAmount.Property,UCompAmount.ModalID";
            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            ds = userData.GetDataSetBySql(sql, fileName);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                i = m_ReportCell.GetRows(0) - 7;
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, i.ToString());
                m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row["ppName"] == System.DBNull.Value ? "" : row["ppName"].ToString());
                m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, row["Name"] == System.DBNull.Value ? "" : row["Name"].ToString());
                m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString());
                m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                double amount = row["Amount"] == System.DBNull.Value ? 1 : double.Parse(row["Amount"].ToString());
                m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0, amount);
                RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
            }

            GCLDataSet.FloorRow[] floorRows = (GCLDataSet.FloorRow[])userData.Floor.Select();
            for (i = 0; i < floorRows.Length; i++)
            {
                if (i != 0)
                    m_ReportCell.InsertCol(m_ReportCell.GetCols(0) - 1, 1, 0);
                int col = m_ReportCell.GetCols(0) - 2;
                m_ReportCell.S(col, 5, 0, floorRows[i].Name.ToString());
                m_ReportCell.SetCellBorder(col, 5, 0, 2, 2);
                for (int k = 6; k < m_ReportCell.GetRows(0); k++)
                {
                    string picIdList = GetPicIdStr(floorRows[i]);
                    if (picIdList == "")
                    {
                        picIdList = "(" + j.ToString() + ")";
                    }
                    else
                    {
                        picIdList = "(" + j.ToString() + picIdList + ")";
                    }
                    sql = "SELECT UBaseData.Code,UBaseData.Name as ppName, UCompAmount.Property, UCompAmount.Name, " +
                        "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) as unit,UCompAmount.ModalID "+
                        "FROM  UCompAmount, Floor,PicInfo, UCompPrivateProperty,UBaseData "+
                        "where UCompAmount.PicID=PicInfo.ID  and PicInfo.FloorId=Floor.ID "+
                        "and UCompAmount.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.CompID=UBaseData.ID  "+
                        "and PicInfo.ID in " + picIdList +
                        " GROUP BY UBaseData.Code,UBaseData.Name, UCompAmount.Property, UCompAmount.Name,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)),UCompAmount.ModalID "+
                        " order by UBaseData.Code,UBaseData.Name, UCompAmount.Property,UCompAmount.ModalID";
                    ds = userData.GetDataSetBySql(sql, fileName);
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        if (m_ReportCell.GetCellString(2, k, 0) == (row["ppName"] == System.DBNull.Value ? "" : row["ppName"].ToString())
                            && m_ReportCell.GetCellString(3, k, 0) == (row["Name"] == System.DBNull.Value ? "" : row["Name"].ToString())
                            && m_ReportCell.GetCellString(4, k, 0) == (row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString())
                            )
                        {
                            m_ReportCell.D(col, k, 0, row["Amount"] == System.DBNull.Value ? 0 : (double)row["Amount"]);
                            RowBestHeight(2, k);
                        }
                    }
                }
            }

            // As in 工程量汇总明细表1, the column left to the right of the floor columns is removed before
            // merging.
            m_ReportCell.DeleteCol(m_ReportCell.GetCols(0) - 1, 1, 0);
            MergeCell(m_ReportCell, 6, 2);
 
        }
        /// <summary>
        /// 将楼层中的图名组合成字符串
        /// </summary>
        /// <param name="floor"></param>
        /// <returns></returns>
        private string GetPicIdStr(GCLDataSet.FloorRow floor)
        {
            // Returns the floor's picture IDs, each preceded by a comma, such as ,4,7, or an empty
            // string when the floor has none. Callers put a number in front and wrap the result in
            // parentheses to form an SQL IN list.
            string str="";
            GCLDataSet.PicInfoRow[] picInfos = floor.GetPicInfoRows();
            foreach (GCLDataSet.PicInfoRow PicInfo in picInfos)
            {
                // Both branches prepend a comma, so a non-empty result always starts with one.
                if(str=="")
                    str=","+PicInfo.ID.ToString();
                else
                    str = str+","+ PicInfo.ID.ToString();
            }
            return str;
        }
        /// <summary>
        /// Entry from FillReportData; it needs a floor selected in tree_Detail. A picture node's
        /// Tag is not a FloorRow, so the cast gives null and the overload returns without filling.
        /// </summary>
        private void 楼层汇总工程量表()
        {
            if (tree_Detail.SelectedNode == null)
                return;
            GCLDataSet.FloorRow floorRow = tree_Detail.SelectedNode.Tag as GCLDataSet.FloorRow;
            楼层汇总工程量表(floorRow);
        }

        /// <summary>
        /// Summary for one floor, with the layout chosen by comb_Parame index. The title line is
        /// 楼层名称：, the project file name, a backslash and the detail node's FullPath. For example,
        /// project ABC and floor node 首层 give 楼层名称：ABC\首层. Both callers ensure a detail node is
        /// selected.
        /// </summary>
        private void 楼层汇总工程量表(GCLDataSet.FloorRow floorRow)
        {
            if (floorRow == null)
                return;

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            Processfrm frm = new Processfrm();
            frm.Show();
            frm.pBar.Value = 0;
            frm.pBar.Maximum = 100;
            frm.pBar.Value = 60;

            if (comb_Parame.SelectedIndex == 0)
                楼层汇总工程量表1(floorRow);
            else
                楼层汇总工程量表2(floorRow);
 
            m_ReportCell.DeleteRow(5, 1,0);
            m_ReportCell.S(1, 3, 0, "楼层名称：" + Path.GetFileNameWithoutExtension(CProjectManage.ProjectManage.ProjectName)+"\\"+tree_Detail.SelectedNode.FullPath);

            m_ReportCell.WorkbookReadonly = true;

            frm.pBar.Value = 100;
            frm.Dispose();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sums Result × Floor.Numb per amount property, name and unit for the pictures of one
        /// floor. The IN list starts with the floor ID and then its picture IDs, so floor 3 with
        /// pictures 10 and 11 gives (3,10,11). PicInfo.FloorId is also fixed to the floor. Rows are
        /// numbered 1, 2, … by ii, and the row height is refitted after each column write.
        /// </summary>
        private void 楼层汇总工程量表1(GCLDataSet.FloorRow floorRow)
        {
            DataSet ds;
            int ii = 0;
            int floorId = 0;
            floorId = floorRow.ID;
            string picIdList =GetPicIdStr(floorRow);
            if (picIdList == "")
            {
                picIdList = "("+ floorId.ToString() + ")";
            }
            else
            {
                picIdList ="("+ floorId.ToString() + picIdList+")";
            }

            string sql = "SELECT Max(UBaseData.Code) as compCode,UCompAmount.Property, UCompAmount.Name, "+
                         "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) as unit,Max(UCompAmount.ModalID) as Mod_expID "+
                         "FROM  UCompAmount,Floor,PicInfo,UCompPrivateProperty,UBaseData "+
                         "where UCompAmount.PicID=PicInfo.ID  and PicInfo.FloorId=Floor.ID "+
                         "and UCompAmount.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.CompID=UBaseData.ID " +
                         "and PicInfo.ID in " + picIdList + " and PicInfo.FloorId=" + floorId.ToString() +
                         " GROUP BY UCompAmount.Property, UCompAmount.Name,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) "+
                         " order by Max(UBaseData.Code), UCompAmount.Property,Max(UCompAmount.ModalID)";
            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            ds = userData.GetDataSetBySql(sql, fileName);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ii++;
                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, ii.ToString());
                RowBestHeight(1, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row["Name"] == System.DBNull.Value ? "" : row["Name"].ToString());
                RowBestHeight(2, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString());
                RowBestHeight(3, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                RowBestHeight(4, m_ReportCell.GetRows(0) - 1);
                double amount = row["Amount"] == System.DBNull.Value ? 1 : double.Parse(row["Amount"].ToString());
                m_ReportCell.D(5, m_ReportCell.GetRows(0) - 1, 0, amount);
                RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
            }
        }

        /// <summary>
        /// Component-level variant of 楼层汇总工程量表1 for one floor. It adds the component name in column
        /// 2 and merges equal names starting at row 5.
        /// </summary>
        private void 楼层汇总工程量表2(GCLDataSet.FloorRow floorRow)
        {
            DataSet ds;
            int ii = 0;
            int floorId = 0;
            floorId = floorRow.ID;
            string picIdList = GetPicIdStr(floorRow);
            if (picIdList == "")
            {
                picIdList = "(" + floorId.ToString() + ")";
            }
            else
            {
                picIdList = "(" + floorId.ToString() + picIdList + ")";
            }

            string sql = "SELECT UBaseData.Code,UBaseData.Name as ppName, UCompAmount.Property, UCompAmount.Name, " +
                        "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) as unit,UCompAmount.ModalID "+
                        "FROM  UCompAmount, Floor,PicInfo, UCompPrivateProperty,UBaseData "+
                        "where UCompAmount.PicID=PicInfo.ID  and PicInfo.FloorId=Floor.ID "+
                        "and UCompAmount.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.CompID=UBaseData.ID  "+
                        "and PicInfo.ID in " + picIdList + " and PicInfo.FloorId=" + floorId.ToString() +
                        " GROUP BY UBaseData.Code,UBaseData.Name, UCompAmount.Property, UCompAmount.Name,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)),UCompAmount.ModalID  " +
                        " order by UBaseData.Code,UBaseData.Name, UCompAmount.Property,UCompAmount.ModalID";
            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            ds = userData.GetDataSetBySql(sql, fileName);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ii++;
                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, ii.ToString());
                m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row["ppName"] == System.DBNull.Value ? "" : row["ppName"].ToString());
                m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, row["Name"] == System.DBNull.Value ? "" : row["Name"].ToString());
                m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString());
                m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                double amount = row["Amount"] == System.DBNull.Value ? 1 : double.Parse(row["Amount"].ToString());
                m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0, amount);
                RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
            }

            MergeCell(m_ReportCell, 5, 2);
        }
        /// <summary>
        /// 按选中图形(或表格)对楼层查询
        /// </summary>
        private void 楼层汇总工程量表按图形(GCLDataSet.PicInfoRow picRow)
        {
            // Picture-level summary chosen from tree_Detail. It writes the type 1 block and then
            // the type 2 block for the picture, in the layout picked by comb_Parame. It then
            // titles the sheet with the picture node's path, such as 楼层名称：ABC\首层\图1, and locks it.
            if (picRow == null)
                return ;

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            Processfrm frm = new Processfrm();
            frm.Show();
            frm.pBar.Value = 0;
            frm.pBar.Maximum = 100;
            frm.pBar.Value = 60;

            if (comb_Parame.SelectedIndex == 0)
                楼层汇总工程量表按图形1(picRow);
            else 楼层汇总工程量表按图形2(picRow);

            m_ReportCell.DeleteRow(5, 1,0);
            m_ReportCell.S(1, 3, 0, "楼层名称：" + Path.GetFileNameWithoutExtension(CProjectManage.ProjectManage.ProjectName) + "\\" + tree_Detail.SelectedNode.FullPath);
            m_ReportCell.WorkbookReadonly = true;

            frm.pBar.Value = 100;
            frm.Dispose();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Type 1 block, then type 2 block, each with its own header row.
        /// </summary>
        private void 楼层汇总工程量表按图形1(GCLDataSet.PicInfoRow picRow)
        {
            楼层汇总工程量表按图形1(picRow, 1);
            楼层汇总工程量表按图形1(picRow, 2);
        }

        private void 楼层汇总工程量表按图形2(GCLDataSet.PicInfoRow picRow)
        {
            楼层汇总工程量表按图形2(picRow, 1);
            楼层汇总工程量表按图形2(picRow, 2);
        }

        /// <summary>
        /// Appends one block for a picture and type. It starts with a shaded header row merged over
        /// columns 1-6, naming floor and picture (plus \表格 for type 2). Then it adds one row per
        /// amount name, property and unit, summed as Result × Floor.Numb. Numbering restarts at 1
        /// in each block, and no header is written when the query returns no rows.
        /// </summary>
        private void 楼层汇总工程量表按图形1(GCLDataSet.PicInfoRow picRow, int type)
        {
            DataSet ds;

            int ii = 0;
            string floorname = picRow.FloorRow.Name.ToString();
            string picname = picRow.Name.ToString();
            if (type == 2) picname+="\\表格";
            int picId = picRow.ID;
            // Filtered by the private property's picture and type, so only components on this
            // picture with this type count.
            string sql = "SELECT Max(UBaseData.Code) as compCode,UCompAmount.Property, UCompAmount.Name, " +
                         "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) as unit,Max(UCompAmount.ModalID) as Mod_expID "+
                         "FROM  UCompAmount,Floor,PicInfo,UCompPrivateProperty,UBaseData " +
                         "where UCompAmount.PicID=PicInfo.ID  and PicInfo.FloorId=Floor.ID "+
                         "and UCompAmount.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.CompID=UBaseData.ID  "+
                         "and UCompPrivateProperty.PicID=" + picId+
                         "and UCompPrivateProperty.Type=" + type+
                         " GROUP BY UCompAmount.Property, UCompAmount.Name,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit))  "+
                         "order by Max(UBaseData.Code), UCompAmount.Property,Max(UCompAmount.ModalID)";
            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            ds = userData.GetDataSetBySql(sql, fileName);
            
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ii++;
                // The header row is created on the first result row only, so an empty result adds
                // nothing.
                if (ii == 1)
                {
                    m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                    m_ReportCell.MergeCells(1, m_ReportCell.GetRows(0) - 1, 6, m_ReportCell.GetRows(0) - 1);
                    m_ReportCell.SetCellAlign(1, m_ReportCell.GetRows(0) - 1, 0, 33);
                    m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, "楼层："+floorname+"\\"+picname);
                    RowBestHeight(1, m_ReportCell.GetRows(0) - 1);

                    m_ReportCell.SetCellBackColor(1, m_ReportCell.GetRows(0) - 1, 0, m_ReportCell.FindColorIndex(16767411,1));
                }

                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                m_ReportCell.SetCellAlign(1, m_ReportCell.GetRows(0) - 1, 0, 36);
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, ii.ToString());
                RowBestHeight(1, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row["Name"] == System.DBNull.Value ? "" : row["Name"].ToString());
                RowBestHeight(2, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString());
                RowBestHeight(3, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                RowBestHeight(4, m_ReportCell.GetRows(0) - 1);
                double amount = row["Amount"] == System.DBNull.Value ? 1 : double.Parse(row["Amount"].ToString());
                m_ReportCell.D(5, m_ReportCell.GetRows(0) - 1, 0, amount);
                RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
            }
        }
        /// <summary>
        /// Component-level block for a picture and type, with the same header and numbering as
        /// 楼层汇总工程量表按图形1. It adds the component name in column 2. Equal names are merged within this
        /// block only, starting from the row count taken before the block (msg).
        /// </summary>
        private void 楼层汇总工程量表按图形2(GCLDataSet.PicInfoRow picRow, int type)
        {
            DataSet ds;

            int ii = 0;
            int msg = m_ReportCell.GetRows(0);
            string floorname = picRow.FloorRow.Name.ToString();
            string picname = picRow.Name.ToString();
            if(type==2) picname+="\\表格";
            int picId = picRow.ID;
            string sql = "SELECT UBaseData.Code,UBaseData.Name as ppName, UCompAmount.Property, UCompAmount.Name, " +
                        "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) as unit,UCompAmount.ModalID "+
                        "FROM  UCompAmount, Floor,PicInfo, UCompPrivateProperty,UBaseData "+
                        "where UCompAmount.PicID=PicInfo.ID  and PicInfo.FloorId=Floor.ID "+
                        "and UCompAmount.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.CompID=UBaseData.ID  "+
                        "and UCompPrivateProperty.PicID=" + picId+
                        "and UCompPrivateProperty.Type=" + type+
                        " GROUP BY UBaseData.Code,UBaseData.Name, UCompAmount.Property, UCompAmount.Name,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)),UCompAmount.ModalID  " +
                        " order by UBaseData.Code,UBaseData.Name, UCompAmount.Property,UCompAmount.ModalID";
            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            ds = userData.GetDataSetBySql(sql, fileName);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ii++;
                if (ii == 1)
                {
                    m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                    m_ReportCell.MergeCells(1, m_ReportCell.GetRows(0) - 1, 6, m_ReportCell.GetRows(0) - 1);
                    m_ReportCell.SetCellAlign(1, m_ReportCell.GetRows(0) - 1, 0, 33);
                    m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, "楼层："+floorname+"\\"+picname);
                    RowBestHeight(1, m_ReportCell.GetRows(0) - 1);

                    m_ReportCell.SetCellBackColor(1, m_ReportCell.GetRows(0) - 1, 0, m_ReportCell.FindColorIndex(16767411,1));
                }

                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                m_ReportCell.SetCellAlign(1, m_ReportCell.GetRows(0) - 1, 0, 36);
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, ii.ToString());
                m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row["ppName"] == System.DBNull.Value ? "" : row["ppName"].ToString());
                m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, row["Name"] == System.DBNull.Value ? "" : row["Name"].ToString());
                m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString());
                m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                double amount = row["Amount"] == System.DBNull.Value ? 1 : double.Parse(row["Amount"].ToString());
                m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0, amount);
                RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
            }

            MergeCell(m_ReportCell, msg, 2);
        }
        /// <summary>
        /// Returns sysidstr followed by the IDs of every descendant of sysId, comma-separated. For
        /// each child it adds the child, then each grandchild, and recurses from the grandchild, so
        /// each descendant is added once. Example: sysidstr 5, node 5 with children 6 and 8, and
        /// node 6 with child 7 give 5,6,7,8.
        /// </summary>
        private string GetSqlBySysID(int sysId, string sysidstr)
        {
            // Starts from the caller's list; descendants are appended after it.
            string tmpsql = sysidstr;
            GCLDataSet.SysCodeRow[] sysCodeRows = (GCLDataSet.SysCodeRow[])userData.SysCode.Select("PID=" + sysId.ToString());
            foreach (GCLDataSet.SysCodeRow sysCodeRow in sysCodeRows)
            {
                if (tmpsql == "")
                {
                    tmpsql = sysCodeRow.ID.ToString();
                }
                else
                {
                    tmpsql = tmpsql + "," + sysCodeRow.ID.ToString();
                }

                GCLDataSet.SysCodeRow[] sysCodeRows2 = (GCLDataSet.SysCodeRow[])userData.SysCode.Select("PID=" + sysCodeRow.ID.ToString());
                if (sysCodeRows2.Length > 0)
                {
                    foreach (GCLDataSet.SysCodeRow sysCodeRow2 in sysCodeRows2)
                    {
                        tmpsql = tmpsql + "," + sysCodeRow2.ID.ToString();
                        tmpsql = GetSqlBySysID(sysCodeRow2.ID, tmpsql);
                    }
                }
            }
            return tmpsql;
        }

        /// <summary>
        /// System summary for the SysCode node selected in tree_Detail. It does nothing without a
        /// selected node whose Tag is a SysCodeRow. The title row reads 系统编号： followed by the
        /// node's path from the root, such as A/B/C.
        /// </summary>
        private void 系统汇总工程量表()
        {
            if (tree_Detail.SelectedNode == null)
                return;
            GCLDataSet.SysCodeRow sysNoRow = tree_Detail.SelectedNode.Tag as GCLDataSet.SysCodeRow;
            if (sysNoRow == null)
                return;

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            Processfrm frm = new Processfrm();
            frm.Show();
            frm.pBar.Value = 0;
            frm.pBar.Maximum = 100;
            frm.pBar.Value = 60;

            if (comb_Parame.SelectedIndex == 0)
                系统汇总工程量表1(sysNoRow);
            else
                系统汇总工程量表2(sysNoRow);

            string sysNoStr="";
            if(sysNoRow.ID.ToString()!="")
                sysNoStr=GetSysNoStr(sysNoRow.ID.ToString(),"");

            m_ReportCell.DeleteRow(5, 1,0);
            m_ReportCell.S(1, 3, 0, "系统编号：" + sysNoStr);

            m_ReportCell.WorkbookReadonly = true;

            frm.pBar.Value = 100;
            frm.Dispose();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sums Result × Floor.Numb per amount property, name and unit over every component whose
        /// SysNoID is the chosen system code or one of its descendants. GetSqlBySysID starts its
        /// list with the code itself, so the IN list holds at least that ID, as in (5,6,7,8).
        /// </summary>
        private void 系统汇总工程量表1(GCLDataSet.SysCodeRow sysNoRow)
        {
            DataSet ds;
            int ii = 0;
            int sysnoid = 0;
            sysnoid = sysNoRow.ID;
            string sysIdList = GetSqlBySysID(sysnoid, sysnoid.ToString());
            if (sysIdList == "")
            {
                sysIdList = "("+sysnoid.ToString()+")";
            }
            else
            {
                sysIdList = "(" + sysIdList + ")";
            }
            string sql = "SELECT Max(UBaseData.Code) as ppCode,UCompAmount.Property, UCompAmount.Name, " +
                         "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) as unit,Max(UCompAmount.ModalID) as Mod_expID "+
                         "FROM  UCompAmount, Floor,PicInfo, UCompPrivateProperty,UBaseData,SysCode "+
                         "where UCompAmount.PicID=PicInfo.ID  and PicInfo.FloorId=Floor.ID "+
                         "and UCompAmount.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.CompID=UBaseData.ID "+
                         "and SysCode.ID=UCompPrivateProperty.SysNoID  AND SysCode.ID in " + sysIdList +
                         "GROUP BY UCompAmount.Property, UCompAmount.Name,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit))  "+
                         "order by Max(UBaseData.Code),UCompAmount.Property,Max(UCompAmount.ModalID)";
            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            ds = userData.GetDataSetBySql(sql, fileName);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                ii = m_ReportCell.GetRows(0) - 6;
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, ii.ToString());
                RowBestHeight(1, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row["Name"] == System.DBNull.Value ? "" : row["Name"].ToString());
                RowBestHeight(2, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString());
                RowBestHeight(3, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                RowBestHeight(4, m_ReportCell.GetRows(0) - 1);
                double amount = row["Amount"] == System.DBNull.Value ? 1 : double.Parse(row["Amount"].ToString());
                m_ReportCell.D(5, m_ReportCell.GetRows(0) - 1, 0, row["Amount"] == System.DBNull.Value ? 0 : (double)row["Amount"]);
                RowBestHeight(5, m_ReportCell.GetRows(0) - 1);

            }
        }

        /// <summary>
        /// Component-level variant of 系统汇总工程量表1. It adds the component name in column 2 and merges
        /// equal names from row 5.
        /// </summary>
        private void 系统汇总工程量表2(GCLDataSet.SysCodeRow sysNoRow)
        {
            DataSet ds;
            int ii = 0;
            int sysnoid = 0;
            sysnoid = sysNoRow.ID;
            string sysIdList = GetSqlBySysID(sysnoid, sysnoid.ToString());
            if (sysIdList == "")
            {
                sysIdList = "(" + sysnoid.ToString() + ")";
            }
            else
            {
                sysIdList = "(" + sysIdList + ")";
            }
            string sql = "SELECT UBaseData.Code,UBaseData.Name as ppName, UCompAmount.Property, UCompAmount.Name, " +
                         "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) as unit,UCompAmount.ModalID "+
                         "FROM  UCompAmount, Floor,PicInfo,UCompPrivateProperty,UBaseData,SysCode "+
                         "where UCompAmount.PicID=PicInfo.ID  and PicInfo.FloorId=Floor.ID "+
                         "and UCompAmount.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.CompID=UBaseData.ID "+
                         "and SysCode.ID=UCompPrivateProperty.SysNoID  AND SysCode.ID in " + sysIdList +
                         "GROUP BY UBaseData.Code,UBaseData.Name, UCompAmount.Property, UCompAmount.Name,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)),UCompAmount.ModalID  " +
                         "order by UBaseData.Code,UBaseData.Name, UCompAmount.Property,UCompAmount.ModalID";

            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            ds = userData.GetDataSetBySql(sql, fileName);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                ii = m_ReportCell.GetRows(0) - 6;
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, ii.ToString());
                m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row["ppName"] == System.DBNull.Value ? "" : row["ppName"].ToString());
                m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, row["Name"] == System.DBNull.Value ? "" : row["Name"].ToString());
                m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString());
                m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                double amount = row["Amount"] == System.DBNull.Value ? 1 : double.Parse(row["Amount"].ToString());
                m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0, row["Amount"] == System.DBNull.Value ? 0 : (double)row["Amount"]);
                RowBestHeight(5, m_ReportCell.GetRows(0) - 1);

            }

            MergeCell(m_ReportCell, 5, 2);
        }

        /// <summary>
        /// Lists every RelateInfo row with its amount (Result × Floor.Numb), ordered by ItemID and
        /// then picture. Each row is appended and numbered first. A row with an empty ItemID is
        /// deleted again, so the next row reuses the same number. Column 3 shows
        /// floor/picture/component, such as 首层/图1/X. No progress form is shown and the sheet is not
        /// locked.
        /// </summary>
        private void 定额工程量明细表()
        {
            DataSet ds;
            string projectName = "工程名称：" + Path.GetFileNameWithoutExtension(CProjectManage.ProjectManage.ProjectName);
            int j = 0;

            string sql = "SELECT RelateInfo.ItemID,RelateInfo.Unit,RelateInfo.Result*Floor.Numb as Amount,RelateInfo.Type,UBaseData.Name as ppName,UCompPrivateProperty.PicID,RelateInfo.Property,RelateInfo.ModalNo " +
                         "FROM RelateInfo,UCompPrivateProperty,UBaseData,Floor,PicInfo " +
                         "Where RelateInfo.PPID=UCompPrivateProperty.ID and PicInfo.ID=UCompPrivateProperty.PicID and UCompPrivateProperty.CompID=UBaseData.ID and PicInfo.FloorId=Floor.ID " +
                         "Order by RelateInfo.ItemID,UCompPrivateProperty.PicID";
            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            ds = userData.GetDataSetBySql(sql, fileName);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                j = m_ReportCell.GetRows(0) - 6;
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, j.ToString());
                RowBestHeight(1, m_ReportCell.GetRows(0) - 1);
                string itmID = row["ItemID"].ToString();
                if (itmID=="")
                {
                    m_ReportCell.DeleteRow(m_ReportCell.GetRows(0) - 1, 1,0);
                }
                else
                {
                    m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row["ModalNo"] == System.DBNull.Value ? "" : row["ModalNo"].ToString());
                    RowBestHeight(2, m_ReportCell.GetRows(0) - 1);
                    int picIdVal = (int)row["PicID"];
                    string fullPicPath = GetFullPicPath(picIdVal);
                    fullPicPath += "/" + row["ppName"].ToString();
                    m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, fullPicPath);
                    RowBestHeight(3, m_ReportCell.GetRows(0) - 1);
                    m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString());
                    RowBestHeight(4, m_ReportCell.GetRows(0) - 1);
                    m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                    RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
 
                    int unitVal = GetUnitConVal(row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                    if (row["Amount"] == System.DBNull.Value )
                    {
                        m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0, 0);
                        RowBestHeight(6, m_ReportCell.GetRows(0) - 1);
                    }
                    else
                    {
                        // Amounts are divided by the unit's conversion value. Example: Amount 2500
                        // with a unit whose ConvertVars is 1000 shows 2.5. Units not in the table
                        // divide by 1, and a null amount is written as 0.
                        double amount = double.Parse(row["Amount"].ToString()) / unitVal;
                        m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0,amount);
                        RowBestHeight(6, m_ReportCell.GetRows(0) - 1);
                    }
                }
            }

            m_ReportCell.DeleteRow(5, 1,0);
            m_ReportCell.S(1, 3, 0, projectName);
        }

        /// <summary>
        /// Builds floor name/picture name for a picture ID. It expects the ID to exist in PicInfo,
        /// and returns an empty string when the picture has no floor row.
        /// </summary>
        private string GetFullPicPath(int picId)
        {
            string picPath = "";
            GCLDataSet.PicInfoRow[] PicInforows = 
                (GCLDataSet.PicInfoRow[])userData.PicInfo.Select("ID="+picId.ToString());
            GCLDataSet.PicInfoRow pIRow = PicInforows[0];
            if (pIRow != null)
            {
                GCLDataSet.FloorRow fRow = pIRow.FloorRow;
                if (fRow != null)
                    picPath = fRow.Name.ToString() + "/" + pIRow.Name.ToString();
            }
            return picPath;
        }
        /// <summary>
        /// Summary by ItemID. Each group's description and ModalNo come from the first in-memory
        /// RelateInfo row with that ItemID. Layout 0 writes the unit in column 5 and the amount in
        /// 6. Layout 1 adds the property in 5, moving the unit to 6 and the amount to 7. Amounts
        /// are divided by the unit's conversion value, and rows with an empty ItemID are removed as
        /// in 定额工程量明细表.
        /// </summary>
        private void 定额工程量汇总表()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            Processfrm frm = new Processfrm();
            frm.Show();
            frm.pBar.Value = 0;
            frm.pBar.Maximum = 100;
            frm.pBar.Value = 60;

            DataSet ds;
            int j = 0;

            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            // Layout 0 groups by ItemID and unit; layout 1 also groups by property.
            if (comb_Parame.SelectedIndex == 0)
            {
                ds = 定额工程量汇总表1(fileName);
            }
            else
            {
                ds = 定额工程量汇总表2(fileName);
            }
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                j = m_ReportCell.GetRows(0) - 6;
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, j.ToString());
                RowBestHeight(1, m_ReportCell.GetRows(0) - 1);
                string itmID = row["ItemID"].ToString();
                if (itmID == "")
                {
                    m_ReportCell.DeleteRow(m_ReportCell.GetRows(0) - 1, 1,0);
                }
                else
                {
                    // ItemID must parse as an integer here; a non-numeric value makes int.Parse
                    // throw.
                    int itemId=int.Parse(row["ItemID"].ToString());
                    GCLDataSet.RelateInfoRow rInfoRow = GetTmpRelateInfoRow2(itemId);
                    string tmpDesc="";
                    string tmpModNo="";
                    string tmpUnit = "";
                    if (rInfoRow != null)
                    {
                        tmpDesc = rInfoRow.IsDescNull() ? "" : rInfoRow.Desc.ToString();
                        tmpModNo = rInfoRow.IsModalNoNull() ? "" : rInfoRow.ModalNo.ToString();
                    }
                    m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, tmpModNo);
                    RowBestHeight(3, m_ReportCell.GetRows(0) - 1);
                    m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, tmpDesc);
                    RowBestHeight(4, m_ReportCell.GetRows(0) - 1);
                    System.Int32 unitMulVal = 1;
                    if (comb_Parame.SelectedIndex == 0)
                    {
                        m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                        RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
                        unitMulVal = GetUnitConVal(row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                        if (row["Amount"] == System.DBNull.Value)
                        {
                            m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0, 0);
                            RowBestHeight(6, m_ReportCell.GetRows(0) - 1);
                        }
                        else
                        {
                            double amount = double.Parse(row["Amount"].ToString()) / unitMulVal;
                            m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0, amount);
                            RowBestHeight(6, m_ReportCell.GetRows(0) - 1);
                        }
                    }
                    else
                    {
                        m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, row["Property"] == System.DBNull.Value ? "" : row["Property"].ToString());
                        RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
                        m_ReportCell.S(6, m_ReportCell.GetRows(0) - 1, 0, row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                        RowBestHeight(6, m_ReportCell.GetRows(0) - 1);
                        unitMulVal = GetUnitConVal(row["Unit"] == System.DBNull.Value ? "" : row["Unit"].ToString());
                        if (row["Amount"] == System.DBNull.Value)
                        {
                            m_ReportCell.D(7, m_ReportCell.GetRows(0) - 1, 0, 0);
                            RowBestHeight(7, m_ReportCell.GetRows(0) - 1);
                        }
                        else
                        {
                            double amount = double.Parse(row["Amount"].ToString()) / unitMulVal;
                            m_ReportCell.D(7, m_ReportCell.GetRows(0) - 1, 0, amount);
                            RowBestHeight(7, m_ReportCell.GetRows(0) - 1);
                        }
                    }
                }
            }

            string projectName = "工程名称：" + Path.GetFileNameWithoutExtension(CProjectManage.ProjectManage.ProjectName);
            m_ReportCell.DeleteRow(5, 1,0);
            m_ReportCell.S(1, 3, 0, projectName);

            m_ReportCell.WorkbookReadonly = true;

            frm.pBar.Value = 100;
            frm.Dispose();
            System.Windows.Forms.Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// The inner query computes Result × Floor.Numb for every RelateInfo row, and the outer
        /// query sums it per ItemID and unit. Example: two rows of item 12 with unit U and amounts
        /// 3 and 4 give one row 12, U, 7.
        /// </summary>
        private DataSet 定额工程量汇总表1(string userDataPath)
        {
            DataSet ds;
            string sql = "SELECT ItemID,Unit,Sum(Amount) as Amount From (" +
                        "SELECT RelateInfo.ItemID,RelateInfo.Unit,RelateInfo.Result*Floor.Numb as Amount " +
                        "FROM RelateInfo,UCompPrivateProperty,Floor,PicInfo "+
                        "Where UCompPrivateProperty.ID=RelateInfo.PPID and UCompPrivateProperty.PicID=PicInfo.ID and Floor.ID=PicInfo.FloorId) " +
                        "Group by ItemID,Unit Order by ItemID";
            ds = userData.GetDataSetBySql(sql, userDataPath);
            return ds;
        }

        /// <summary>
        /// Same as 定额工程量汇总表1 but also grouped by Property, so one ItemID can give several rows.
        /// </summary>
        private DataSet 定额工程量汇总表2(string userDataPath)
        {
            DataSet ds;
            string sql = "Select ItemID,Unit,Property,Sum(Amount) as Amount From (" +
                         "SELECT RelateInfo.ItemID,RelateInfo.Unit,RelateInfo.Result*Floor.Numb as Amount,RelateInfo.Property " +
                         "FROM RelateInfo,UCompPrivateProperty,Floor,PicInfo " +
                         "Where UCompPrivateProperty.ID=RelateInfo.PPID and UCompPrivateProperty.PicID=PicInfo.ID and Floor.ID=PicInfo.FloorId) " +
                         "Group by ItemID,Property,Unit Order by ItemID";

            ds = userData.GetDataSetBySql(sql, userDataPath);
            return ds;
        }

        /// <summary>
        /// Builds a two-level list. The outer query sums the amounts of type 1 RelateInfo rows per
        /// ModalNo and ItemID. Each result becomes a parent row with its ModalNo, plus description
        /// and unit from the first RelateInfo row with that ModalNo. Below it come the type 2 rows
        /// whose PID points at a RelateInfo row with the same ModalNo. Each child shows its own
        /// ModalNo, description, property, unit and converted amount, with the floor/picture path
        /// in column 7.
        /// </summary>
        private void 清单工程量明细表()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            Processfrm frm = new Processfrm();
            frm.Show();
            frm.pBar.Value = 0;
            frm.pBar.Maximum = 100;
            frm.pBar.Value = 60;

            DataSet ds;
            int j = 0;
            string projectName = "工程名称：" + Path.GetFileNameWithoutExtension(CProjectManage.ProjectManage.ProjectName);

            string sql;
            sql = "Select ItemID,ModalNo,Sum(Amount) as Amount From (" +
                        "Select RelateInfo.ModalNo,RelateInfo.ItemID,RelateInfo.Result*Floor.Numb as Amount "+ 
                        "From RelateInfo,UCompPrivateProperty,Floor,PicInfo "+ 
                        "Where RelateInfo.Type=1 and RelateInfo.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.PicID=PicInfo.ID and Floor.ID=PicInfo.FloorId) " +
                        "Group by ModalNo,ItemID";
            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            ds = userData.GetDataSetBySql(sql, fileName);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                j = m_ReportCell.GetRows(0) - 6;
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, j.ToString());
                RowBestHeight(1, m_ReportCell.GetRows(0) - 1);
                string cyType = row["ModalNo"].ToString();
                // The lookup by ModalNo uses the in-memory table, not the query result.
                GCLDataSet.RelateInfoRow rInfoRow = GetTmpRelateInfoRow(cyType);
                string tmpDesc = "";
                string tmpUnit = "";
                if (rInfoRow != null)
                {
                    tmpDesc = rInfoRow.IsDescNull() ? "" : rInfoRow.Desc.ToString();
                    tmpUnit = rInfoRow.IsUnitNull() ? "" : rInfoRow.Unit.ToString();
                }
                m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row["ModalNo"] == System.DBNull.Value ? "" : row["ModalNo"].ToString());
                RowBestHeight(2, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, tmpDesc);
                RowBestHeight(3, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, tmpUnit);
                RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
                // Parent amounts are written as summed, without unit conversion.
                m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0, row["Amount"] == System.DBNull.Value ? 0 : (double)row["Amount"]);
                RowBestHeight(6, m_ReportCell.GetRows(0) - 1);
                

                // The ModalNo goes between single quotes with any quote doubled, so a'b becomes
                // 'a''b'.
                sql = "Select * From (Select tmpRelateInfo.ItemID,tmpRelateInfo.Result,tmpRelateInfo.PPID,tmpRelateInfo.Desc,tmpRelateInfo.Property,-1 as Floor,tmpRelateInfo.Unit,tmpRelateInfo.ModalNo,tmpRelateInfo.picID "+
                         "From RelateInfo,(Select RelateInfo.ModalNo,RelateInfo.ItemID,RelateInfo.Result*Floor.Numb as Result,RelateInfo.PPID,RelateInfo.Desc,RelateInfo.Property,RelateInfo.PID,RelateInfo.Unit,RelateInfo.ModalNo,PicInfo.ID as picID "+
                         "From RelateInfo,UCompPrivateProperty,Floor,PicInfo Where RelateInfo.Type=2 And RelateInfo.PPID=UCompPrivateProperty.ID And UCompPrivateProperty.PicID=PicInfo.ID and PicInfo.FloorId=Floor.ID) as tmpRelateInfo Where RelateInfo.ID=tmpRelateInfo.PID And RelateInfo.ModalNo='" + cyType.Replace("'", "''") + "')  Order By ItemID";
                // ds is replaced inside the loop, but foreach already holds the rows of the outer
                // result, so iteration over the parents continues unchanged.
                ds = userData.GetDataSetBySql(sql, fileName);
  
                foreach (DataRow row1 in ds.Tables[0].Rows)
                {
                    m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());

                    j = m_ReportCell.GetRows(0) - 6;
                    m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, j.ToString());
                    RowBestHeight(1, m_ReportCell.GetRows(0) - 1);
                    m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, row1["ModalNo"] == System.DBNull.Value ? "" : row1["ModalNo"].ToString());
                    RowBestHeight(2, m_ReportCell.GetRows(0) - 1);
 
                    int picIdVal = (int)row1["picID"];
                    string fullPicPath = GetFullPicPath(picIdVal);
                    m_ReportCell.S(7, m_ReportCell.GetRows(0) - 1, 0, fullPicPath);
                    RowBestHeight(7, m_ReportCell.GetRows(0) - 1);

                    m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, row1["Desc"] == System.DBNull.Value ? "" : row1["Desc"].ToString());
                    RowBestHeight(3, m_ReportCell.GetRows(0) - 1);
                    m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, row1["Property"] == System.DBNull.Value ? "" : row1["Property"].ToString());
                    RowBestHeight(4, m_ReportCell.GetRows(0) - 1);
                    m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, row1["Unit"] == System.DBNull.Value ? "" : row1["Unit"].ToString());
                    RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
                    int unitVal = GetUnitConVal(row1["Unit"] == System.DBNull.Value ? "" : row1["Unit"].ToString());
                    if (row1["Result"] == System.DBNull.Value)
                    {
                        m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0, 0);
                        RowBestHeight(6, m_ReportCell.GetRows(0) - 1);
                    }
                    else
                    {
                        // Child amounts are divided by the conversion value of their own unit.
                        double amount = double.Parse(row1["Result"].ToString()) / unitVal;
                        m_ReportCell.D(6, m_ReportCell.GetRows(0) - 1, 0, amount);
                        RowBestHeight(6, m_ReportCell.GetRows(0) - 1);
                    }
                }
            }

            m_ReportCell.DeleteRow(5, 1,0);
            m_ReportCell.S(1, 3, 0, projectName);

            m_ReportCell.WorkbookReadonly = true;

            frm.pBar.Value = 100;
            frm.Dispose();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns the first RelateInfo row whose ModalNo equals QDNo, with quotes doubled for the
        /// filter, or null when there is none.
        /// </summary>
        private GCLDataSet.RelateInfoRow GetTmpRelateInfoRow(string QDNo)
        {
            GCLDataSet.RelateInfoRow[] rInfoRows = (GCLDataSet.RelateInfoRow[])userData.RelateInfo.Select("ModalNo= '" + QDNo.ToString().Replace("'", "''")+"'");
            if (rInfoRows.Length == 0)
                return null;

            return rInfoRows[0];
        }
        /// <summary>
        /// Returns the first RelateInfo row with the given ItemID, or null when there is none.
        /// </summary>
        private GCLDataSet.RelateInfoRow GetTmpRelateInfoRow2(int ItemID)
        {
            GCLDataSet.RelateInfoRow[] rInfoRows = (GCLDataSet.RelateInfoRow[])userData.RelateInfo.Select("ItemID= " + ItemID.ToString());
            if (rInfoRows.Length == 0)
                return null;

            return rInfoRows[0];
        }
        /// <summary>
        /// Builds a two-level summary. Parents are type 1 amounts summed per ModalNo and ItemID,
        /// with description and unit from the first RelateInfo row with that ModalNo and the amount
        /// unconverted in column 7. Children are type 2 amounts whose parent RelateInfo has the
        /// same ModalNo, summed per ItemID and property. Each child takes description, unit and
        /// ModalNo from the first RelateInfo row of its ItemID, and its amount is divided by that
        /// unit's conversion value.
        /// </summary>
        private void 清单工程量汇总表()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            Processfrm frm = new Processfrm();
            frm.Show();
            frm.pBar.Value = 0;
            frm.pBar.Maximum = 100;
            frm.pBar.Value = 60;

            DataSet ds;
            int j = 0;
            string projectName = "工程名称：" + Path.GetFileNameWithoutExtension(CProjectManage.ProjectManage.ProjectName);

            string sql = "Select ModalNo,ItemID,Sum(Amount) as Amount From (" +
                        "Select RelateInfo.ModalNo, RelateInfo.ItemID, RelateInfo.Result * Floor.Numb as Amount "+
                        "From RelateInfo,UCompPrivateProperty,Floor,PicInfo "+
                        "Where RelateInfo.Type=1 and RelateInfo.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.PicID=PicInfo.ID and Floor.ID=PicInfo.FloorId) " +
                        "Group by ModalNo,ItemID";
            string fileName = CProjectManage.ProjectManage.ProjectNameWithPath;
            ds = userData.GetDataSetBySql(sql, fileName);
            // Returns when the query produced no table.
            if (ds.Tables.Count == 0)
                return;

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());
                j = m_ReportCell.GetRows(0) - 6;
                m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, j.ToString());
                RowBestHeight(1, m_ReportCell.GetRows(0) - 1);
                // A null ModalNo becomes an empty string, which still goes through the lookup and
                // is shown in column 3.
                string cyType = row["ModalNo"]==System.DBNull.Value?"":row["ModalNo"].ToString();
                GCLDataSet.RelateInfoRow rInfoRow = GetTmpRelateInfoRow(cyType);
                string tmpDesc="";
                string tmpUnit="";
                if (rInfoRow != null)
                {
                    tmpDesc=rInfoRow.IsDescNull()?"":rInfoRow.Desc.ToString();
                    tmpUnit=rInfoRow.IsUnitNull()?"":rInfoRow.Unit.ToString();
                }
                m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, cyType);
                RowBestHeight(3, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, tmpDesc);
                RowBestHeight(4, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.S(6, m_ReportCell.GetRows(0) - 1, 0, tmpUnit);
                RowBestHeight(6, m_ReportCell.GetRows(0) - 1);
                m_ReportCell.D(7, m_ReportCell.GetRows(0) - 1, 0, row["Amount"] == System.DBNull.Value ? 0 : (double)row["Amount"]);
                RowBestHeight(7, m_ReportCell.GetRows(0) - 1);

                string cl = row["ModalNo"].ToString();

                sql = "Select ItemID,Property,Sum(Amount) as Amount From (" +
                        "Select tmpRelateInfo.ItemID,tmpRelateInfo.Amount, RelateInfo.Property From RelateInfo,(" +
                        "Select RelateInfo.ModalNo,RelateInfo.ItemID,RelateInfo.Result*Floor.Numb as Amount,RelateInfo.PID "+
                        "From RelateInfo,UCompPrivateProperty,Floor,PicInfo "+
                        "Where RelateInfo.Type=2 and RelateInfo.PPId=UCompPrivateProperty.ID and UCompPrivateProperty.PicID=PicInfo.ID and Floor.ID=PicInfo.FloorId) as tmpRelateInfo "+
                        "Where RelateInfo.ID=tmpRelateInfo.PID and RelateInfo.ModalNo='" + cl.Replace("'", "''") + "' ) Group by ItemID,Property Order By ItemID";
                // As in 清单工程量明细表, the outer foreach keeps iterating the first result even though
                // ds is replaced. A child query that yields no table skips to the next parent.
                ds = userData.GetDataSetBySql(sql, fileName);

                if (ds.Tables.Count == 0)
                    continue;
                foreach (DataRow row1 in ds.Tables[0].Rows)
                {
                    m_ReportCell.InsertRow(m_ReportCell.GetRows(0), 1, m_ReportCell.GetCurSheet());

                    j = m_ReportCell.GetRows(0) - 6;
                    m_ReportCell.S(1, m_ReportCell.GetRows(0) - 1, 0, j.ToString());
                    RowBestHeight(1,m_ReportCell.GetRows(0)-1);
                    // ItemID must be numeric; int.Parse throws otherwise.
                    int itemId = int.Parse(row1["ItemID"].ToString());
                    GCLDataSet.RelateInfoRow rInfoRow1 = GetTmpRelateInfoRow2(itemId);
                    string tmpDesc1 = "";
                    string tmpUnit1 = "";
                    string tmpItemNo = "";
                    string tmpModNo = "";
                    if (rInfoRow1 != null)
                    {
                        tmpDesc1 = rInfoRow1.IsDescNull() ? "" : rInfoRow1.Desc.ToString();
                        tmpUnit1 = rInfoRow1.IsUnitNull() ? "" : rInfoRow1.Unit.ToString();
                        tmpModNo = rInfoRow1.IsModalNoNull() ? "" : rInfoRow1.ModalNo.ToString();
                    }

                    m_ReportCell.S(2, m_ReportCell.GetRows(0) - 1, 0, tmpItemNo);
                    RowBestHeight(2, m_ReportCell.GetRows(0) - 1);
                    m_ReportCell.S(3, m_ReportCell.GetRows(0) - 1, 0, tmpModNo);
                    RowBestHeight(3, m_ReportCell.GetRows(0) - 1);
                    m_ReportCell.S(4, m_ReportCell.GetRows(0) - 1, 0, tmpDesc1);
                    RowBestHeight(4, m_ReportCell.GetRows(0) - 1);
                    m_ReportCell.S(6, m_ReportCell.GetRows(0) - 1, 0, tmpUnit1);
                    RowBestHeight(6, m_ReportCell.GetRows(0) - 1);
                    m_ReportCell.S(5, m_ReportCell.GetRows(0) - 1, 0, row1["Property"] == System.DBNull.Value ? "" : row1["Property"].ToString());
                    RowBestHeight(5, m_ReportCell.GetRows(0) - 1);
                    // The conversion uses the unit from the looked-up RelateInfo row, not a unit
                    // column of the query.
                    int unitVal = GetUnitConVal(tmpUnit1);
                    if (row1["Amount"] == System.DBNull.Value)
                    {
                        m_ReportCell.D(7, m_ReportCell.GetRows(0) - 1, 0, 0);
                        RowBestHeight(7, m_ReportCell.GetRows(0) - 1);
                    }
                    else
                    {
                        double amount = double.Parse(row1["Amount"].ToString()) / unitVal;
                        m_ReportCell.D(7, m_ReportCell.GetRows(0) - 1, 0, amount);
                        RowBestHeight(7, m_ReportCell.GetRows(0) - 1);
                    }
                }
            }

            m_ReportCell.DeleteRow(5, 1,0);
            m_ReportCell.S(1, 3, 0, projectName);

            m_ReportCell.WorkbookReadonly = true;

            frm.pBar.Value = 100;
            frm.Dispose();
            System.Windows.Forms.Cursor.Current = Cursors.Default;

        }
        /// <summary>
        /// Replaces the conversion table with a fresh one and loads UnitConvert.xml from the
        /// program directory when it exists. Without the file the table stays empty, and every
        /// conversion value is 1.
        /// </summary>
        private void ReadUnitConverXml()
        {
            unitConvert = new PelteDor.Reports.UnitConvert.UnitConvertDataTable();
            if (File.Exists(CProjectManage.ProjectManage.ExePath + "\\UnitConvert.xml"))
            {
                unitConvert.Rows.Clear();
                unitConvert.ReadXml(CProjectManage.ProjectManage.ExePath + "\\UnitConvert.xml");
            }
        }
        /// <summary>
        /// Returns the divisor for an amount in the given unit: the ConvertVars of the first row
        /// whose BaseUnit matches, parsed as an integer. Null, empty or unknown units give 1,
        /// leaving amounts unchanged. ConvertVars must be an integer string, or int.Parse throws. A
        /// value of 0 makes the callers' double division yield infinity or NaN.
        /// </summary>
        private int GetUnitConVal(string baseUnit)
        {
            if (baseUnit == null)
                return 1;
            if (baseUnit == "")
                return 1;
            PelteDor.Reports.UnitConvert.UnitConvertRow[] unitConvertrows =
                (PelteDor.Reports.UnitConvert.UnitConvertRow[])this.unitConvert.Select("BaseUnit='" + baseUnit.Replace("'", "''")+"'");
            if (unitConvertrows.Length > 0)
                return int.Parse(unitConvertrows[0].ConvertVars);
            else
                return 1;
        }

        /// <summary>
        /// Collapsing the panel is turned into hiding the whole left side of splitContainer1. The
        /// panel's own collapse is cancelled, so it is still expanded when SelectTab shows the left
        /// side again.
        /// </summary>
        private void expandablePanel1_ExpandedChanging(object sender, DevComponents.DotNetBar.ExpandedChangeEventArgs e)
        {
            if (!e.NewExpandedValue)
            {
                splitContainer1.Panel1Collapsed = true;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Shows the left side again if the panel's collapse button hid it.
        /// </summary>
        public void SelectTab(int flag)
        {
            if (splitContainer1.Panel1Collapsed)
            {
                splitContainer1.Panel1Collapsed = false;
            }
        }

        /// <summary>
        /// Builds the path of system-code names from the root down to cursysid by walking PID links
        /// upward. Example: ID 3 (C, PID 2), then 2 (B, PID 1), then 1 (A, PID 0) give A/B/C. It
        /// stops at PID 0 or at an ID with no row. Exceptions are swallowed, and the path built up
        /// to that point is returned.
        /// </summary>
        private string GetSysNoStr(string cursysid,string sysnostr)
        {
            string str = sysnostr;
            try
            {
                GCLDataSet.SysCodeRow[] sysCodeRows = (GCLDataSet.SysCodeRow[])userData.SysCode.Select("ID=" + cursysid);
                if (sysCodeRows.Length == 0)
                    return str;
                GCLDataSet.SysCodeRow SCRow = sysCodeRows[0];
                if (SCRow != null)
                {
                    string tmpName = SCRow.Name.ToString();
                    int pid = SCRow.PID;
                    if (str == "")
                    {
                        str = tmpName;
                    }
                    else
                    {
                        str = tmpName + "/" + str;
                    }
                    // Each level prepends its name and recurses to the parent, so the PID links
                    // are expected to end at 0.
                    if(pid!=0)
                        str = GetSysNoStr(pid.ToString(),str);
                }
            }
            catch
            {
            }
            return str;
        }
    }
}
