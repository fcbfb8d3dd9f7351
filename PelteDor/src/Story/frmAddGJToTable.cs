/*
 * A single-name dialog that reuses frmSelectGJ with its own form name, title and label text.
 */
using System;
using System.Windows.Forms;

namespace PelteDor.Story
{
    /// <summary>
    /// 添加构件到工程量表：输入构件名称
    /// </summary>
    public class frmAddGJToTable : frmSelectGJ
    {
        public frmAddGJToTable()
            : base("frmAddGJToTable", "添加构件到表格", "构件名称：")
        {
        }
    }
}
