/*
 * Lets the user gather figures from a layer or a drawn zone into AllFig, then recognise them one
 * at a time or as a whole set, using the LayerRecognise object passed to the constructor. The
 * constructor hands that object the height, layer, line-type and progress controls, so it reads
 * the user's settings straight from this dialog. A non-empty pick sets NowIndex to 0. The single,
 * previous and next buttons then move NowIndex with wrap-around and call MovePoint and ReDraw for
 * the new figure. Closing the dialog calls RemoveRect on the recogniser.
 */
using System;
using System.Collections.Generic;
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
    /// Dialog that picks a layer or a zone, then recognises the picked figures one at a time or all
    /// at once. AllFig holds the pick and NowIndex the current figure.
    /// </summary>
    public class frmSelLayerRecognise : FormBase
    {
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.ButtonX btn_ReplaceAll;
        private DevComponents.DotNetBar.ButtonX btn_SingleReplace;
        private DevComponents.DotNetBar.ButtonX btn_SelZone;
        private DevComponents.DotNetBar.ButtonX btn_SelLayer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txt_LayerName;
        private DevComponents.DotNetBar.ButtonX btn_Last;
        private DevComponents.DotNetBar.ButtonX btn_Next;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comb_Height;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_LineType;
        private System.Windows.Forms.RadioButton radio_Type;
        private System.Windows.Forms.RadioButton radio_All;
        /// <summary>
        /// Shared by every handler. Each pick replaces it as a whole, and the single and step
        /// buttons index into it with NowIndex.
        /// </summary>
        MiviTro.Professional.vdCollections.vdSelection AllFig = null;
        /// <summary>
        /// -1 means there is no current figure. Every non-empty pick sets it to 0.
        /// </summary>
        private int NowIndex = -1;
        /// <summary>
        /// Set once in the constructor and used by every handler after that.
        /// </summary>
        private LayerRecognise layerRec;

        #region 自动创建
        /// <summary>
        /// InitializeComponent never creates components, so it stays null and the guarded call is
        /// skipped.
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
        /// comb_Height's TextChanged handler is attached after its Text is set to 2500, so this
        /// default value does not run the height check.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_ReplaceAll = new DevComponents.DotNetBar.ButtonX();
            this.btn_SingleReplace = new DevComponents.DotNetBar.ButtonX();
            this.btn_SelZone = new DevComponents.DotNetBar.ButtonX();
            this.btn_SelLayer = new DevComponents.DotNetBar.ButtonX();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_LayerName = new System.Windows.Forms.TextBox();
            this.btn_Last = new DevComponents.DotNetBar.ButtonX();
            this.btn_Next = new DevComponents.DotNetBar.ButtonX();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.comb_Height = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_LineType = new System.Windows.Forms.TextBox();
            this.radio_Type = new System.Windows.Forms.RadioButton();
            this.radio_All = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // btn_ReplaceAll
            // 
            this.btn_ReplaceAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_ReplaceAll.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_ReplaceAll.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_ReplaceAll.Location = new System.Drawing.Point(206, 84);
            this.btn_ReplaceAll.Name = "btn_ReplaceAll";
            this.btn_ReplaceAll.Size = new System.Drawing.Size(60, 23);
            this.btn_ReplaceAll.TabIndex = 24;
            this.btn_ReplaceAll.Text = "全部识别";
            this.btn_ReplaceAll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_ReplaceAll_MouseDown);
            // 
            // btn_SingleReplace
            // 
            this.btn_SingleReplace.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SingleReplace.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_SingleReplace.Location = new System.Drawing.Point(140, 85);
            this.btn_SingleReplace.Name = "btn_SingleReplace";
            this.btn_SingleReplace.Size = new System.Drawing.Size(60, 23);
            this.btn_SingleReplace.TabIndex = 23;
            this.btn_SingleReplace.Text = "单个识别";
            this.btn_SingleReplace.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_SingleReplace_MouseDown);
            // 
            // btn_SelZone
            // 
            this.btn_SelZone.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SelZone.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_SelZone.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_SelZone.Location = new System.Drawing.Point(206, 55);
            this.btn_SelZone.Name = "btn_SelZone";
            this.btn_SelZone.Size = new System.Drawing.Size(60, 23);
            this.btn_SelZone.TabIndex = 26;
            this.btn_SelZone.Text = "选择区域";
            this.btn_SelZone.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_SelZone_MouseDown);
            // 
            // btn_SelLayer
            // 
            this.btn_SelLayer.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SelLayer.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_SelLayer.Location = new System.Drawing.Point(140, 55);
            this.btn_SelLayer.Name = "btn_SelLayer";
            this.btn_SelLayer.Size = new System.Drawing.Size(60, 23);
            this.btn_SelLayer.TabIndex = 25;
            this.btn_SelLayer.Text = "提取图层";
            this.btn_SelLayer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_SelLayer_MouseDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 27;
            this.label1.Text = "图层";
            // 
            // txt_LayerName
            // 
            this.txt_LayerName.Location = new System.Drawing.Point(39, 57);
            this.txt_LayerName.Name = "txt_LayerName";
            this.txt_LayerName.Size = new System.Drawing.Size(99, 21);
            this.txt_LayerName.TabIndex = 28;
            // 
            // btn_Last
            // 
            this.btn_Last.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Last.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_Last.Location = new System.Drawing.Point(4, 85);
            this.btn_Last.Name = "btn_Last";
            this.btn_Last.Size = new System.Drawing.Size(60, 23);
            this.btn_Last.TabIndex = 29;
            this.btn_Last.Text = "上一个";
            this.btn_Last.Click += new System.EventHandler(this.btn_Last_Click);
            // 
            // btn_Next
            // 
            this.btn_Next.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Next.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_Next.Location = new System.Drawing.Point(71, 85);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(60, 23);
            this.btn_Next.TabIndex = 30;
            this.btn_Next.Text = "下一个";
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(5, 113);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(265, 10);
            this.progressBar1.TabIndex = 31;
            this.progressBar1.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 32;
            this.label2.Text = "标高";
            // 
            // comb_Height
            // 
            this.comb_Height.FormattingEnabled = true;
            this.comb_Height.Items.AddRange(new object[] {
            "0",
            "2500",
            "3000"});
            this.comb_Height.Location = new System.Drawing.Point(39, 8);
            this.comb_Height.Name = "comb_Height";
            this.comb_Height.Size = new System.Drawing.Size(65, 20);
            this.comb_Height.TabIndex = 34;
            this.comb_Height.Text = "2500";
            this.comb_Height.TextChanged += new System.EventHandler(this.comb_Height_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(110, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 35;
            this.label3.Text = "所选线型名称";
            // 
            // txt_LineType
            // 
            this.txt_LineType.Location = new System.Drawing.Point(190, 7);
            this.txt_LineType.Name = "txt_LineType";
            this.txt_LineType.Size = new System.Drawing.Size(80, 21);
            this.txt_LineType.TabIndex = 36;
            // 
            // radio_Type
            // 
            this.radio_Type.AutoSize = true;
            this.radio_Type.Location = new System.Drawing.Point(168, 34);
            this.radio_Type.Name = "radio_Type";
            this.radio_Type.Size = new System.Drawing.Size(107, 16);
            this.radio_Type.TabIndex = 37;
            this.radio_Type.Text = "只提取所选线型";
            this.radio_Type.UseVisualStyleBackColor = true;
            this.radio_Type.CheckedChanged += new System.EventHandler(this.radio_Type_CheckedChanged);
            // 
            // radio_All
            // 
            this.radio_All.AutoSize = true;
            this.radio_All.Checked = true;
            this.radio_All.Location = new System.Drawing.Point(7, 34);
            this.radio_All.Name = "radio_All";
            this.radio_All.Size = new System.Drawing.Size(155, 16);
            this.radio_All.TabIndex = 38;
            this.radio_All.TabStop = true;
            this.radio_All.Text = "提取此图层上的所有线型";
            this.radio_All.UseVisualStyleBackColor = true;
            // 
            // frmSelLayerRecognise
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 127);
            this.Controls.Add(this.radio_All);
            this.Controls.Add(this.radio_Type);
            this.Controls.Add(this.txt_LineType);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comb_Height);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btn_Next);
            this.Controls.Add(this.btn_Last);
            this.Controls.Add(this.txt_LayerName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_SelZone);
            this.Controls.Add(this.btn_SelLayer);
            this.Controls.Add(this.btn_ReplaceAll);
            this.Controls.Add(this.btn_SingleReplace);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelLayerRecognise";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "选层识别";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmSelLayerRecognise_FormClosed);
            this.Controls.SetChildIndex(this.btn_SingleReplace, 0);
            this.Controls.SetChildIndex(this.btn_ReplaceAll, 0);
            this.Controls.SetChildIndex(this.btn_SelLayer, 0);
            this.Controls.SetChildIndex(this.btn_SelZone, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.txt_LayerName, 0);
            this.Controls.SetChildIndex(this.btn_Last, 0);
            this.Controls.SetChildIndex(this.btn_Next, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.comb_Height, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.txt_LineType, 0);
            this.Controls.SetChildIndex(this.radio_Type, 0);
            this.Controls.SetChildIndex(this.radio_All, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The recogniser keeps references to the height, layer, line type and progress controls
        /// and reads them itself. recSelAll is only a copied bool, so radio_Type_CheckedChanged
        /// must keep it current.
        /// </summary>
        public frmSelLayerRecognise(LayerRecognise layrec)
        {
            InitializeComponent();
            // Because the first open form owns it, this tool window stays above that form. Left
            // and Top below take effect because StartPosition is Manual.
            base.Owner = Application.OpenForms[0];
            this.layerRec = layrec;
            layerRec.txtLayerName = this.txt_LayerName;
            layerRec.progressBar = this.progressBar1;
            layerRec.combHeight = this.comb_Height;
            layerRec.txtLineType = this.txt_LineType;
            layerRec.recSelAll = this.radio_All.Checked;
            this.Left = 280;
            this.Top = 130;
        }

        private void btn_SelLayer_MouseDown(object sender, MouseEventArgs e)
        {
            // A null or empty result leaves NowIndex at its earlier value. The Count checks in the
            // other handlers return before that value is used.
            AllFig = layerRec.GetLayerCollection();
            if (AllFig != null && AllFig.Count != 0) NowIndex = 0;
        }

        private void btn_SingleReplace_MouseDown(object sender, MouseEventArgs e)
        {
            if (AllFig == null || AllFig.Count == 0) return;
            if (NowIndex == -1) return;
            // Recognises the current figure, then advances with wrap. Leaving the last figure
            // shows a message instead of moving the view. Example: Count 3, NowIndex 2 recognises
            // figure 2, sets NowIndex to 0 and shows the message.
            layerRec.Recongize(AllFig[NowIndex]);
            // b keeps the index that was just recognised, so the message test below checks that
            // figure rather than the advanced index.
            int b = NowIndex;
            if (NowIndex == AllFig.Count - 1) NowIndex = 0;
            else NowIndex++;
            if (b == AllFig.Count - 1) { MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); }
            else layerRec.MovePoint(AllFig[NowIndex]);
            // ReDraw runs in both branches, so the view is refreshed after recognition even when
            // MovePoint is skipped.
            layerRec.ReDraw();
        }

        private void btn_SelZone_MouseDown(object sender, MouseEventArgs e)
        {
            AllFig = null;
            AllFig = layerRec.GetFiguresZone();
            // A null or empty zone leaves no current figure, so the single and step buttons return
            // early.
            if (AllFig == null) { NowIndex = -1; }
            else if (AllFig.Count > 0) NowIndex = 0;
            else
                NowIndex = -1;
        }

        private void btn_ReplaceAll_MouseDown(object sender, MouseEventArgs e)
        {
            if (AllFig == null || AllFig.Count == 0) return;
            // Unlike the wall dialog, the selection is kept after recognising all of it.
            layerRec.Recongize(AllFig);
        }

        private void btn_Last_Click(object sender, EventArgs e)
        {
            if (AllFig == null || AllFig.Count == 0) return;
            if (NowIndex == -1) return;
            // Stepping back from the first figure wraps to the last one, and the last-reached
            // message then appears.
            if (NowIndex == 0) NowIndex = AllFig.Count - 1;
            else NowIndex--;
            // The view moves and redraws before the message box, which blocks until it is
            // dismissed, so the user sees the last figure behind the message.
            layerRec.MovePoint(AllFig[NowIndex]);
            layerRec.ReDraw();
            if (NowIndex == AllFig.Count - 1)
                MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void btn_Next_Click(object sender, EventArgs e)
        {
            if (AllFig == null || AllFig.Count == 0) return;
            if (NowIndex == -1) return;
            // Wraps from the last figure to the first. The message appears on landing on the last
            // figure, e.g. moving from 2 to 3 when Count is 4.
            if (NowIndex == AllFig.Count - 1) NowIndex = 0;

            else NowIndex++;
            // As with the previous button, MovePoint and ReDraw run before any message.
            layerRec.MovePoint(AllFig[NowIndex]);
            layerRec.ReDraw();
            if (NowIndex == AllFig.Count - 1)
                MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void frmSelLayerRecognise_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Every close, whatever its cause, ends with RemoveRect on the shared recogniser.
            layerRec.RemoveRect();
        }

        /// <summary>
        /// Empty text becomes "0", and text that is not a number or is negative reverts to "2500".
        /// Setting Text raises this handler again, but both replacements parse, so it stops after
        /// one more pass.
        /// </summary>
        private void comb_Height_TextChanged(object sender, EventArgs e)
        {
            string str = comb_Height.Text;
            if (str == "")
            {
                comb_Height.Text = "0";
            }
            else
            {
                double b;
                // For example, "-5" parses but fails the test below and reverts to 2500, while
                // "abc" fails here and also reverts to 2500.
                bool r = double.TryParse(str, out b);
                if (!r) { comb_Height.Text = "2500"; MessageBox.Show("请输入数字!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); }
                else
                {
                    if (double.Parse(str) < 0.0)
                    {
                        comb_Height.Text = "2500";
                        MessageBox.Show("必须大于或等于０！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Checking either radio button unchecks the other, so this handler sees every toggle and
        /// keeps recSelAll in step.
        /// </summary>
        private void radio_Type_CheckedChanged(object sender, EventArgs e)
        {
            layerRec.recSelAll = radio_All.Checked;
        }
    }
}
