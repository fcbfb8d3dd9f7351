/*
 * Reuses frmSelectGJ to enter several names, one per line, by making the name box multiline and
 * 100 pixels tall.
 */
using System;
using System.Windows.Forms;

namespace PelteDor.Story
{
    /// <summary>
    /// 批量增加构件：每行输入一个构件名称
    /// </summary>
    public class frmAddGJs : frmSelectGJ
    {
        public frmAddGJs()
            : base("frmAddGJs", "批量增加构件", "构件名称（每行一个）：")
        {
            NameBox.Multiline = true;
            NameBox.Height = 100;
            // The box grows by 79 pixels (from height 21 in the base layout to 100). Every
            // DotNetBar button and the client area are moved down by the same amount so the
            // buttons stay below it.
            foreach (Control c in this.Controls)
                if (c is DevComponents.DotNetBar.ButtonX) c.Top += 79;
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height + 79);
        }
    }
}
