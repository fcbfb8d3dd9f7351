/*
 * An elevation entry window used in two ways. In drawing mode it stays open beside the drawing and
 * reports each valid, changed start elevation through ChangedHeightEvent when Enter is pressed,
 * the box loses focus or the form deactivates. When the user closes it in that mode it is only
 * hidden. With IsShortCutButton set true it becomes an OK/Cancel dialog that checks the values,
 * raises no event and leaves the caller to read StartHeight and EndHeight. FormStyle shows or
 * hides the end-elevation row.
 */
using System;
using System.Windows.Forms;
using WelmeDex;

namespace PelteDor.Story
{
    /// <summary>
    /// 标高设置窗口：绘图时（非模式）给出当前标高，或修改单个构件的标高（模式对话框，IsShortCutButton）
    /// </summary>
    public class frmHeight : FormBase
    {
        /// <summary>
        /// 显示方式：enCommon 只有一个标高，enVertical 起点标高和终点标高（立管）
        /// </summary>
        public enum ShowType { enCommon = 0, enVertical = 1 }
        /// <summary>
        /// 操作对象：点构件或管线
        /// </summary>
        public enum OperType { enPoint = 0, enLine = 1 }

        public delegate void ChangedHeight(string value);
        /// <summary>
        /// 标高改变通知（回车或离开输入框时，值为起点标高）
        /// </summary>
        public event ChangedHeight ChangedHeightEvent;

        private ShowType m_showType = ShowType.enCommon;
        private bool m_isShortCut = false;
        /// <summary>
        /// The last start elevation accepted or set through StartHeight. Invalid input is rolled
        /// back to it, and input equal to it raises no event.
        /// </summary>
        private string m_lastHeight = "0";

        public frmHeight()
        {
            InitializeComponent();
            this.Left = 280;
            this.Top = 130;
            // Hides the end-elevation label and box, which the designer leaves visible.
            FormStyle = ShowType.enCommon;
        }

        public string StartHeight
        {
            get { return txt_StartHeight.Text.Trim(); }
            // Setting also resets m_lastHeight, so a value set by code is not reported back as a
            // user change.
            set { txt_StartHeight.Text = value; m_lastHeight = txt_StartHeight.Text.Trim(); }
        }

        public string EndHeight
        {
            get { return txt_EndHeight.Text.Trim(); }
            set { txt_EndHeight.Text = value; }
        }

        public ShowType FormStyle
        {
            set
            {
                m_showType = value;
                bool vertical = value == ShowType.enVertical;
                label_Start.Text = vertical ? "起点标高(mm)：" : "标高(mm)：";
                label_End.Visible = vertical;
                txt_EndHeight.Visible = vertical;
            }
        }

        public OperType OperStyle
        {
            set { this.Text = value == OperType.enPoint ? "构件标高" : "管线标高"; }
        }

        /// <summary>
        /// 为真时显示确定/取消按钮，作为模式对话框使用
        /// </summary>
        public bool IsShortCutButton
        {
            set
            {
                m_isShortCut = value;
                btn_Ok.Visible = value;
                btn_Cancel.Visible = value;
                this.AcceptButton = value ? btn_Ok : null;
                this.CancelButton = value ? btn_Cancel : null;
                // Height 100 leaves room for the button row at y=70; 68 is the designer height
                // without it.
                this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, value ? 100 : 68);
            }
        }

        private bool IsValid(string text)
        {
            double d;
            return double.TryParse(text.Trim(), out d);
        }

        /// <summary>
        /// Example with m_lastHeight "0": typing "abc" restores "0" and raises no event. Typing
        /// "1500" raises the event once with "1500", and pressing Enter again on "1500" does
        /// nothing. showMsg is false on Leave and Deactivate, so rollback is silent there.
        /// </summary>
        private void NotifyHeight(bool showMsg)
        {
            string value = StartHeight;
            if (!IsValid(value))
            {
                if (showMsg) MessageBox.Show("请输入数字!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txt_StartHeight.Text = m_lastHeight;
                return;
            }
            // The comparison is textual, so "1500.0" after "1500" still counts as a change.
            if (value == m_lastHeight) return;
            m_lastHeight = value;
            if (!m_isShortCut && ChangedHeightEvent != null) ChangedHeightEvent(value);
        }

        private void txt_StartHeight_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter commits and can show the message; other keys just edit the text.
            if (e.KeyCode == Keys.Enter && !m_isShortCut) NotifyHeight(true);
        }

