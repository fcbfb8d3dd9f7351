/*
 * Dialog that sets which cables enter a cable tray and how they are laid. The choices are exposed
 * as strings through LayStyle and LayOperate, and IsNotShow says whether the panel is skipped next
 * time. IsMainSet decides in Load whether the form is centred on its parent or placed next to the
 * cursor.
 */
using System;
using System.Windows.Forms;

namespace PelteDor.Story
{
    public partial class frmLayBridgeStyle : WelmeDex.FormBase
    {
        private bool m_isMainSet = true;

        public frmLayBridgeStyle()
        {
            InitializeComponent();
            // The owner is the application's first open form, so at least one form must already be
            // open.
            this.Owner = Application.OpenForms[0];
        }

        /// <summary>
        /// 是否是主菜单调出，如果是菜单调出，则窗口显示在屏幕中间，
        /// 否则显示在当前点击处
        /// </summary>
        public bool IsMainSet
        {
            set { this.m_isMainSet = value; }
        }


        public bool IsNotShow
        {
            get { return this.chk_IsNotShow.Checked; }
            set { this.chk_IsNotShow.Checked = value; }
        }


        /// <summary>
        /// 敷设方式
        /// </summary>
        public string LayStyle
        {
            // The value is the combo index as text: "0" or "1" for the two items, or "-1" when
            // nothing is selected. The setter parses the text back, so non-numeric or out-of-range
            // text throws.
            get { return this.comb_Lay.SelectedIndex.ToString(); }
            set { this.comb_Lay.SelectedIndex = int.Parse(value); }
        }

        /// <summary>
        /// 敷设内容选择
        /// </summary>
        public string LayOperate
        {
            get
            {
                // "1" means only wires and cables enter the tray, and "2" means conduit enters as
                // well. With neither option checked, the getter returns "1".
                if (this.radio_OnlyPipe.Checked) return "1";
                else if (this.radio_All.Checked) return "2";
                else return "1";
            }
            set
            {
                // Any value other than "1" or "2" checks radio_All.
                switch (value)
                {
                    case "1":
                        this.radio_OnlyPipe.Checked = true;
                        break;
                    case "2":
                        this.radio_All.Checked = true;
                        break;
                    default:
                        this.radio_All.Checked = true;
                        break;
                }
            }
        }

        private void btn_Cancle_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void frmLayBridgeStyle_Shown(object sender, EventArgs e)
        {

        }

        private void frmLayBridgeStyle_Load(object sender, EventArgs e)
        {
            // From the main menu the form is centred on its parent. Otherwise its top sits at the
            // cursor and it opens to the cursor's left, or rightward from the cursor when that
            // left edge would not be positive. With a width of 385, cursor X 600 gives Left 215
            // and cursor X 300 gives Left 300.
            if (m_isMainSet)
            {
                this.StartPosition = FormStartPosition.CenterParent;
            }
            else
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Top = Cursor.Position.Y;
                this.Left = (Cursor.Position.X - this.Width) > 0 ? Cursor.Position.X - this.Width : Cursor.Position.X;
            }
        }
    }
}
