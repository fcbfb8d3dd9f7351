using System;
using System.Windows.Forms;

namespace CFigureBase
{
    /// <summary>
    /// 输入长度: shows a length and lets the user type another one; OK closes only on a number.
    /// </summary>
    public partial class frmLength : Form
    {
        public double Length
        {
            get { return double.Parse(txt_Length.Text.Trim()); }
            set { txt_Length.Text = value.ToString("0.###"); }
        }

        public frmLength()
        {
            InitializeComponent();
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            double len;
            if (!double.TryParse(txt_Length.Text.Trim(), out len))
                return;
            this.DialogResult = DialogResult.OK;
        }

        private void frmLength_Shown(object sender, EventArgs e)
        {
            this.txt_Length.Focus();
            this.txt_Length.SelectAll();
        }
    }
}
