/*
 * Shows a layer manager dialog that lists drawing layers in a grid with hidden and locked flags,
 * lets the user change them one by one or all at once, and writes them back to the layers on OK.
 * The ShowType and DataSet setters must be called before Layers, because assigning Layers fills
 * the grid at once using both. With show type 1, only layers whose name matches an ID in UBaseData
 * are listed, under that table's name. With show type 2, every layer is listed under its own name.
 * The hidden column maps to the layer's Frozen flag and the lock column to Lock.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DevComponents.DotNetBar;

using MiviTro.Professional;
using MiviTro.Professional.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;
using MiviTro.Serialize;

using CProjectManage;
using CGCLDataService;

namespace PelteDor.Story
{
    /// <summary>
    /// frmLayer 的摘要说明。
    /// </summary>
    public class frmLayer : WelmeDex.FormBase
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Read only in show type 1, to look up display names for layers.
        /// </summary>
        private GCLDataSet userDataSet;

        private WelmeDex.CGridBase cGridBase_Layer;
        /// <summary>
        /// A value of 1 filters layers through UBaseData and 2 lists all layers; any other value
        /// leaves the grid empty.
        /// </summary>
        private int showType = 1;
        private DevComponents.DotNetBar.ButtonX btn_Cancel;
        private DevComponents.DotNetBar.ButtonX btn_Ok;
        private DevComponents.DotNetBar.Controls.CheckBoxX chk_Lock;
        private DevComponents.DotNetBar.Controls.CheckBoxX chk_Hid;

        /// <summary>
        /// Set only through the Layers setter; SetLayers does nothing while this is null.
        /// </summary>
        private vdLayers vdLayers = null;
        
        public int ShowType
        {
            set
            {
                this.showType = value;
            }
        }

        public GCLDataSet DataSet
        {
            set
            {
                this.userDataSet = value;
            }
        }

        /// <summary>
        /// Assigning fills the grid immediately. Rows are appended, so assigning twice lists the
        /// layers twice.
        /// </summary>
        public vdLayers Layers
        {
            set
            {
                this.vdLayers = value;
                ShowLayers();
            }
        }

        public frmLayer()
        {
            this.InitializeComponent();
            // InitGrid must run after InitializeComponent so the grid exists. It replaces the
            // designer column layout with the column names the other methods look up.
            InitGrid();
        }

        private void btn_Ok_Click(object sender, System.EventArgs e)
        {
            SetLayers();

            this.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void InitGrid()
        {
            // Row 0 is the header row, which is why the row loops below skip index 0 or start past
            // it.
            this.cGridBase_Layer.Rows.Count = 1;
            this.cGridBase_Layer.Cols.Count = 5;

            this.cGridBase_Layer.Cols[1].Name = "Name";
            this.cGridBase_Layer.Cols[1].Caption = "图层名称";
            this.cGridBase_Layer.Cols[1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.cGridBase_Layer.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.cGridBase_Layer.Cols[1].Width = 200;

            this.cGridBase_Layer.Cols[2].Name = "Hid";
            this.cGridBase_Layer.Cols[2].Caption = "隐藏";
            this.cGridBase_Layer.Cols[2].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.cGridBase_Layer.Cols[2].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.cGridBase_Layer.Cols[2].Width = 62;

            this.cGridBase_Layer.Cols[3].Name = "Lock";
            this.cGridBase_Layer.Cols[3].Caption = "锁定";
            this.cGridBase_Layer.Cols[3].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.cGridBase_Layer.Cols[3].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.cGridBase_Layer.Cols[3].Width = 62;

            // The hidden last column keeps the layer name, which SetLayers uses to find the layer
            // again.
            this.cGridBase_Layer.Cols[4].Name = "Id";
            this.cGridBase_Layer.Cols[4].Caption = "id";
            this.cGridBase_Layer.Cols[4].Visible = false;
        }

        /// <summary>
        /// Sets the Hid cell of every data row to the check box state, silently skipping any row
        /// whose cell cannot be set.
        /// </summary>
        private void chk_Hid_CheckedChanged(object sender, System.EventArgs e)
        {
            foreach (Row tempRow in this.cGridBase_Layer.Rows)
            {
                if (tempRow.Index == 0) continue;

                try
                {
                    tempRow["Hid"] = this.chk_Hid.Checked;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Does the same as the hidden toggle, but for the Lock column.
        /// </summary>
        private void chk_Lock_CheckedChanged(object sender, System.EventArgs e)
        {
            foreach (Row tempRow in this.cGridBase_Layer.Rows)
            {
                if (tempRow.Index == 0) continue;

                try
                {
                    tempRow["Lock"] = this.chk_Lock.Checked;
                }
                catch
                {
                }
            }
        }

        private void ShowLayers()
        {
            if (showType == 1)
            {
                GCLDataSet.UBaseDataRow vRow = null;

                foreach (vdLayer vdLayer in this.vdLayers)
                {
                    // In type 1, the layer named "0" and the layer named 底图 are never listed.
                    if (vdLayer.Name == "0" || vdLayer.Name == "底图") continue;

                    // The layer name serves as the ID in the UBaseData lookup. Layers with no
                    // matching row are left out, and listed rows show the data row's Name rather
                    // than the layer name.
                    vRow = GetUBaseRow(vdLayer.Name.ToString());

                    if (vRow == null) continue;

                    Row row = this.cGridBase_Layer.Rows.Add();
                    this.cGridBase_Layer.SetData(row.Index, "Name", vRow.Name.ToString());
                    this.cGridBase_Layer.SetData(row.Index, "Hid", vdLayer.Frozen);
                    this.cGridBase_Layer.SetData(row.Index, "Lock", vdLayer.Lock);
                    this.cGridBase_Layer.SetData(row.Index, "id", vdLayer.Name);
                }
            }
            else if (showType == 2)
            {
                foreach (vdLayer vdLayer in this.vdLayers)
                {
                    Row row = this.cGridBase_Layer.Rows.Add();
                    this.cGridBase_Layer.SetData(row.Index, "Name", vdLayer.Name.ToString());
                    this.cGridBase_Layer.SetData(row.Index, "Hid", vdLayer.Frozen);
                    this.cGridBase_Layer.SetData(row.Index, "Lock", vdLayer.Lock);
                    this.cGridBase_Layer.SetData(row.Index, "id", vdLayer.Name);
                }
            }
        }

        /// <summary>
        /// Copies each grid row's Lock and Hid values onto the layer found by the name stored in
        /// its id cell. A row is skipped without error if its layer is not found or if its cells do
        /// not parse as booleans.
        /// </summary>
        private void SetLayers()
        {
            if (this.vdLayers == null) return;

            int vStart = 1;
            vdLayer vLayer = null;

            // With show type 2, the loop starts at grid row 2, so the layer in grid row 1 is not
            // written back. With type 1, it starts at the first data row.
            if (showType == 1) vStart = 1;
            else if (showType == 2) vStart = 2;

            for (int i = vStart; i < this.cGridBase_Layer.Rows.Count; i++)
            {
                try
                {
                    vLayer = this.vdLayers.FindName(this.cGridBase_Layer.GetDataString(i, "id"));

                    if (vLayer == null) continue;

                    // bool.Parse accepts only "True" or "False" text, ignoring case and
                    // surrounding spaces. Anything else throws, and the catch skips the row.
                    vLayer.Lock = bool.Parse(this.cGridBase_Layer.GetDataString(i, "Lock"));
                    vLayer.Frozen = bool.Parse(this.cGridBase_Layer.GetDataString(i, "Hid"));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Filters UBaseData with the expression "ID=" plus compID, so layer "12" gives "ID=12",
        /// and returns the first match or null. The name is inserted without quotes. If it is not a
        /// valid filter operand, Select throws, and the catch turns that into null.
        /// </summary>
        private GCLDataSet.UBaseDataRow GetUBaseRow(string compID)
        {
            GCLDataSet.UBaseDataRow vRow = null;

            try
            {
                GCLDataSet.UBaseDataRow[] vRows = (GCLDataSet.UBaseDataRow[])this.userDataSet.UBaseData.Select("ID=" + compID);

                if (vRows.Length == 0) return null;

                vRow = vRows[0];
            }
            catch
            {
            }

            return vRow;
        }

        /// <summary>
        /// Disposes the component container that InitializeComponent creates and passes to the
        /// grid, then lets the base form release its controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLayer));
            this.cGridBase_Layer = new WelmeDex.CGridBase(this.components);
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.chk_Lock = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chk_Hid = new DevComponents.DotNetBar.Controls.CheckBoxX();
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_Layer)).BeginInit();
            this.SuspendLayout();
            // 
            // cGridBase_Layer
            // 
            this.cGridBase_Layer.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.cGridBase_Layer.ColumnInfo = resources.GetString("cGridBase_Layer.ColumnInfo");
            this.cGridBase_Layer.DoubleValue = 0;
            this.cGridBase_Layer.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.cGridBase_Layer.FixedColSelected = true;
            this.cGridBase_Layer.HaveGuidCol = false;
            this.cGridBase_Layer.IsModifyed = false;
            this.cGridBase_Layer.Location = new System.Drawing.Point(2, 4);
            this.cGridBase_Layer.Name = "cGridBase_Layer";
            this.cGridBase_Layer.Rows.DefaultSize = 18;
            this.cGridBase_Layer.Rows.MinSize = 21;
            this.cGridBase_Layer.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.cGridBase_Layer.Size = new System.Drawing.Size(344, 190);
            this.cGridBase_Layer.StyleInfo = resources.GetString("cGridBase_Layer.StyleInfo");
            this.cGridBase_Layer.TabIndex = 1;
            this.cGridBase_Layer.Text = "0";
            this.cGridBase_Layer.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("cGridBase_Layer.Tree.NodeImageCollapsed")));
            this.cGridBase_Layer.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("cGridBase_Layer.Tree.NodeImageExpanded")));
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(269, 213);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(66, 23);
            this.btn_Cancel.TabIndex = 14;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(181, 213);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(66, 23);
            this.btn_Ok.TabIndex = 13;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // chk_Lock
            // 
            this.chk_Lock.Location = new System.Drawing.Point(89, 216);
            this.chk_Lock.Name = "chk_Lock";
            this.chk_Lock.Size = new System.Drawing.Size(76, 23);
            this.chk_Lock.TabIndex = 16;
            this.chk_Lock.Text = "全部锁定";
            this.chk_Lock.CheckedChanged += new System.EventHandler(this.chk_Lock_CheckedChanged);
            // 
            // chk_Hid
            // 
            this.chk_Hid.Location = new System.Drawing.Point(10, 216);
            this.chk_Hid.Name = "chk_Hid";
            this.chk_Hid.Size = new System.Drawing.Size(75, 23);
            this.chk_Hid.TabIndex = 15;
            this.chk_Hid.Text = "全部隐藏";
            this.chk_Hid.CheckedChanged += new System.EventHandler(this.chk_Hid_CheckedChanged);
            // 
            // frmLayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(347, 254);
            this.Controls.Add(this.chk_Lock);
            this.Controls.Add(this.chk_Hid);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.cGridBase_Layer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLayer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "图层管理";
            this.Controls.SetChildIndex(this.cGridBase_Layer, 0);
            this.Controls.SetChildIndex(this.btn_Ok, 0);
            this.Controls.SetChildIndex(this.btn_Cancel, 0);
            this.Controls.SetChildIndex(this.chk_Hid, 0);
            this.Controls.SetChildIndex(this.chk_Lock, 0);
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_Layer)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
