/*
 * A dialog that sets a scale ratio from a drawn length and a real length. Each edit of either
 * length box recomputes the ratio into the third box. The pick button measures the drawn length on
 * the host drawing instead. Confirming copies the ratio text into the caller's TextBoxItem and
 * stores its parsed value in Scale, while cancelling zeroes Scale. Callers assign VDraw and
 * TextBox before the dialog is used, then read Scale once it closes.
 */
namespace PelteDor.PicManage
{
    using WelmeDex;
    using DevComponents.DotNetBar;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using MiviTro.Actions;
    using MiviTro.Geometry;
    using MiviTro.Professional.Control;

    public class frmSelScale : FormBase
    {
        private IContainer components = null;
        private ButtonX buttonX1;
        private ButtonX buttonX2;
        private ButtonX buttonX3;
        private Command command1;
        private Label label1;
        private Label label2;
        private Label label3;
        /// <summary>
        /// Starts at 1.0 to match the initial ratio text "1", so the value is already right if the
        /// user confirms without editing.
        /// </summary>
        private double m_Scale = 1.0;
        /// <summary>
        /// Stays null until a caller assigns it, and buttonX1_MouseDown reads it without a null
        /// check.
        /// </summary>
        private MiviTroBaseControl m_VDraw = null;
        /// <summary>
        /// Written only by the confirm handler, which dereferences it directly.
        /// </summary>
        private TextBoxItem tb = null;
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;

        public frmSelScale()
        {
            this.InitializeComponent();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
        }

        private void buttonX1_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Hides the dialog so the user can pick a start point and then a distance on the drawing,
        /// so VDraw must be assigned first. A picked distance goes into textBox1 with 3 decimals,
        /// which fires GetScale. The dialog is shown again on every path.
        /// </summary>
        private void buttonX1_MouseDown(object sender, MouseEventArgs e)
        {
            base.Visible = false;
            // Refresh repaints at once, so the hidden state takes effect before point picking
            // starts.
            this.Refresh();
            gPoint point = new gPoint();
            if (this.VDraw.ActiveDocument.ActionUtility.getUserPoint(out point) == StatusCode.Success)
            {
                // The distance is measured from the picked start point, and a null result means no
                // distance was given.
                object userDist = this.VDraw.ActiveDocument.ActionUtility.getUserDist(point);
                double result = 0.0;
                if (userDist != null)
                {
                    // If the text can't be parsed, textBox1 keeps its old value, so no recompute
                    // happens.
                    if (double.TryParse(userDist.ToString(), out result))
                    {
                        this.textBox1.Text = GGlobal.FormatString(result, 3);
                    }
                }
                else
                {
                    base.Visible = true;
                    return;
                }
            }
            base.Visible = true;
        }

        /// <summary>
        /// Copies the ratio text exactly as shown, so a value typed straight into textBox3 is taken
        /// as well. TextBox must be assigned before confirming.
        /// </summary>
        private void buttonX2_Click(object sender, EventArgs e)
        {
            this.TextBox.TextBox.Text = this.textBox3.Text;
            double scale;
            // If the ratio text isn't a number, the caller's box still gets that text, but Scale
            // keeps its previous value.
            if (double.TryParse(this.textBox3.Text, out scale))
            {
                this.m_Scale = scale;
            }
            base.Close();
            base.DialogResult = DialogResult.Yes;
        }

        private void buttonX3_Click(object sender, EventArgs e)
        {
            base.Close();
            // After cancelling, Scale reads 0.
            this.m_Scale = 0.0;
            base.DialogResult = DialogResult.Cancel;
        }

