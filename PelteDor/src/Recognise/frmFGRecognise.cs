/*
 * Drives duct recognition from a small window. The constructor hands the form's layer box,
 * annotation box, grid and progress bar to the FGRecognise object, which fills them as the user
 * works. The user first extracts edge lines, which also get aid lines, and annotation text. Next
 * the user picks a duct component for each grid row from a dropdown, and the component's ID is
 * recorded in a hidden column. Recognition runs only once at least one row has an ID, and closing
 * the window always hands cleanup back to the recognizer through ClearEntity.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using MiviTro.Professional.vdCollections;
using CGCLDataService;
using WelmeDex;

namespace PelteDor.Recognise
{
    /// <summary>
    /// 风管识别：提取底图中的风管边线和规格标注，为每种规格指定风管构件后识别生成风管
    /// </summary>
    public class frmFGRecognise : FormBase
    {
        private FGRecognise fgRec = null;
        private GCLDataSet userData = null;

        public frmFGRecognise(FGRecognise fgRecognise, GCLDataSet data)
        {
            fgRec = fgRecognise;
            userData = data;
            InitializeComponent();
            InitGrid();
            // These assignments must follow InitializeComponent, because the controls are created
            // there and would be null before it.
            fgRec.txtLayerName = txt_LayerName;
            fgRec.txtContent = txt_Content;
            fgRec.VsfGrid = cGridBase_List;
            fgRec.progressBar = progressBar1;
            // Owning the first open form keeps this window above that form; Left and Top take
            // effect because StartPosition is set to Manual.
            this.Owner = Application.OpenForms[0];
            clsIme.SetIme(this);
            this.Left = 280;
            this.Top = 130;
        }

        private void InitGrid()
        {
            // One row leaves only the header row, so data rows start at index 1, which the loop in
            // btn_Rec_MouseDown relies on.
            cGridBase_List.Rows.Count = 1;
            cGridBase_List.Cols.Count = 5;
            cGridBase_List.Cols[0].Width = 15;
            cGridBase_List.Cols[1].Name = "Spec";
            cGridBase_List.Cols[1].Caption = "标注";
            cGridBase_List.Cols[1].Width = 80;
            cGridBase_List.Cols[1].AllowEditing = false;
            cGridBase_List.Cols[2].Name = "ppSpec";
            cGridBase_List.Cols[2].Caption = "规格";
            cGridBase_List.Cols[2].Width = 70;
            cGridBase_List.Cols[2].AllowEditing = false;
            cGridBase_List.Cols[3].Name = "CompName";
            cGridBase_List.Cols[3].Caption = "风管构件";
            cGridBase_List.Cols[3].Width = 120;
            cGridBase_List.Cols[4].Name = "CompId";
            cGridBase_List.Cols[4].Caption = "CompId";
            cGridBase_List.Cols[4].Visible = false;
            // 可选的风管构件（通风管道 A03002）
            string list = "| ";
            foreach (GCLDataSet.UBaseDataRow row in GetFGRows())
                list = list + "|" + row.Name;
            cGridBase_List.Cols[3].ComboList = list;
        }

        private GCLDataSet.UBaseDataRow[] GetFGRows()
        {
            // Rows whose Code starts with A03002, sorted by Name; both the dropdown and the ID
            // lookup use this same query.
            return (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code like 'A03002%'", "Name");
        }

        private void cGridBase_List_AfterEdit(object sender, RowColEventArgs e)
        {
            if (cGridBase_List.Cols[e.Col].Name != "CompName") return;
            string name = cGridBase_List.GetDataString(e.Row, "CompName");
            string id = "";
            foreach (GCLDataSet.UBaseDataRow row in GetFGRows())
                if (row.Name == name) id = row.ID.ToString();
            cGridBase_List.SetData(e.Row, "CompId", id);
        }

        /// <summary>
        /// Like the other two action buttons, this runs on MouseDown, so a press of any mouse
        /// button triggers it and keyboard activation does not.
        /// </summary>
        private void btn_SelLayer_MouseDown(object sender, MouseEventArgs e)
        {
            vdSelection figures = fgRec.GetLayerCollection();
            // 为提取的风管边线生成辅助线
            if (figures != null && figures.Count > 0) fgRec.RecongizeFGAidLine(figures);
        }

        private void btn_SelContent_MouseDown(object sender, MouseEventArgs e)
        {
            fgRec.GetContentText();
        }

        private void btn_Rec_MouseDown(object sender, MouseEventArgs e)
        {
            bool hasComp = false;
            for (int i = 1; i < cGridBase_List.Rows.Count; i++)
                if (cGridBase_List.GetDataString(i, "CompId") != "") hasComp = true;
            if (!hasComp)
            {
                MessageBox.Show("请先为规格指定风管构件再识别！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            fgRec.RecFG();
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmFGRecognise_FormClosed(object sender, FormClosedEventArgs e)
        {
            fgRec.ClearEntity();
        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private TextBox txt_LayerName;
        private TextBox txt_Content;
        private DevComponents.DotNetBar.ButtonX btn_SelLayer;
        private DevComponents.DotNetBar.ButtonX btn_SelContent;
        private DevComponents.DotNetBar.ButtonX btn_Rec;
        private DevComponents.DotNetBar.ButtonX btn_Close;
        private CGridBase cGridBase_List;
        private ProgressBar progressBar1;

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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_LayerName = new System.Windows.Forms.TextBox();
            this.txt_Content = new System.Windows.Forms.TextBox();
            this.btn_SelLayer = new DevComponents.DotNetBar.ButtonX();
            this.btn_SelContent = new DevComponents.DotNetBar.ButtonX();
            this.btn_Rec = new DevComponents.DotNetBar.ButtonX();
            this.btn_Close = new DevComponents.DotNetBar.ButtonX();
            this.cGridBase_List = new WelmeDex.CGridBase(this.components);
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_List)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 13);
            this.label1.Name = "label1";
            this.label1.Text = "边线图层：";
            // 
            // txt_LayerName
            // 
            this.txt_LayerName.Location = new System.Drawing.Point(75, 10);
            this.txt_LayerName.Name = "txt_LayerName";
            this.txt_LayerName.ReadOnly = true;
            this.txt_LayerName.Size = new System.Drawing.Size(130, 21);
            // 
            // btn_SelLayer
            // 
            this.btn_SelLayer.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SelLayer.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_SelLayer.Location = new System.Drawing.Point(211, 9);
            this.btn_SelLayer.Name = "btn_SelLayer";
            this.btn_SelLayer.Size = new System.Drawing.Size(75, 23);
            this.btn_SelLayer.Text = "提取风管";
            this.btn_SelLayer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_SelLayer_MouseDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 42);
            this.label2.Name = "label2";
            this.label2.Text = "标注图层：";
            // 
            // txt_Content
            // 
            this.txt_Content.Location = new System.Drawing.Point(75, 39);
            this.txt_Content.Name = "txt_Content";
            this.txt_Content.ReadOnly = true;
            this.txt_Content.Size = new System.Drawing.Size(130, 21);
            // 
            // btn_SelContent
            // 
            this.btn_SelContent.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SelContent.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_SelContent.Location = new System.Drawing.Point(211, 38);
            this.btn_SelContent.Name = "btn_SelContent";
            this.btn_SelContent.Size = new System.Drawing.Size(75, 23);
            this.btn_SelContent.Text = "提取标注";
            this.btn_SelContent.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_SelContent_MouseDown);
            // 
            // cGridBase_List
            // 
            this.cGridBase_List.Location = new System.Drawing.Point(8, 68);
            this.cGridBase_List.Name = "cGridBase_List";
            this.cGridBase_List.Size = new System.Drawing.Size(278, 170);
            this.cGridBase_List.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.cGridBase_List_AfterEdit);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(8, 242);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(278, 10);
            this.progressBar1.Visible = false;
            // 
            // btn_Rec
            // 
            this.btn_Rec.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Rec.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Rec.Location = new System.Drawing.Point(130, 258);
            this.btn_Rec.Name = "btn_Rec";
            this.btn_Rec.Size = new System.Drawing.Size(75, 23);
            this.btn_Rec.Text = "识别";
            this.btn_Rec.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_Rec_MouseDown);
            // 
            // btn_Close
            // 
            this.btn_Close.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Close.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Close.Location = new System.Drawing.Point(211, 258);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.Text = "关闭";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // frmFGRecognise
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 288);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_LayerName);
            this.Controls.Add(this.btn_SelLayer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_Content);
            this.Controls.Add(this.btn_SelContent);
            this.Controls.Add(this.cGridBase_List);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btn_Rec);
            this.Controls.Add(this.btn_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFGRecognise";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "风管识别";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmFGRecognise_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_List)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
