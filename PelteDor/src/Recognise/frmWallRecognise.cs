/*
 * Collects wall figures into AllFig through a WallRecognise object and sends the whole set for
 * recognition in one call. The constructor hands the recogniser this dialog's layer textbox and
 * progress bar. After recognition the selection is emptied, and closing the dialog calls
 * RemoveRect.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MiviTro.Generics;
using MiviTro.Render;
using MiviTro.Serialize;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Actions;
using MiviTro.Professional.Utilities;
using WelmeDex;

namespace PelteDor.Recognise
{
    /// <summary>
    /// Dialog that extracts wall figures into a held selection, then recognises all of them in one
    /// pass.
    /// </summary>
    public class frmWallRecognise : FormBase
    {
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.TextBox txt_LayerName;
        private System.Windows.Forms.Label label1;
        private DevComponents.DotNetBar.ButtonX btn_SelLayer;
        private DevComponents.DotNetBar.ButtonX btn_ReplaceAll;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set only by the constructor that takes a WallRecognise. The parameterless constructor
        /// leaves it null.
        /// </summary>
        private WallRecognise wallRec;


        #region 自动创建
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
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.txt_LayerName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_SelLayer = new DevComponents.DotNetBar.ButtonX();
            this.btn_ReplaceAll = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 36);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(265, 10);
            this.progressBar1.TabIndex = 35;
            this.progressBar1.Visible = false;
            // 
            // txt_LayerName
            // 
            this.txt_LayerName.Location = new System.Drawing.Point(45, 9);
            this.txt_LayerName.Name = "txt_LayerName";
            this.txt_LayerName.Size = new System.Drawing.Size(99, 21);
            this.txt_LayerName.TabIndex = 34;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 33;
            this.label1.Text = "墙体";
            // 
            // btn_SelLayer
            // 
            this.btn_SelLayer.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SelLayer.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_SelLayer.Location = new System.Drawing.Point(148, 7);
            this.btn_SelLayer.Name = "btn_SelLayer";
            this.btn_SelLayer.Size = new System.Drawing.Size(60, 23);
            this.btn_SelLayer.TabIndex = 32;
            this.btn_SelLayer.Text = "提取墙体";
            this.btn_SelLayer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_SelLayer_MouseDown);
            // 
            // btn_ReplaceAll
            // 
            this.btn_ReplaceAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_ReplaceAll.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_ReplaceAll.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_ReplaceAll.Location = new System.Drawing.Point(216, 7);
            this.btn_ReplaceAll.Name = "btn_ReplaceAll";
            this.btn_ReplaceAll.Size = new System.Drawing.Size(60, 23);
            this.btn_ReplaceAll.TabIndex = 36;
            this.btn_ReplaceAll.Text = "全部识别";
            this.btn_ReplaceAll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_ReplaceAll_MouseDown);
            // 
            // frmWallRecognise
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(285, 49);
            this.Controls.Add(this.btn_ReplaceAll);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.txt_LayerName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_SelLayer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWallRecognise";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "墙体识别";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmWallRecognise_FormClosed);
            this.Controls.SetChildIndex(this.btn_SelLayer, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.txt_LayerName, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.Controls.SetChildIndex(this.btn_ReplaceAll, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Holds the last extraction. Each press of the extract button replaces it, and recognition
        /// empties it.
        /// </summary>
        MiviTro.Professional.vdCollections.vdSelection AllFig = null;

        /// <summary>
        /// Builds only the controls, leaving the owner, the position and wallRec unset.
        /// </summary>
        public frmWallRecognise()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gives its own layer textbox and progress bar to the WallRecognise object, which then
        /// writes into this dialog. The owner is the first open form.
        /// </summary>
        public frmWallRecognise(WallRecognise wallrec)
        {
            InitializeComponent();
            base.Owner = Application.OpenForms[0];
            this.wallRec = wallrec;
            wallRec.txtLayerName = this.txt_LayerName;
            wallRec.progressBar = this.progressBar1;
            clsIme.SetIme(this);
            // Left and Top take effect because InitializeComponent sets StartPosition to Manual.
            this.Left = 280;
            this.Top = 130;
        }

        private void btn_SelLayer_MouseDown(object sender, MouseEventArgs e)
        {
            // Replaces the held selection with the result, even when that result is null, so any
            // earlier extraction is discarded.
            AllFig = wallRec.GetLayerCollection();
        }

        private void btn_ReplaceAll_MouseDown(object sender, MouseEventArgs e)
        {
            // Nothing is sent when no extraction has run or it returned no figures.
            if (AllFig == null || AllFig.Count == 0) return;
            wallRec.Recongize(AllFig);
            // The selection is emptied after recognition, so pressing again does nothing until
            // walls are extracted again.
            AllFig.RemoveAll();
        }

        private void frmWallRecognise_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Every close ends with RemoveRect on the recogniser.
            wallRec.RemoveRect();
        }
    }
}
