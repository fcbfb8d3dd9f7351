/*
 * A single-name dialog for system information. The caller can replace its prompt label through
 * PSystemDesc.
 */
using System;
using System.Windows.Forms;

namespace PelteDor.Story
{
    /// <summary>
    /// 输入系统信息（系统号等），PSystemDesc 为输入项的名称
    /// </summary>
    public class frmSystemNo : frmSelectGJ
    {
        public frmSystemNo()
            : base("frmSystemNo", "系统信息", "系统信息：")
        {
        }

        /// <summary>
        /// 输入项的名称
        /// </summary>
        public string PSystemDesc
        {
            // A full-width colon is appended, so pass the bare name: "系统号" shows as "系统号：".
            set { NameLabel.Text = value + "："; }
        }
    }
}
