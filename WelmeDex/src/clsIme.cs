namespace WelmeDex
{
    using System.Windows.Forms;

    /// <summary>Keeps typed input half-width, so that digits and letters typed in full-width mode reach the forms as ASCII.</summary>
    public class clsIme
    {
        /// <summary>Makes the text and combo boxes of <paramref name="frm"/> turn full-width characters into half-width ones as they are typed.</summary>
        public static void SetIme(Form frm)
        {
            SetIme((Control)frm);
        }

        private static void SetIme(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is TextBoxBase || c is ComboBox) c.KeyPress += ToHalfWidth;
                SetIme(c);
            }
        }

        private static void ToHalfWidth(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\u3000') e.KeyChar = ' ';
            else if (e.KeyChar >= '\uFF01' && e.KeyChar <= '\uFF5E') e.KeyChar = (char)(e.KeyChar - 0xFEE0);
        }
    }
}
