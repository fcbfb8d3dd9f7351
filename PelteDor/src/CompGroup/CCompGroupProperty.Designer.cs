namespace PelteDor.CompGroup
{
    partial class CCompGroupProperty
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CCompGroupProperty));
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnAdd = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Replace = new DevComponents.DotNetBar.ButtonItem();
            this.btnDel = new DevComponents.DotNetBar.ButtonItem();
            this.btnUp = new DevComponents.DotNetBar.ButtonItem();
            this.btnDown = new DevComponents.DotNetBar.ButtonItem();
            this.btn_UpdateGroup = new DevComponents.DotNetBar.ButtonItem();
            this.cItemShui = new DevComponents.Editors.ComboItem();
            this.cItemDian = new DevComponents.Editors.ComboItem();
            this.cItemNuan = new DevComponents.Editors.ComboItem();
            this.txt_PropertyDesc = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.gridProperty = new WelmeDex.CGridBase(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mbtn_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtn_Del = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mbtn_Up = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtn_Down = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtn_Replace = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProperty)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnAdd,
            this.btn_Replace,
            this.btnDel,
            this.btnUp,
            this.btnDown,
            this.btn_UpdateGroup});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(223, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 3;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // btnAdd
            // 
            this.btnAdd.ImagePaddingHorizontal = 8;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Text = "增加";
            this.btnAdd.Tooltip = "增加";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btn_Replace
            // 
            this.btn_Replace.ImagePaddingHorizontal = 8;
            this.btn_Replace.Name = "btn_Replace";
            this.btn_Replace.Text = "替换";
            this.btn_Replace.Tooltip = "替换";
            this.btn_Replace.Click += new System.EventHandler(this.btn_Replace_Click);
            // 
            // btnDel
            // 
            this.btnDel.ImagePaddingHorizontal = 8;
            this.btnDel.Name = "btnDel";
            this.btnDel.Text = "删除";
            this.btnDel.Tooltip = "删除";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnUp
            // 
            this.btnUp.BeginGroup = true;
            this.btnUp.ImagePaddingHorizontal = 8;
            this.btnUp.Name = "btnUp";
            this.btnUp.Text = "上移";
            this.btnUp.Tooltip = "上移";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.ImagePaddingHorizontal = 8;
            this.btnDown.Name = "btnDown";
            this.btnDown.Text = "下移";
            this.btnDown.Tooltip = "下移";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btn_UpdateGroup
            // 
            this.btn_UpdateGroup.BeginGroup = true;
            this.btn_UpdateGroup.ImagePaddingHorizontal = 8;
            this.btn_UpdateGroup.Name = "btn_UpdateGroup";
            this.btn_UpdateGroup.Text = "更新";
            this.btn_UpdateGroup.Tooltip = "更新构件组图形";
            this.btn_UpdateGroup.Click += new System.EventHandler(this.btn_UpdateGroup_Click);
            // 
            // cItemShui
            // 
            this.cItemShui.Text = "给排水";
            // 
            // cItemDian
            // 
            this.cItemDian.Text = "强弱电";
            // 
            // cItemNuan
            // 
            this.cItemNuan.Text = "暖通空调";
            // 
            // txt_PropertyDesc
            // 
            this.txt_PropertyDesc.Border.Class = "TextBoxBorder";
            this.txt_PropertyDesc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txt_PropertyDesc.Location = new System.Drawing.Point(0, 305);
            this.txt_PropertyDesc.Multiline = true;
            this.txt_PropertyDesc.Name = "txt_PropertyDesc";
            this.txt_PropertyDesc.Size = new System.Drawing.Size(223, 45);
            this.txt_PropertyDesc.TabIndex = 8;
            this.txt_PropertyDesc.Text = "\r\n";
            // 
            // gridProperty
            // 
            this.gridProperty.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridProperty.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridProperty.ColumnInfo = resources.GetString("gridProperty.ColumnInfo");
            this.gridProperty.ContextMenuStrip = this.contextMenuStrip1;
            this.gridProperty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridProperty.DoubleValue = 0D;
            this.gridProperty.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.gridProperty.ExtendLastCol = true;
            this.gridProperty.FixedColSelected = true;
            this.gridProperty.HaveGuidCol = false;
            this.gridProperty.IsModifyed = false;
            this.gridProperty.Location = new System.Drawing.Point(0, 25);
            this.gridProperty.Name = "gridProperty";
            this.gridProperty.Rows.DefaultSize = 18;
            this.gridProperty.Rows.MinSize = 18;
            this.gridProperty.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.gridProperty.Size = new System.Drawing.Size(223, 280);
            this.gridProperty.StyleInfo = resources.GetString("gridProperty.StyleInfo");
            this.gridProperty.TabIndex = 4;
            this.gridProperty.Text = "0";
            this.gridProperty.Tree.Column = 1;
            this.gridProperty.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("gridProperty.Tree.NodeImageCollapsed")));
            this.gridProperty.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("gridProperty.Tree.NodeImageExpanded")));
            this.gridProperty.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.gridProperty_AfterRowColChange);
            this.gridProperty.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridProperty_AfterEdit);
            this.gridProperty.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.gridProperty_ValidateEdit);
            this.gridProperty.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridProperty_BeforeEdit);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mbtn_Add,
            this.mbtn_Del,
            this.toolStripSeparator1,
            this.mbtn_Up,
            this.mbtn_Down,
            this.mbtn_Replace});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(95, 120);
            // 
            // mbtn_Add
            // 
            this.mbtn_Add.Enabled = false;
            this.mbtn_Add.Name = "mbtn_Add";
            this.mbtn_Add.Size = new System.Drawing.Size(94, 22);
            this.mbtn_Add.Text = "增加";
            this.mbtn_Add.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // mbtn_Del
            // 
            this.mbtn_Del.Name = "mbtn_Del";
            this.mbtn_Del.Size = new System.Drawing.Size(94, 22);
            this.mbtn_Del.Text = "删除";
            this.mbtn_Del.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(91, 6);
            // 
            // mbtn_Up
            // 
            this.mbtn_Up.Name = "mbtn_Up";
            this.mbtn_Up.Size = new System.Drawing.Size(94, 22);
            this.mbtn_Up.Text = "上移";
            this.mbtn_Up.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // mbtn_Down
            // 
            this.mbtn_Down.Name = "mbtn_Down";
            this.mbtn_Down.Size = new System.Drawing.Size(94, 22);
            this.mbtn_Down.Text = "下移";
            this.mbtn_Down.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // mbtn_Replace
            // 
            this.mbtn_Replace.Name = "mbtn_Replace";
            this.mbtn_Replace.Size = new System.Drawing.Size(94, 22);
            this.mbtn_Replace.Text = "替换";
            this.mbtn_Replace.Click += new System.EventHandler(this.btn_Replace_Click);
            // 
            // CCompGroupProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridProperty);
            this.Controls.Add(this.txt_PropertyDesc);
            this.Controls.Add(this.bar1);
            this.Name = "CCompGroupProperty";
            this.Size = new System.Drawing.Size(223, 350);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProperty)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.Editors.ComboItem cItemShui;
        private DevComponents.Editors.ComboItem cItemDian;
        private DevComponents.Editors.ComboItem cItemNuan;
        private WelmeDex.CGridBase gridProperty;
        private DevComponents.DotNetBar.ButtonItem btnAdd;
        private DevComponents.DotNetBar.ButtonItem btnDel;
        private DevComponents.DotNetBar.Controls.TextBoxX txt_PropertyDesc;
        private DevComponents.DotNetBar.ButtonItem btnUp;
        private DevComponents.DotNetBar.ButtonItem btnDown;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Add;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Del;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Up;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Down;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private DevComponents.DotNetBar.ButtonItem btn_Replace;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Replace;
        private DevComponents.DotNetBar.ButtonItem btn_UpdateGroup;
    }
}