        private void command1_Executed(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmSelScale_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Writes real length divided by drawn length, rounded to 5 decimals. For example, drawn
        /// 8000 and real 2000 give 0.25. Blank or non-numeric input, or a drawn length of zero,
        /// leaves the previous ratio in place.
        /// </summary>
        private void GetScale()
        {
            double drawnLength, realLength;
            // The length boxes must be non-blank, pass IsNumeric and also parse as doubles;
            // failing any check leaves textBox3 untouched.
            if (((this.textBox1.Text.Trim() != "") && (this.textBox2.Text.Trim() != "")) && (GGlobal.IsNumeric(this.textBox1.Text) && GGlobal.IsNumeric(this.textBox2.Text))
                && double.TryParse(this.textBox1.Text, out drawnLength) && double.TryParse(this.textBox2.Text, out realLength))
            {
                // Guards the division, so a drawn length of 0 never writes an infinite ratio.
                if (drawnLength != 0.0)
                {
                    // For example, drawn 3 and real 1 give 0.333333…, which is written as 0.33333.
                    this.textBox3.Text = Math.Round(realLength / drawnLength, 5).ToString();
                }
            }
        }

        /// <summary>
        /// Both lengths start at 8000, so the starting ratio of 1 is consistent. textBox3 has no
        /// change handler, so a typed ratio is not fed back into the lengths. Enter triggers
        /// confirm through AcceptButton. buttonX1 starts a pick only on MouseDown, so keyboard
        /// activation does not start one.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.label2 = new Label();
            this.textBox2 = new TextBox();
            this.buttonX1 = new ButtonX();
            this.label3 = new Label();
            this.textBox3 = new TextBox();
            this.buttonX2 = new ButtonX();
            this.buttonX3 = new ButtonX();
            this.command1 = new Command();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x16, 0x10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x35, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "图中长度";
            this.textBox1.Location = new Point(0x53, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(0x7b, 0x15);
            this.textBox1.TabIndex = 3;
            this.textBox1.Text = "8000";
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x16, 0x2b);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x35, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "实际长度";
            this.textBox2.Location = new Point(0x53, 0x27);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(0x7b, 0x15);
            this.textBox2.TabIndex = 5;
            this.textBox2.Text = "8000";
            this.textBox2.TextChanged += new EventHandler(this.textBox2_TextChanged);
            this.buttonX1.AccessibleRole = AccessibleRole.PushButton;
            this.buttonX1.ColorTable = eButtonColor.OrangeWithBackground;
            this.buttonX1.Location = new Point(0xd4, 12);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new Size(0x2f, 0x17);
            this.buttonX1.TabIndex = 6;
            this.buttonX1.Text = "选择";
            this.buttonX1.MouseDown += new MouseEventHandler(this.buttonX1_MouseDown);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x16, 0x45);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x35, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "放大倍数";
            this.textBox3.Location = new Point(0x53, 0x41);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(0x7b, 0x15);
            this.textBox3.TabIndex = 8;
            this.textBox3.Text =  "1";
            this.buttonX2.AccessibleRole = AccessibleRole.PushButton;
            this.buttonX2.ColorTable = eButtonColor.OrangeWithBackground;
            this.buttonX2.Location = new Point(0x4a, 100);
            this.buttonX2.Name = "buttonX2";
            this.buttonX2.Size = new Size(0x3e, 0x17);
            this.buttonX2.TabIndex = 9;
            this.buttonX2.Text = "确定";
            this.buttonX2.Click += new EventHandler(this.buttonX2_Click);
            this.buttonX3.AccessibleRole = AccessibleRole.PushButton;
            this.buttonX3.ColorTable = eButtonColor.OrangeWithBackground;
            this.buttonX3.Location = new Point(0x98, 100);
            this.buttonX3.Name = "buttonX3";
            this.buttonX3.Size = new Size(0x3e, 0x17);
            this.buttonX3.TabIndex = 10;
            this.buttonX3.Text = "取消";
            this.buttonX3.Click += new EventHandler(this.buttonX3_Click);
            this.command1.Executed += new EventHandler(this.command1_Executed);
            base.AcceptButton = this.buttonX2;
            base.ClientSize = new Size(0x117, 0x87);
            base.Controls.Add(this.buttonX3);
            base.Controls.Add(this.buttonX2);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.textBox3);
            base.Controls.Add(this.buttonX1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.textBox2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.textBox1);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSelScale";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "放大比例设定";
            this.FormClosed += new FormClosedEventHandler(this.frmSelScale_FormClosed);
            base.Controls.SetChildIndex(this.textBox1, 0);
            base.Controls.SetChildIndex(this.label1, 0);
            base.Controls.SetChildIndex(this.textBox2, 0);
            base.Controls.SetChildIndex(this.label2, 0);
            base.Controls.SetChildIndex(this.buttonX1, 0);
            base.Controls.SetChildIndex(this.textBox3, 0);
            base.Controls.SetChildIndex(this.label3, 0);
            base.Controls.SetChildIndex(this.buttonX2, 0);
            base.Controls.SetChildIndex(this.buttonX3, 0);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Holds 1.0 until confirm or cancel changes it, and is read after the dialog closes.
        /// </summary>
        public double Scale
        {
            get
            {
                return this.m_Scale;
            }
            set
            {
                this.m_Scale = value;
            }
        }

        public TextBoxItem TextBox
        {
            get
            {
                return this.tb;
            }
            set
            {
                this.tb = value;
            }
        }

        /// <summary>
        /// Must be set before the pick button is pressed, because its active document supplies the
        /// point and distance picking.
        /// </summary>
        public MiviTroBaseControl VDraw
        {
            get
            {
                return this.m_VDraw;
            }
            set
            {
                this.m_VDraw = value;
            }
        }
        /// <summary>
        /// Editing either length recomputes the ratio as the user types.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            this.GetScale();
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            this.GetScale();
        }
    }
}