        // 输入框失去焦点或切换到绘图窗口时同样通知
        private void txt_StartHeight_Leave(object sender, EventArgs e)
        {
            // The form's Deactivate event is also wired here, so both paths commit silently.
            if (!m_isShortCut) NotifyHeight(false);
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // The end elevation is checked only when it is shown (enVertical).
            if (!IsValid(StartHeight) || (m_showType == ShowType.enVertical && !IsValid(EndHeight)))
            {
                MessageBox.Show("请输入数字!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Setting DialogResult closes the modal dialog; invalid input returns above and leaves
            // it open.
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// In dialog mode, or when the close does not come from the user, the form closes normally.
        /// </summary>
        private void frmHeight_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 绘图时的窗口关闭后只隐藏，保留已挂接的标高改变事件
            if (!m_isShortCut && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Visible = false;
            }
        }

        private System.ComponentModel.IContainer components = null;
        private Label label_Start;
        private Label label_End;
        private TextBox txt_StartHeight;
        private TextBox txt_EndHeight;
        private DevComponents.DotNetBar.ButtonX btn_Ok;
        private DevComponents.DotNetBar.ButtonX btn_Cancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer defaults: start elevation "0", end elevation "3000", and OK/Cancel hidden until
        /// IsShortCutButton turns them on.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Start = new System.Windows.Forms.Label();
            this.label_End = new System.Windows.Forms.Label();
            this.txt_StartHeight = new System.Windows.Forms.TextBox();
            this.txt_EndHeight = new System.Windows.Forms.TextBox();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // label_Start
            // 
            this.label_Start.AutoSize = true;
            this.label_Start.Location = new System.Drawing.Point(12, 15);
            this.label_Start.Name = "label_Start";
            this.label_Start.Text = "标高(mm)：";
            // 
            // txt_StartHeight
            // 
            this.txt_StartHeight.Location = new System.Drawing.Point(105, 12);
            this.txt_StartHeight.Name = "txt_StartHeight";
            this.txt_StartHeight.Size = new System.Drawing.Size(100, 21);
            this.txt_StartHeight.TabIndex = 0;
            this.txt_StartHeight.Text = "0";
            this.txt_StartHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_StartHeight_KeyDown);
            this.txt_StartHeight.Leave += new System.EventHandler(this.txt_StartHeight_Leave);
            // 
            // label_End
            // 
            this.label_End.AutoSize = true;
            this.label_End.Location = new System.Drawing.Point(12, 42);
            this.label_End.Name = "label_End";
            this.label_End.Text = "终点标高(mm)：";
            // 
            // txt_EndHeight
            // 
            this.txt_EndHeight.Location = new System.Drawing.Point(105, 39);
            this.txt_EndHeight.Name = "txt_EndHeight";
            this.txt_EndHeight.Size = new System.Drawing.Size(100, 21);
            this.txt_EndHeight.TabIndex = 1;
            this.txt_EndHeight.Text = "3000";
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(66, 70);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(66, 23);
            this.btn_Ok.TabIndex = 2;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.Visible = false;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.Location = new System.Drawing.Point(138, 70);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(67, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Visible = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // frmHeight
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(217, 68);
            this.Controls.Add(this.label_Start);
            this.Controls.Add(this.txt_StartHeight);
            this.Controls.Add(this.label_End);
            this.Controls.Add(this.txt_EndHeight);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHeight";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "标高设置";
            this.Deactivate += new System.EventHandler(this.txt_StartHeight_Leave);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmHeight_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
