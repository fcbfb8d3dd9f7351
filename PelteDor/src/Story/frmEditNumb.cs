/*
 * Shows a small dialog, opened at the mouse pointer, that asks for a count. PNumb reads the
 * trimmed text and sets it, and CompName sets the group caption. OK closes the dialog with an OK
 * result only for a whole number above zero; other input leaves it open with no message.
 */
using System;
using System.Windows.Forms;
using WelmeDex;

namespace PelteDor.Story
{
    public partial class frmEditNumb : FormBase
    {
        public string PNumb
        {
            get
            { 
                return txt_Numb.Text.Trim();
            }
            set
            {
               txt_Numb.Text=value;
            }
        }

        public string CompName { set { this.groupBox1.Text = value; } }

        public frmEditNumb()
        {
            InitializeComponent();
            // This placement holds because the designer sets StartPosition to Manual.
            this.Top = System.Windows.Forms.Cursor.Position.Y;
            this.Left= System.Windows.Forms.Cursor.Position.X;
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            string numb = txt_Numb.Text.Trim();
            if (numb == "") return;
            int i = 0;
            // For example, "2" closes the dialog, while "0", "-3", "abc" or blank return early.
            if (int.TryParse(numb, out i))
            {
                if (i <= 0) return;
            }
            else return;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        private void btn_Cancle_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        private void txt_Numb_TextChanged(object sender, EventArgs e)
        {
        }

        private void frmEditNumb_Shown(object sender, EventArgs e)
        {
            this.txt_Numb.Focus();
        }
    }
}
