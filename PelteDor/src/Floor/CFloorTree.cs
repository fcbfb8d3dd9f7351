/*
 * Shows the project's floors as root nodes of a tree, with each floor's drawings as child nodes,
 * and shows the selected floor's parameters in a grid below the tree. The tree is built from the
 * Floor and PicInfo tables of the GCLDataSet passed in through DataSet. Saving and loading drawing
 * content is left to the host through delegates. Before a drawing node loses the selection,
 * SavePicEvent must return true or the selection change is cancelled. After each selection,
 * AfterSelectedNode receives the drawing node, or null when a floor is selected. The context menu
 * and the toolbar buttons share the same click handlers, and each node's image index decides which
 * of them are enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using CGCLDataService.GCLDataSetTableAdapters;
using CGCLDataService;
using WelmeDex;

namespace PelteDor.Floor
{
    /// <summary>
    /// 楼层图形结构树
    /// </summary>
    public class CFloorTree : UserControl
    {
        /// <summary>
        /// Owns the context menu, image list, grid and tab item that are created with it, so
        /// Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds two levels only: floor nodes at the root and drawing nodes beneath them. Each
        /// node's Name is its row ID as a string, and its Tag is the FloorRow or PicInfoRow.
        /// </summary>
        private System.Windows.Forms.TreeView tree_Floors;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private WelmeDex.CGridBase cGridBase1;
        /// <summary>
        /// Each node's image index also tells its kind: 0 marks a floor, and 1 or 2 marks a
        /// drawing, taken from PicInfoRow.Type. StartOperate and SetMenuButtonValid depend on this.
        /// </summary>
        private System.Windows.Forms.ImageList imageList_Floors;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Floors;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Add;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Del;
        private System.Windows.Forms.ToolStripMenuItem mbtn_ReName;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Floors;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Copy;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Paste;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem tabItem8;
        private DevComponents.DotNetBar.ButtonItem buttonItem68;
        private DevComponents.DotNetBar.ButtonItem buttonItem69;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem btn_楼层设置;
        private DevComponents.DotNetBar.ButtonItem btn_新建图形;
        private DevComponents.DotNetBar.ButtonItem btn_删除图形;
        private DevComponents.DotNetBar.ButtonItem btn_重命名;
        private DevComponents.DotNetBar.ButtonItem btn_复制;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonItem btn_粘贴;

        public CFloorTree()
        {
            InitializeComponent();
            // Cuts the grid back to its first row, so no floor values show until a floor is
            // selected. DispFloorInfo starts from the same state.
            cGridBase1.Rows.Count = 1;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// Lays out the control: a toolbar docked at the top, and below it a split container with
        /// the tree above (307 px) and the floor-property grid below. Layout is suspended until all
        /// the settings are applied.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFloorTree));
            this.tree_Floors = new System.Windows.Forms.TreeView();
            this.contextMenuStrip_Floors = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mbtn_Floors = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mbtn_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtn_Del = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mbtn_ReName = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtn_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtn_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList_Floors = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl2 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.cGridBase1 = new WelmeDex.CGridBase(this.components);
            this.tabItem8 = new DevComponents.DotNetBar.TabItem(this.components);
            this.buttonItem68 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem69 = new DevComponents.DotNetBar.ButtonItem();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btn_楼层设置 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_新建图形 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_删除图形 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_重命名 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_复制 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_粘贴 = new DevComponents.DotNetBar.ButtonItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenuStrip_Floors.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl2)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tree_Floors
            // 
            this.tree_Floors.ContextMenuStrip = this.contextMenuStrip_Floors;
            this.tree_Floors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree_Floors.HideSelection = false;
            this.tree_Floors.ImageIndex = 0;
            this.tree_Floors.ImageList = this.imageList_Floors;
            this.tree_Floors.Location = new System.Drawing.Point(0, 0);
            this.tree_Floors.Name = "tree_Floors";
            this.tree_Floors.SelectedImageIndex = 0;
            this.tree_Floors.Size = new System.Drawing.Size(196, 307);
            this.tree_Floors.TabIndex = 0;
            this.tree_Floors.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_Floors_AfterSelect);
            this.tree_Floors.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tree_Floors_BeforeSelect);
            // 
            // contextMenuStrip_Floors
            // 
            this.contextMenuStrip_Floors.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mbtn_Floors,
            this.toolStripSeparator1,
            this.mbtn_Add,
            this.mbtn_Del,
            this.toolStripSeparator2,
            this.mbtn_ReName,
            this.mbtn_Copy,
            this.mbtn_Paste});
            this.contextMenuStrip_Floors.Name = "contextMenuStrip_Floors";
            this.contextMenuStrip_Floors.Size = new System.Drawing.Size(119, 148);
            // 
            // mbtn_Floors
            // 
            this.mbtn_Floors.Name = "mbtn_Floors";
            this.mbtn_Floors.Size = new System.Drawing.Size(118, 22);
            this.mbtn_Floors.Text = "楼层设置";
            this.mbtn_Floors.Click += new System.EventHandler(this.mbtn_Floors_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(115, 6);
            // 
            // mbtn_Add
            // 
            this.mbtn_Add.Name = "mbtn_Add";
            this.mbtn_Add.Size = new System.Drawing.Size(118, 22);
            this.mbtn_Add.Text = "新建图形";
            this.mbtn_Add.Click += new System.EventHandler(this.mbtn_Add_Click);
            // 
            // mbtn_Del
            // 
            this.mbtn_Del.Name = "mbtn_Del";
            this.mbtn_Del.Size = new System.Drawing.Size(118, 22);
            this.mbtn_Del.Text = "删除图形";
            this.mbtn_Del.Click += new System.EventHandler(this.mbtn_Del_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(115, 6);
            // 
            // mbtn_ReName
            // 
            this.mbtn_ReName.Name = "mbtn_ReName";
            this.mbtn_ReName.Size = new System.Drawing.Size(118, 22);
            this.mbtn_ReName.Text = "重命名";
            this.mbtn_ReName.Click += new System.EventHandler(this.mbtn_ReName_Click);
            // 
            // mbtn_Copy
            // 
            this.mbtn_Copy.Name = "mbtn_Copy";
            this.mbtn_Copy.Size = new System.Drawing.Size(118, 22);
            this.mbtn_Copy.Text = "复制";
            this.mbtn_Copy.Click += new System.EventHandler(this.mbtn_Copy_Click);
            // 
            // mbtn_Paste
            // 
            this.mbtn_Paste.Name = "mbtn_Paste";
            this.mbtn_Paste.Size = new System.Drawing.Size(118, 22);
            this.mbtn_Paste.Text = "粘贴";
            this.mbtn_Paste.Click += new System.EventHandler(this.mbtn_Paste_Click);
            // 
            // imageList_Floors
            // 
            this.imageList_Floors.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_Floors.ImageStream")));
            this.imageList_Floors.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_Floors.Images.SetKeyName(0, "图标-1.ico");
            this.imageList_Floors.Images.SetKeyName(1, "A045.ico");
            this.imageList_Floors.Images.SetKeyName(2, "构件图标-2.ICO");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tree_Floors);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl2);
            this.splitContainer1.Size = new System.Drawing.Size(196, 500);
            this.splitContainer1.SplitterDistance = 307;
            this.splitContainer1.TabIndex = 1;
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
            this.tabControl2.Size = new System.Drawing.Size(196, 189);
            this.tabControl2.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Dock;
            this.tabControl2.TabIndex = 3;
            this.tabControl2.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl2.Tabs.Add(this.tabItem8);
            this.tabControl2.Text = "tabControl2";
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.cGridBase1);
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(0, 25);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel3.Size = new System.Drawing.Size(196, 164);
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tabControlPanel3.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel3.Style.GradientAngle = 90;
            this.tabControlPanel3.TabIndex = 2;
            this.tabControlPanel3.TabItem = this.tabItem8;
            // 
            // cGridBase1
            // 
            this.cGridBase1.AllowEditing = false;
            this.cGridBase1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.cGridBase1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.cGridBase1.ColumnInfo = resources.GetString("cGridBase1.ColumnInfo");
            this.cGridBase1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cGridBase1.DoubleValue = 0D;
            this.cGridBase1.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.cGridBase1.FixedColSelected = true;
            this.cGridBase1.HaveGuidCol = false;
            this.cGridBase1.IsModifyed = false;
            this.cGridBase1.Location = new System.Drawing.Point(1, 1);
            this.cGridBase1.Name = "cGridBase1";
            this.cGridBase1.Rows.DefaultSize = 18;
            this.cGridBase1.Rows.MinSize = 21;
            this.cGridBase1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.cGridBase1.Size = new System.Drawing.Size(194, 162);
            this.cGridBase1.StyleInfo = resources.GetString("cGridBase1.StyleInfo");
            this.cGridBase1.TabIndex = 1;
            this.cGridBase1.Text = "0";
            this.cGridBase1.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("cGridBase1.Tree.NodeImageCollapsed")));
            this.cGridBase1.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("cGridBase1.Tree.NodeImageExpanded")));
            // 
            // tabItem8
            // 
            this.tabItem8.AttachedControl = this.tabControlPanel3;
            this.tabItem8.Name = "tabItem8";
            this.tabItem8.Text = "楼层属性";
            // 
            // buttonItem68
            // 
            this.buttonItem68.ImagePaddingHorizontal = 8;
            this.buttonItem68.Name = "buttonItem68";
            this.buttonItem68.Text = "生成名称";
            // 
            // buttonItem69
            // 
            this.buttonItem69.ImagePaddingHorizontal = 8;
            this.buttonItem69.Name = "buttonItem69";
            this.buttonItem69.Text = "套定额";
            // 
            // bar1
            // 
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btn_楼层设置,
            this.btn_新建图形,
            this.btn_删除图形,
            this.btn_重命名,
            this.btn_复制,
            this.btn_粘贴});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(196, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 4;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // btn_楼层设置
            // 
            this.btn_楼层设置.ImagePaddingHorizontal = 8;
            this.btn_楼层设置.Name = "btn_楼层设置";
            this.btn_楼层设置.Text = "楼设";
            this.btn_楼层设置.Tooltip = "楼层设置";
            this.btn_楼层设置.Click += new System.EventHandler(this.mbtn_Floors_Click);
            // 
            // btn_新建图形
            // 
            this.btn_新建图形.BeginGroup = true;
            this.btn_新建图形.ImagePaddingHorizontal = 8;
            this.btn_新建图形.Name = "btn_新建图形";
            this.btn_新建图形.Text = "新";
            this.btn_新建图形.Tooltip = "新建图形";
            this.btn_新建图形.Click += new System.EventHandler(this.mbtn_Add_Click);
            // 
            // btn_删除图形
            // 
            this.btn_删除图形.ImagePaddingHorizontal = 8;
            this.btn_删除图形.Name = "btn_删除图形";
            this.btn_删除图形.Text = "删";
            this.btn_删除图形.Tooltip = "删除图形";
            this.btn_删除图形.Click += new System.EventHandler(this.mbtn_Del_Click);
            // 
            // btn_重命名
            // 
            this.btn_重命名.BeginGroup = true;
            this.btn_重命名.ImagePaddingHorizontal = 8;
            this.btn_重命名.Name = "btn_重命名";
            this.btn_重命名.Text = "重";
            this.btn_重命名.Tooltip = "重命名";
            this.btn_重命名.Click += new System.EventHandler(this.mbtn_ReName_Click);
            // 
            // btn_复制
            // 
            this.btn_复制.BeginGroup = true;
            this.btn_复制.ImagePaddingHorizontal = 8;
            this.btn_复制.Name = "btn_复制";
            this.btn_复制.Text = "复制";
            this.btn_复制.Tooltip = "复制";
            this.btn_复制.Click += new System.EventHandler(this.mbtn_Copy_Click);
            // 
            // btn_粘贴
            // 
            this.btn_粘贴.ImagePaddingHorizontal = 8;
            this.btn_粘贴.Name = "btn_粘贴";
            this.btn_粘贴.Text = "粘贴";
            this.btn_粘贴.Tooltip = "粘贴";
            this.btn_粘贴.Click += new System.EventHandler(this.mbtn_Paste_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(196, 500);
            this.panel1.TabIndex = 5;
            // 
            // CFloorTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bar1);
            this.Name = "CFloorTree";
            this.Size = new System.Drawing.Size(196, 525);
            this.contextMenuStrip_Floors.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl2)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tabControlPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        
        /// <summary>
        /// 当前楼层、图形节点
        /// </summary>
        public TreeNode CurrentNode
        {
            get
            {
                // Can be a floor node or a drawing node, and is null when nothing is selected.
                return tree_Floors.SelectedNode;
            }
        }

        /// <summary>
        /// 当前楼层名称
        /// </summary>
        public string CurrentFloorName
        {
            get
            {
                // Returns an empty string when nothing is selected. When a drawing is selected, it
                // goes up one level to the owning floor and reads the name from that floor's
                // FloorRow tag.
                TreeNode node = tree_Floors.SelectedNode;
                if (node == null) return "";
                if (node.Parent != null) node = node.Parent;
                GCLDataSet.FloorRow floor = node.Tag as GCLDataSet.FloorRow;
                return floor.Name;
            }
        }

        /// <summary>
        /// 当前楼层Id
        /// </summary>
        public string CurrentFloorId
        {
            get
            {
                // The floor ID is read from the node Name, which LoadFloors sets to the FloorRow
                // ID. A drawing selection is first lifted to its parent floor.
                TreeNode node = tree_Floors.SelectedNode;
                if (node == null) return "";
                if (node.Parent != null) node = node.Parent;
                return node.Name;
            }
        }

        /// <summary>
        /// 当前的图形Id
        /// </summary>
        public string CurrentPicId
        {
            get
            {
                // Only child nodes are drawings, so a selected floor, or no selection, gives an
                // empty string.
                TreeNode node = tree_Floors.SelectedNode;
                if (node == null) return "";
                if (node.Parent != null)
                    return node.Name;
                else
                    return "";
            }
        }

        /// <summary>
        /// 根图形节点
        /// </summary>
        public TreeNode CurrentPicNode
        {
            get
            {
                // Like CurrentPicId, but returns the node itself, or null for a floor or no
                // selection.
                TreeNode node = tree_Floors.SelectedNode;
                if (node == null) return null;
                if (node.Parent != null)
                    return node;
                else
                    return null;
            }
        }
        /// <summary>
        /// 视图存盘事件
        /// </summary>
        public SelectedNode SavePicEvent = null;
        /// <summary>
        /// 视图读取事件
        /// </summary>
        public SelectedNode AfterSelectedNode = null;
        /// <summary>
        /// 复制图形=》另一图形事件
        /// </summary>
        public CopyPic CopyPicEvent = null;
        /// <summary>
        /// 复制图形Pic
        /// </summary>
        private string CopyPicId = "";

        /// <summary>
        /// Only written through the DataSet setter. It must be set before LoadFloors, AddPic,
        /// GetNewName or the floor dialog runs, because all of them read it.
        /// </summary>
        GCLDataSet mUserData = null;
        /// <summary>
        /// 用户数据集
        /// </summary>
        public GCLDataSet DataSet
        {
            set
            {
                mUserData = value;
            }
        }

        /// <summary>
        /// Read once, when the control is constructed. AddPic appends it to the drawing ID to build
        /// FileName.
        /// </summary>
        private string m_fileType = GGlobal.m_FileType;
        /// <summary>
        /// 启动
        /// </summary>
        /// <returns></returns>
        public TreeNode StartOperate()
        {
            // Clears the list of deleted drawing IDs that mbtn_Del_Click adds to. It then expands
            // the tree and selects the first root node whose image index is 0. Selecting it raises
            // BeforeSelect and AfterSelect. The method returns null, and selects nothing, when the
            // tree has no floors.
            GGlobal.DelPicCols.Clear();
            TreeNode rootNode = null;
            tree_Floors.ExpandAll();
            foreach (TreeNode node in tree_Floors.Nodes)
            {
                if (node.ImageIndex == 0)
                {
                    rootNode = node;
                    break;
                }
            }
            if (rootNode != null)
                tree_Floors.SelectedNode = rootNode;
            return rootNode;
        }

       

        /// <summary>
        /// 当选择图形前：保存当前图形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tree_Floors_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Uses the node being left, not e.Node. Only a drawing node is saved. If the save
            // returns false, the selection is cancelled and the same drawing stays current.
            TreeNode node = tree_Floors.SelectedNode;
            if (node == null) return;
            if (node.Parent != null && !SavePicEvent(node))
                e.Cancel = true;
        }

        /// <summary>
        /// 当选择图形后：读取图形节点，调用ReadPic（vdf）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tree_Floors_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A floor selection leaves picNode null, so the host can tell a floor apart from a
            // drawing. If the floor's tag is not a FloorRow, the method returns before the grid,
            // the buttons or AfterSelectedNode are updated.
            TreeNode node = e.Node;
            TreeNode floorNode = null;
            TreeNode picNode = null;
            if (node.Parent != null)
            {
                floorNode = node.Parent;
                picNode = node;
            }
            else
            {
                floorNode = node;
            }
            if (floorNode == null) return;
            GCLDataSet.FloorRow floorRow = floorNode.Tag as GCLDataSet.FloorRow;
            if (floorRow == null) return;
            DispFloorInfo(floorRow);
            SetMenuButtonValid(e.Node.ImageIndex);
            AfterSelectedNode(picNode);
        }

        
        
        /// <summary>
        /// 显示楼层的参数
        /// </summary>
        /// <param name="floorRow">楼层记录</param>
        private void DispFloorInfo(GCLDataSet.FloorRow floorRow)
        {
            // Keeps the first row and rebuilds four description and value pairs. They are written
            // into the "Desc" and "Value" columns, which are defined by the grid's ColumnInfo
            // resource.
            cGridBase1.Rows.Count = 1;
            C1.Win.C1FlexGrid.Row dgr = cGridBase1.Rows.Add();
            cGridBase1.SetData(dgr.Index, "Desc", "楼层名：");
            cGridBase1.SetData(dgr.Index, "Value", floorRow.Name.ToString());
            dgr = cGridBase1.Rows.Add();
            cGridBase1.SetData(dgr.Index, "Desc", "地面标高：");
            cGridBase1.SetData(dgr.Index, "Value", floorRow.Height.ToString());
            dgr = cGridBase1.Rows.Add();
            cGridBase1.SetData(dgr.Index, "Desc", "层高：");
            cGridBase1.SetData(dgr.Index, "Value", floorRow.FloorHeight.ToString());
            dgr = cGridBase1.Rows.Add();
            cGridBase1.SetData(dgr.Index, "Desc", "层数：");
            cGridBase1.SetData(dgr.Index, "Value", floorRow.Numb.ToString());
            // Publishes the selected floor's storey height and elevation to GGlobal, so they
            // follow every change of selection, including a change between drawings on different
            // floors.
            GGlobal.StoryHeight = floorRow.FloorHeight;
            GGlobal.VerticalHeight = floorRow.Height;
        }

        /// <summary>
        /// 楼层设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mbtn_Floors_Click(object sender, EventArgs e)
        {
            // The dialog edits the shared data set directly. On OK the tree is rebuilt from
            // scratch, so any TreeNode references held elsewhere no longer belong to the tree.
            frmFloors frmF = new frmFloors(mUserData);
            if (frmF.ShowDialog() == DialogResult.OK)
            {
                LoadFloors(tree_Floors);
            }
            frmF.Dispose();
        }

        /// <summary>
        /// 新建图形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mbtn_Add_Click(object sender, EventArgs e)
        {
            // Selecting the new node raises BeforeSelect, which saves the drawing being left, and
            // then AfterSelect, which loads the new drawing.
            TreeNode newPicNode = AddPic();
            if (newPicNode != null)
                tree_Floors.SelectedNode = newPicNode;
        }

        /// <summary>
        /// 新增图形
        /// </summary>
        /// <returns></returns>
        private TreeNode AddPic()
        {
            // Works whether a floor or a drawing is selected, because a drawing selection is
            // resolved to its floor. The floor ID comes from parsing the floor node's Name.
            TreeNode floorNode = tree_Floors.SelectedNode;
            if (floorNode == null) return null;
            if (floorNode.Parent != null)
                floorNode = floorNode.Parent;
           
            // The base name "图形" is made unique per floor. For example, if the floor already has
            // "图形-1", the new row is named "图形-2".
            GCLDataSet.PicInfoRow newPicInfo = AddPic(int.Parse(floorNode.Name), "图形");
            // The new node follows the same convention as LoadFloors: the key is the row ID, the
            // Tag is the row, and the image index is the row Type.
            TreeNode newPicNode = floorNode.Nodes.Add(newPicInfo.ID.ToString(), newPicInfo.Name);
            newPicNode.Tag = newPicInfo;
            newPicNode.ImageIndex = newPicInfo.Type;
            newPicNode.SelectedImageIndex = newPicInfo.Type;
            return newPicNode;
        }

        /// <summary>
        /// 删除图形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mbtn_Del_Click(object sender, EventArgs e)
        {
            TreeNode picNode = tree_Floors.SelectedNode;
            if (picNode == null) return;
            // Floor nodes cannot be deleted here. The method returns when there is no selection or
            // when a floor is selected.
            if (picNode.Parent == null) return;
            GCLDataSet.PicInfoRow picInfo = picNode.Tag as GCLDataSet.PicInfoRow;
            if (MessageBox.Show("是否删除图形:" + picNode.Text.ToString(), "提示：",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                DialogResult.No) return;
            // The ID is read before Delete is called. After Delete, the row's current values can
            // no longer be read.
            GGlobal.DelPicCols.Add(picInfo.ID.ToString());
            picInfo.Delete();
            // The drawing node is removed from its floor node (Mono's root collection removes only
            // its own nodes).
            picNode.Remove();
        }

        /// <summary>
        /// 重命名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mbtn_ReName_Click(object sender, EventArgs e)
        {
            ReName();
        }

        /// <summary>
        /// Works only for a drawing node. It collects the names of the floor's other drawings,
        /// leaving out this drawing by comparing its ID with the node Name, and passes them to the
        /// input dialog as ExistDesc.
        /// </summary>
        private void ReName()
        {
            List<string> existCols = new List<string>();
            TreeNode PicNode = tree_Floors.SelectedNode;
            if (PicNode == null) return;
            TreeNode floorNode = null;
            if (PicNode.Parent != null)
            {
                floorNode = PicNode.Parent;
            }
            else 
            {
                return;
            }
            
            GCLDataSet.FloorRow floorRow = floorNode.Tag as GCLDataSet.FloorRow;
            GCLDataSet.PicInfoRow[] picInfos = floorRow.GetPicInfoRows();
            foreach (GCLDataSet.PicInfoRow picinfo in picInfos)
            {
                if (picinfo.ID.ToString() != PicNode.Name)
                    existCols.Add(picinfo.Name.ToString());
            }
            frmInput frm = new frmInput();
            frm.Title = "重命名";
            frm.Label_Desc = "图形名称";
            frm.Desc = PicNode.Text;
            frm.ExistDesc = existCols;
            // Only Cancel stops the rename. Any other dialog result writes frm.Desc to both the
            // row and the node text.
            if (frm.ShowDialog() == DialogResult.Cancel) return;
            string newName = frm.Desc;
            GCLDataSet.PicInfoRow picRow = PicNode.Tag as GCLDataSet.PicInfoRow;
            // Wraps the name change in BeginEdit and EndEdit, so the row commits it as one edit.
            picRow.BeginEdit();
            picRow.Name = newName;
            picRow.EndEdit();
            PicNode.Text = newName;
            frm.Dispose();
        }

        /// <summary>
        /// 粘贴构件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mbtn_Paste_Click(object sender, EventArgs e)
        {
            // Needs an earlier copy of a drawing. The destination is a new drawing on the selected
            // floor, created through AddPic, and the host copies the content from the source ID to
            // the new ID. The new node is added but not selected.
            if (CopyPicId == "") return;
            TreeNode newPicNode = AddPic();
            if (newPicNode == null) return;
            string dPicId = newPicNode.Name.ToString();
            if (!CopyPicEvent(CopyPicId, dPicId))
            { }
          
        }

        /// <summary>
        /// 复制当前图形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mbtn_Copy_Click(object sender, EventArgs e)
        {
            TreeNode picNode = tree_Floors.SelectedNode;
            if (picNode == null) return;
            // Saves first, so the host copies what is currently on screen. If the save fails,
            // nothing is recorded. CopyPicId keeps its value after a paste, so the same source can
            // be pasted again.
            if (!SavePicEvent(picNode)) return;
            if (picNode.Parent != null) CopyPicId = picNode.Name;
        }
        
        /// <summary>
        /// Turns everything off, then enables by node kind. Floors (0) allow floor settings, new
        /// drawing and paste. Drawings (1, 2) allow copy, delete and rename. Any other index leaves
        /// all of them disabled. The chosen menu states are then copied to the matching toolbar
        /// buttons.
        /// </summary>
        private void SetMenuButtonValid(int mType)
        {            
            SetMenuEnable(false);
            switch (mType)
            { 
                case 0://楼层
                    mbtn_Floors.Enabled = true;
                    mbtn_Add.Enabled = true;
                    mbtn_Paste.Enabled = true;
                    break;
                case 1://底图
                case 2://预留
                    mbtn_Copy.Enabled = true;
                    mbtn_Del.Enabled = true;
                    mbtn_ReName.Enabled = true;
                    break;
                 
            }
            btn_复制.Enabled = mbtn_Copy.Enabled;
            btn_楼层设置.Enabled = mbtn_Floors.Enabled;
            btn_删除图形.Enabled = mbtn_Del.Enabled;
            btn_新建图形.Enabled = mbtn_Add.Enabled;
            btn_粘贴.Enabled = mbtn_Paste.Enabled;

        }

        private void SetMenuEnable(bool b)
        {
            mbtn_Add.Enabled = b;
            mbtn_Copy.Enabled = b;
            mbtn_Del.Enabled = b;
            mbtn_Paste.Enabled = b;
            mbtn_Floors.Enabled = b;
            mbtn_ReName.Enabled = b;
        }

        #region 公共函数
        /// <summary>
        /// 带出楼层框架下，楼层下图形节点
        /// </summary>
        public void LoadFloors()
        {
            LoadFloors(tree_Floors);
        }

        public string GetNewName(string name, int floorId)
        {
            int i = 1;
            // DataTable.Select filters by the floor ID and, by default, leaves out deleted rows,
            // so the name of a deleted drawing can be given out again.
            GCLDataSet.PicInfoRow[] picRows =
                (GCLDataSet.PicInfoRow[])mUserData.PicInfo.Select("FloorId=" + floorId.ToString());
            // Takes the lowest suffix from 1 upward that no drawing on the floor already uses, so
            // with "图形-1" and "图形-2" present the next name is "图形-3".
            while (Array.Exists(picRows, row => row.Name == name + "-" + i.ToString()))
                i++;
            return name + "-" + i.ToString();
        }
        /// <summary>
        /// 带出楼层框架下，楼层下图形节点
        /// </summary>
        /// <param name="treeFloors">treeView控件</param>
        public void LoadFloors(TreeView treeFloors)
        {
            // Rebuilds the tree in two passes. First it adds every floor in SortId order, each
            // with image index 0. Then it adds each floor's drawings through the floor row's
            // GetPicInfoRows, skipping rows of Type 2.
            treeFloors.Nodes.Clear();
            //查询所有的楼层，并按升序排序
            GCLDataSet.FloorRow[] floorRows =
                (GCLDataSet.FloorRow[])mUserData.Floor.Select("", "SortId");
            // 对楼层进行遍历，并将楼层ID及楼层名称显示在treeview中
            TreeNode floorNode;
            foreach (GCLDataSet.FloorRow row in floorRows)
            {
                floorNode = treeFloors.Nodes.Add(row.ID.ToString(), row.Name);
                floorNode.Tag = row;
                floorNode.ImageIndex = 0;
                floorNode.SelectedImageIndex = 0;
            }
            // 对treeview遍历
            GCLDataSet.FloorRow floorRow2 = null;
            GCLDataSet.PicInfoRow[] picInfoRows = null;
            foreach (TreeNode node in treeFloors.Nodes)
            {
                floorRow2 = node.Tag as GCLDataSet.FloorRow;
                picInfoRows = floorRow2.GetPicInfoRows();
                foreach (GCLDataSet.PicInfoRow row in picInfoRows)
                {
                    if (row.Type == 2) continue;//暂时排除框架
                    floorNode = node.Nodes.Add(row.ID.ToString(), row.Name);
                    floorNode.Tag = row;
                    floorNode.ImageIndex = row.Type;
                    floorNode.SelectedImageIndex = row.Type;
                }
            }
        }

        /// <summary>
        /// Adds a drawing row with Type 1 to the given floor. The ID is read only after the row has
        /// been added to PicInfo, and SortId and FileName are built from it. For example, ID 12
        /// gives SortId 12, and a FileName of "12" followed by m_fileType.
        /// </summary>
        public GCLDataSet.PicInfoRow AddPic(int floorId, string picName)
        {
            //重命名图形名称
            picName = GetNewName(picName, floorId);
            //获取图形
            GCLDataSet.PicInfoRow newPicInfo = mUserData.PicInfo.NewPicInfoRow();
            mUserData.PicInfo.Rows.Add(newPicInfo);
            newPicInfo.FloorId = floorId;
            newPicInfo.Name = picName;
            newPicInfo.Type = 1;
            newPicInfo.SortId = newPicInfo.ID;
            newPicInfo.FileName = newPicInfo.ID.ToString() + m_fileType;
            return newPicInfo;
        }
        #endregion

        /// <summary>
        /// As SavePicEvent, a false return stops the selection change or the copy. As
        /// AfterSelectedNode, the return value is not used, and the node is null for a floor.
        /// </summary>
        public delegate bool SelectedNode(TreeNode node);
        /// <summary>
        /// Receives the source and destination drawing IDs, both as the string form of PicInfo IDs.
        /// </summary>
        public delegate bool CopyPic(string spicId, string dpicId);
    }
}
